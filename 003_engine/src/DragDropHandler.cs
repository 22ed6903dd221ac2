/*
 * Turns a touch drag on this object's collider into a pokeball throw, with optional spin from
 * circling gestures. Press and drag callbacks convert each touch to centred UI units, store it as
 * a timed sample, move the pokeball under the finger, start a CircleChecker at that sample, and
 * fold the movement into a smoothed speedVector. CircleAnalize spins the ball when a checker
 * reports a circle. On release, OnDragEnd turns speedVector into a throw force, or calls Restart
 * if the flick is too weak. Restart puts the ball, collider, samples and UI back to their start
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragDropHandler : MonoBehaviour
{
	/// <summary>
	/// One touch sample: a position in centred UI units, the Time.time it was taken, and the
	/// distance from the sample before it.
	/// </summary>
	public class PosTimePair
	{
		public Vector3 Position;

		public float Time;

		/// <summary>
		/// Zero for a sample added to an empty list.
		/// </summary>
		public float Distance;

		public PosTimePair(Vector3 position, float time, float distance)
		{
			Position = position;
			Time = time;
			Distance = distance;
		}
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so Get returns null before Awake and after
	/// destruction.
	/// </summary>
	private static DragDropHandler _instance;

	private Collider myCollider;

	private PokemonCatchPokeball pokeball;

	private Vector3 startPosDrag;

	private Vector3 startPosPokeball;

	/// <summary>
	/// Set once a throw is launched, so the release that follows does not call Restart.
	/// </summary>
	private bool throwCube;

	private List<PosTimePair> positions = new List<PosTimePair>();

	/// <summary>
	/// Each checker starts at one sample index, so a circle can be found starting from any point of
	/// the drag.
	/// </summary>
	private List<CircleChecker> checkers = new List<CircleChecker>();

	/// <summary>
	/// Smoothed drag velocity in UI units per second, read by OnDragEnd to size the throw.
	/// </summary>
	private Vector2 speedVector = Vector3.zero;

	/// <summary>
	/// The last position that added to speedVector; it only advances when a movement is fast enough
	/// to count.
	/// </summary>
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
		if (UICatch.Get && !UICatch.Get.IsInited)
		{
			UICatch.Get.Start();
		}
		pokeball = UICatch.Get.pokeball;
		// Rest height: 200 UI pixels above the bottom edge of the UI root.
		float y = -engine.unity.ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight / 2 + 200;
		// Height of the camera's view at the pokeball's depth, 2·tan(fov/2)·z. For example, fov 60
		// and z 10 give about 11.55 world units; with an activeHeight of 1920 that is about 0.006
		// per UI pixel, so y = -760 becomes about -4.57.
		float visibleHeight = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * Mathf.PI / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float worldPerUiPixel = visibleHeight / engine.unity.ScreenController.Get.UiRoot.GetComponent<UIRoot>().activeHeight;
		Vector3 localPosition = pokeball.transform.localPosition;
		localPosition.y = y * worldPerUiPixel;
		pokeball.transform.localPosition = localPosition;
		startPosDrag = transform.localPosition;
		startPosPokeball = pokeball.transform.localPosition;
	}

	public Vector3 GetUniversalPosition()
	{
		// With no touch this returns zero, which ConvertPos then maps to the bottom-left corner of
		// the UI.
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
		// Scales screen pixels to UI size, then shifts so the centre is the origin. For example, a
		// 1080-pixel screen with Width 720 maps x = 1080 to 720, then to 360.
		float scaleX = UICatch.Get.Width / NGUITools.screenSize.x;
		float scaleY = UICatch.Get.Height / NGUITools.screenSize.y;
		pos.x *= scaleX;
		pos.y *= scaleY;
		pos.x -= UICatch.Get.Width / 2f;
		pos.y -= UICatch.Get.Height / 2f;
		return pos;
	}

	private void OnDragStart()
	{
	}

	private void OnPress(bool isPressed)
	{
		// Release: if no throw was launched, reset the ball; either way, clear the flag for the
		// next gesture.
		if (!isPressed)
		{
			if (!throwCube)
			{
				Restart();
			}
			throwCube = false;
			return;
		}
		// Press: hide the normal UI, show the target circles and record the first sample of the
		// drag.
		UICatch.Get.HideUI();
		UICatch.Get.ShowCircles();
		oldPos = ConvertPos(GetUniversalPosition());
		Vector3 position = oldPos;
		float distance = 0f;
		if (positions.Count > 0)
		{
			distance = (position - positions[positions.Count - 1].Position).magnitude;
		}
		positions.Add(new PosTimePair(position, Time.time, distance));
		float visibleHeight = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * Mathf.PI / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float worldPerUiPixel = visibleHeight / UICatch.Get.Height;
		pokeball.transform.localPosition = new Vector3(position.x * worldPerUiPixel, position.y * worldPerUiPixel, pokeball.transform.localPosition.z);
		CircleChecker circleChecker = new CircleChecker();
		circleChecker.startId = positions.Count - 1;
		checkers.Add(circleChecker);
		CircleAnalize();
		Vector2 position2D = new Vector2(position.x, position.y);
		Vector2 velocity = position2D - oldPos;
		velocity /= Time.deltaTime;
		// Movements slower than 1 UI unit per second are ignored and leave oldPos where it was.
		if (!(velocity.magnitude < 1f))
		{
			float turnAngle = Vector2.Angle(velocity, speedVector);
			// The cosine of the turn angle, clamped at zero, keeps old speed for a straight drag
			// and drops it for a turn of 90° or more. For example, speedVector (0,100) and
			// velocity (0,300) give factor 1 and a result of (0,200).
			float turnFactor = Mathf.Cos(turnAngle * Mathf.PI / 180f);
			if (turnFactor < 0f)
			{
				turnFactor = 0f;
			}
			speedVector *= turnFactor;
			speedVector = (speedVector + velocity) / 2f;
			oldPos = position2D;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		Vector3 position = GetUniversalPosition();
		position = ConvertPos(position);
		float distance = 0f;
		if (positions.Count > 0)
		{
			distance = (position - positions[positions.Count - 1].Position).magnitude;
		}
		positions.Add(new PosTimePair(position, Time.time, distance));
		float visibleHeight = Mathf.Tan(UICatch.Get.perspectiveCamera.fieldOfView / 2f * Mathf.PI / 180f) * UICatch.Get.PokeballZPosition * 2f;
		float worldPerUiPixel = visibleHeight / UICatch.Get.Height;
		pokeball.transform.localPosition = new Vector3(position.x * worldPerUiPixel, position.y * worldPerUiPixel, pokeball.transform.localPosition.z);
		CircleChecker circleChecker = new CircleChecker();
		circleChecker.startId = positions.Count - 1;
		checkers.Add(circleChecker);
		// While the tutorial is on and no pokémon has been caught yet, circle spin is not
		// detected.
		if (!TutorialController.Get.UseTutorial || UserController.Get.CurrentUser.stats.pokemonsCaught != 0)
		{
			CircleAnalize();
		}
		Vector2 position2D = new Vector2(position.x, position.y);
		Vector2 velocity = position2D - oldPos;
		velocity /= Time.deltaTime;
		if (!(velocity.magnitude < 1f))
		{
			float turnAngle = Vector2.Angle(velocity, speedVector);
			float turnFactor = Mathf.Cos(turnAngle * Mathf.PI / 180f);
			if (turnFactor < 0f)
			{
				turnFactor = 0f;
			}
			speedVector *= turnFactor;
			speedVector = (speedVector + velocity) / 2f;
			oldPos = position2D;
		}
	}

	private void OnDragEnd()
	{
		// While a message window that cannot be closed is showing, the drag is discarded and no
		// throw is made.
		if (MessageWindow.Get && MessageWindow.Get.ShowParams != null)
		{
			MessageWindowParams messageWindowParams = MessageWindow.Get.ShowParams as MessageWindowParams;
			if (messageWindowParams != null && messageWindowParams.wndType == MessageWindowParams.MessageWndType.CANNOT_BE_CLOSED)
			{
				Restart();
				return;
			}
		}
		float scaleX = NGUITools.screenSize.x / UICatch.Get.Width;
		float scaleY = NGUITools.screenSize.y / UICatch.Get.Height;
		// Converts the UI-unit speed back to screen pixels and divides by dpi, giving inches per
		// second; then it is scaled by 4, with the sideways part damped further by 1.5.
		float force = scaleY * speedVector.y / Screen.dpi;
		float sideForce = scaleX * speedVector.x / Screen.dpi;
		force *= 4f;
		sideForce *= 4f;
		sideForce /= 1.5f;
		// First tutorial throw: no side force, force fixed at 42, ball placed at the centre.
		if (TutorialController.Get.UseTutorial && UserController.Get.CurrentUser.stats.pokemonsCaught == 0)
		{
			sideForce = 0f;
			force = 42f;
			pokeball.transform.localPosition = new Vector3(0f, 0f, UICatch.Get.PokeballZPosition);
		}
		// A force of 10 or less counts as no throw; the ball resets and the force is shown as
		// debug text.
		if (force <= 10f)
		{
			Restart();
			UICatch.Get.SetDebugInfo($"mainForce = {force:0.0}", 1);
			return;
		}
		// Forces are pulled toward 42: the excess above is divided by 5 and the shortfall below by
		// 2. For example, 67 becomes 47 and 22 becomes 32.
		if (force > 42f)
		{
			float excess = force - 42f;
			excess /= 5f;
			force = 42f + excess;
		}
		if (force < 42f)
		{
			float shortfall = 42f - force;
			shortfall /= 2f;
			force = 42f - shortfall;
		}
		float y = force;
		force /= 13f;
		sideForce /= 13f;
		// The forward force is split into upward and depth parts by the sine and cosine of a fixed
		// angle.
		Vector3 throwForce = new Vector3(sideForce, force * Mathf.Sin(0.9599311f), force * Mathf.Cos(0.9599311f));
		Vector3 angularVelocity = pokeball.GetComponent<Rigidbody>().angularVelocity;
		Vector3 localSpin = pokeball.transform.parent.InverseTransformVector(angularVelocity);
		// The ball's current roll about its parent's z axis, capped at 30 on the positive side
		// only, becomes a backward rotation around x that scales with force. A magnitude of 30 or
		// more also sets the last argument of Throw.
		float spin = localSpin.z;
		if (spin > 30f)
		{
			spin = 30f;
		}
		Vector3 throwRotation = new Vector3((0f - spin) / 7f, 0f, 0f);
		throwRotation *= force / 5f;
		UICatch.Get.SetDebugInfo($"Y:{y:0.0} X:{sideForce:0.0} K:{spin:0.0}", 1);
		Vector3 forceAmount = UICatch.Get.perspectiveCameraCT.TransformVector(throwForce);
		Vector3 localRotation = UICatch.Get.perspectiveCameraCT.TransformVector(throwRotation);
		pokeball.Throw(forceAmount, localRotation, Mathf.Abs(spin) >= 30f);
		// The disabled collider blocks new drags until Restart enables it again.
		myCollider.enabled = false;
		positions.Clear();
		throwCube = true;
	}

	public void Restart()
	{
		// Stops any motion left from a throw or a spin before the ball is placed back at its
		// start.
		pokeball.myRigidbody.velocity = Vector3.zero;
		pokeball.myRigidbody.angularVelocity = Vector3.zero;
		myCollider.enabled = true;
		transform.localPosition = startPosDrag;
		pokeball.transform.localPosition = startPosPokeball;
		checkers.Clear();
		positions.Clear();
		UICatch.Get.ShowUI();
		UICatch.Get.HideCircles();
		UICatch.Get.CheckZeroPokeball();
		throwCube = false;
	}

	private void CircleAnalize()
	{
		// DELETE results are collected here and removed after the loop, so the list is not changed
		// while it is being indexed.
		HashSet<CircleChecker> deleted = new HashSet<CircleChecker>();
		for (int i = 0; i < checkers.Count; i++)
		{
			float angle = 0f;
			float distance = 0f;
			// FALSE keeps the checker for later samples, DELETE drops it, and any other result is
			// a circle direction.
			CircleChecker.Result result = checkers[i].Check(out angle, out distance);
			if (result == CircleChecker.Result.FALSE)
			{
				continue;
			}
			if (result == CircleChecker.Result.DELETE)
			{
				deleted.Add(checkers[i]);
				continue;
			}
			float coefficient = 0.15f;
			// The initial 0.15 is always overwritten. The distance per angle is converted per dpi
			// and scaled; for example, a ratio of 40 at 320 dpi gives a speed of 1 and a
			// coefficient of 0.0005.
			float speed = distance / angle;
			speed /= Screen.dpi;
			speed *= 8f;
			coefficient = 0.0005f * speed;
			// A clockwise circle spins the ball about -z of its parent space, any other circle
			// about +z; the result is turned into a world vector before Rotate.
			Vector3 spin = ((result == CircleChecker.Result.CIRCLE_CLOCKWISE) ? new Vector3(0f, 0f, -1f) : new Vector3(0f, 0f, 1f));
			UICatch.Get.SetDebugInfo($"speed:{speed:0.0} coef:{coefficient:0.000}  {((result == CircleChecker.Result.CIRCLE_CLOCKWISE) ? "C" : "N")}", 3);
			spin *= coefficient;
			spin = pokeball.transform.parent.TransformVector(spin);
			pokeball.Rotate(spin);
			// Only the first circle found is applied; all samples and checkers are dropped so the
			// next circle starts fresh.
			checkers.Clear();
			positions.Clear();
			return;
		}
		foreach (CircleChecker item in deleted)
		{
			checkers.Remove(item);
		}
		deleted.Clear();
	}
}
