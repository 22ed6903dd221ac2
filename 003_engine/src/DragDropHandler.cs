using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a drag on this object's collider into ball position, spin and a throw. The static instance
/// is set in Awake and cleared in OnDestroy.
/// </summary>
public class DragDropHandler : MonoBehaviour
{
	public class PosTimePair
	{
		public Vector3 Position;

		public float Time;

		public float Distance;

		public PosTimePair(Vector3 position, float time, float distance)
		{
			Position = position;
			Time = time;
			Distance = distance;
		}
	}

	private static DragDropHandler _instance;

	private Collider myCollider;

	private PokemonCatchPokeball pokeball;

	private Vector3 startPosDrag;

	private Vector3 startPosPokeball;

	private bool throwCube;

	private List<PosTimePair> positions = new List<PosTimePair>();

	private List<CircleChecker> checkers = new List<CircleChecker>();

	private Vector2 speedVector = Vector3.zero;

	private Vector2 oldPos = Vector3.zero;

    public static DragDropHandler Get
    {
        get
        {
            return _instance;
        }
    }

	public Collider GetCollider => myCollider;

	public List<PosTimePair> Positions => positions;

	private void Awake()
	{
		_instance = this;
		myCollider = GetComponent<Collider>();
	}

	private void OnDestroy()
	{
		_instance = null;
	}

	private void Start()
	{
		if ((bool)UICatch.Get && !UICatch.Get.IsInited)
		{
			UICatch.Get.Start();
		}
		pokeball = UICatch.Get.pokeball;
		// 200 UI pixels above the bottom edge of the UI root.
		float y = -engine.unity.ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight / 2 + 200;
		// Visible height at the ball's depth is 2·tan(fov/2)·z; for fov 60 and z 10 that is about
		// 11.55, and dividing by the UI height gives world units per UI pixel.
		float z = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * 3.14159274f / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float num = z / (float)engine.unity.ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight;
		Vector3 localPosition = pokeball.transform.localPosition;
		localPosition.y = y * num;
		pokeball.transform.localPosition = localPosition;
		startPosDrag = base.transform.localPosition;
		startPosPokeball = pokeball.transform.localPosition;
	}

	public Vector3 GetUniversalPosition()
	{
		if (Input.touchCount == 0)
		{
			return Vector3.zero;
		}
		Vector3 result = default(Vector3);
		Touch touch = Input.GetTouch(0);
		result.x = touch.position.x;
		result.y = touch.position.y;
		result.z = 0f;
		return result;
	}

	private Vector3 ConvertPos(Vector3 pos)
	{
		// Scales screen pixels to UICatch units and moves the origin to the centre. For width 1080
		// on a 540 px screen, x 270 becomes 540, then 0.
		float num = UICatch.Get.Width / NGUITools.screenSize.x;
		float num2 = UICatch.Get.Height / NGUITools.screenSize.y;
		pos.x *= num;
		pos.y *= num2;
		pos.x -= UICatch.Get.Width / 2f;
		pos.y -= UICatch.Get.Height / 2f;
		return pos;
	}

	private void OnDragStart()
	{
	}

	private void OnPress(bool isPressed)
	{
		// A release without a throw puts the ball back. throwCube is set by OnDragEnd so the
		// release after a real throw skips that reset.
		if (!isPressed)
		{
			if (!throwCube)
			{
				Restart();
			}
			throwCube = false;
			return;
		}
		UICatch.Get.HideUI();
		UICatch.Get.ShowCircles();
		oldPos = ConvertPos(GetUniversalPosition());
		Vector3 position = oldPos;
		float distance = 0f;
		// Each sample stores its distance from the previous one; the first gets 0.
		if (positions.Count > 0)
		{
			distance = (position - positions[positions.Count - 1].Position).magnitude;
		}
		positions.Add(new PosTimePair(position, Time.time, distance));
		float num = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * 3.14159274f / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float num2 = num / (float)UICatch.Get.Height;
		pokeball.transform.localPosition = new Vector3(position.x * num2, position.y * num2, pokeball.transform.localPosition.z);
		// A checker starts at every sample, so a circle may begin anywhere on the path.
		CircleChecker circleChecker = new CircleChecker();
		circleChecker.startId = positions.Count - 1;
		checkers.Add(circleChecker);
		CircleAnalize();
		Vector2 vector = new Vector2(position.x, position.y);
		Vector2 vector2 = vector - oldPos;
		vector2 /= Time.deltaTime;
		// Speed under 1 unit/s is ignored. The old speed is scaled by cos of the turn angle,
		// clamped at 0, then averaged with the new one; a full reversal leaves half the new speed.
		if (!(vector2.magnitude < 1f))
		{
			float num3 = Vector2.Angle(vector2, speedVector);
			float num4 = Mathf.Cos(num3 * 3.14159274f / 180f);
			if (num4 < 0f)
			{
				num4 = 0f;
			}
			speedVector *= num4;
			speedVector = (speedVector + vector2) / 2f;
			oldPos = vector;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		Vector3 vector2 = GetUniversalPosition();
		vector2 = ConvertPos(vector2);
		float distance = 0f;
		if (positions.Count > 0)
		{
			distance = (vector2 - positions[positions.Count - 1].Position).magnitude;
		}
		positions.Add(new PosTimePair(vector2, Time.time, distance));
		float num = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * 3.14159274f / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float num2 = num / (float)UICatch.Get.Height;
		pokeball.transform.localPosition = new Vector3(vector2.x * num2, vector2.y * num2, pokeball.transform.localPosition.z);
		CircleChecker circleChecker = new CircleChecker();
		circleChecker.startId = positions.Count - 1;
		checkers.Add(circleChecker);
		// No spin is taken during the tutorial before the first catch.
		if (!TutorialController.Get.UseTutorial || UserController.Get.CurrentUser.stats.pokemonsCaught != 0)
		{
			CircleAnalize();
		}
		Vector2 vector3 = new Vector2(vector2.x, vector2.y);
		Vector2 vector4 = vector3 - oldPos;
		vector4 /= Time.deltaTime;
		if (!(vector4.magnitude < 1f))
		{
			float num3 = Vector2.Angle(vector4, speedVector);
			float num4 = Mathf.Cos(num3 * 3.14159274f / 180f);
			if (num4 < 0f)
			{
				num4 = 0f;
			}
			speedVector *= num4;
			speedVector = (speedVector + vector4) / 2f;
			oldPos = vector3;
		}
	}

	private void OnDragEnd()
	{
		// While a window that cannot be closed is shown, the throw is cancelled.
		if ((bool)MessageWindow.Get && MessageWindow.Get.ShowParams != null)
		{
			MessageWindowParams messageWindowParams = MessageWindow.Get.ShowParams as MessageWindowParams;
			if (messageWindowParams != null && messageWindowParams.wndType == MessageWindowParams.MessageWndType.CANNOT_BE_CLOSED)
			{
				Restart();
				return;
			}
		}
		// Back to screen pixels, then divided by dpi, so speed is in inches per second; x ends up
		// scaled by 4/1.5 and y by 4.
		float num = NGUITools.screenSize.x / UICatch.Get.Width;
		float num2 = NGUITools.screenSize.y / UICatch.Get.Height;
		float num3 = num2 * speedVector.y / Screen.dpi;
		float num4 = num * speedVector.x / Screen.dpi;
		num3 *= 4f;
		num4 *= 4f;
		num4 /= 1.5f;
		// The first tutorial throw is always straight, from the centre, at force 42.
		if (TutorialController.Get.UseTutorial && UserController.Get.CurrentUser.stats.pokemonsCaught == 0)
		{
			num4 = 0f;
			num3 = 42f;
			pokeball.transform.localPosition = new Vector3(0f, 0f, UICatch.Get.PokeballZPosition);
		}
		// A force of 10 or less is not a throw.
		if (num3 <= 10f)
		{
			Restart();
			UICatch.Get.SetDebugInfo($"mainForce = {num3:0.0}", 1);
			return;
		}
		// Force is pulled toward 42: excess over it is cut to a fifth and shortfall to a half, so
		// 67 becomes 47 and 22 becomes 32.
		if (num3 > 42f)
		{
			float num6 = num3 - 42f;
			num6 /= 5f;
			num3 = 42f + num6;
		}
		if (num3 < 42f)
		{
			float num7 = 42f - num3;
			num7 /= 2f;
			num3 = 42f - num7;
		}
		float y = num3;
		num3 /= 13f;
		num4 /= 13f;
		// 0.9599311 rad is 55°, splitting the force between up (y) and forward (z).
		Vector3 vector = new Vector3(num4, num3 * Mathf.Sin(0.9599311f), num3 * Mathf.Cos(0.9599311f));
		Vector3 rhs = pokeball.GetComponent<Rigidbody>().angularVelocity;
		Vector3 vector2 = pokeball.transform.parent.InverseTransformVector(rhs);
		// Spin about the parent's z axis is capped at 30 on the positive side only; the last Throw
		// argument is true once its size reaches 30.
		float num8 = vector2.z;
		if (num8 > 30f)
		{
			num8 = 30f;
		}
		Vector3 throwRotation = Vector3.zero;
		// Spin becomes a rotation about x, scaled by force/5, which curves the throw.
		throwRotation = new Vector3((0f - num8) / 7f, 0f, 0f);
		throwRotation *= num3 / 5f;
		UICatch.Get.SetDebugInfo($"Y:{y:0.0} X:{num4:0.0} K:{num8:0.0}", 1);
		Vector3 forceAmount = UICatch.Get.perspectiveCameraCT.TransformVector(vector);
		Vector3 localRotation = UICatch.Get.perspectiveCameraCT.TransformVector(throwRotation);
		pokeball.Throw(forceAmount, localRotation, Mathf.Abs(num8) >= 30f);
		// Dragging stays off until Restart turns the collider back on.
		myCollider.enabled = false;
		positions.Clear();
		throwCube = true;
	}

	public void Restart()
	{
		pokeball.myRigidbody.velocity = Vector3.zero;
		pokeball.myRigidbody.angularVelocity = Vector3.zero;
		myCollider.enabled = true;
		base.transform.localPosition = startPosDrag;
		pokeball.transform.localPosition = startPosPokeball;
		checkers.Clear();
		positions.Clear();
		UICatch.Get.ShowUI();
		UICatch.Get.HideCircles();
		UICatch.Get.CheckZeroPokeball();
		throwCube = false;
	}

	/// <summary>
	/// Checkers reporting DELETE are removed after the loop so indices stay valid. The first one
	/// reporting a circle applies spin and drops all samples and checkers.
	/// </summary>
	private void CircleAnalize()
	{
		HashSet<CircleChecker> hashSet = new HashSet<CircleChecker>();
		for (int i = 0; i < checkers.Count; i++)
		{
			float angle = 0f;
			float distance = 0f;
			CircleChecker.Result result = checkers[i].Check(out angle, out distance);
			if (result == CircleChecker.Result.FALSE)
			{
				continue;
			}
			if (result == CircleChecker.Result.DELETE)
			{
				hashSet.Add(checkers[i]);
				continue;
			}
			float num = 0.15f;
			// Coefficient is 0.0005·8·(distance/angle)/dpi; distance/angle 300 at 300 dpi gives
			// speed 8 and coefficient 0.004.
			float num2 = distance / angle;
			num2 /= Screen.dpi;
			num2 *= 8f;
			num = 0.0005f * num2;
			// Clockwise spins about −z, otherwise +z.
			Vector3 vector = ((result == CircleChecker.Result.CIRCLE_CLOCKWISE) ? new Vector3(0f, 0f, -1f) : new Vector3(0f, 0f, 1f));
			UICatch.Get.SetDebugInfo($"speed:{num2:0.0} coef:{num:0.000}  {((result == CircleChecker.Result.CIRCLE_CLOCKWISE) ? "C" : "N")}", 3);
			vector *= num;
			vector = pokeball.transform.parent.TransformVector(vector);
			pokeball.Rotate(vector);
			checkers.Clear();
			positions.Clear();
			return;
		}
		foreach (CircleChecker item in hashSet)
		{
			checkers.Remove(item);
		}
		hashSet.Clear();
	}
}
