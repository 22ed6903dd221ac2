/*
 * Drives a ball thrown in a catch mini-game. Throw moves the ball under a copy of the camera,
 * turns on physics and applies the throw's velocity and spin. Update then runs a per-frame state
 * machine: flight, a scripted move after a hit, and a capture stage. While flying, Update watches
 * for the ball crossing the target circle's z plane, and CheckGoal asks UICatch whether that
 * crossing scored. A miss, or two seconds without a hit, ends in Restart, which restores parent,
 * layer and flags and re-arms the handler and circle. Init must run before Throw, since both Throw
 * and Restart use the references it stores.
 */
using UnityEngine;

public class PokemonCatchPokeball : MonoBehaviour
{
	/// <summary>
	/// Speed of the scripted move after a hit, in local units per second: a 1.2-unit gap gives
	/// moveTime 1.2 / 3 = 0.4 s.
	/// </summary>
	private const float speedConst = 3f;
	/// <summary>
	/// Length of the capture stage in seconds; when it ends, Update hides the ball and reports the
	/// finish.
	/// </summary>
	private const float firstAnimTime = 1f;
	/// <summary>
	/// Drag is applied only while flying; Awake and Restart set it back to 0.
	/// </summary>
	private const float pokeballDrag = 0.01f;

	[SerializeField]
	public Collider myCollider;
	[SerializeField]
	public Rigidbody myRigidbody;
	[SerializeField]
	private Animator myAnimator;
	[SerializeField]
	private GameObject myParticles;
	[SerializeField]
	private ParticleSystem myParticlesSystem;
	[SerializeField]
	private GameObject myHideAnimation;

	private DragDropHandler handler;
	private PokemonCatchCircle pokemonCatchCircle;
	private PokemonCatchField pokemonCatchField;
	/// <summary>
	/// Last local position before the circle plane; CheckGoal interpolates from it to curPos, the
	/// first position past the plane.
	/// </summary>
	private Vector3 oldPos = Vector3.zero;
	private Vector3 curPos = Vector3.zero;
	private bool fly = false;
	private bool passedGoal = false;
	private bool hit = false;
	private bool startAnim = false;
	private Vector3 startPos = Vector3.zero;
	private Vector3 startAngle = Vector3.zero;
	private Vector3 finalPos = Vector3.zero;
	private Vector3 finalAngle = Vector3.zero;
	private bool miss = false;
	private bool scoreRotate = false;
	/// <summary>
	/// Default used until CheckGoal recomputes it from the distance of the scripted move.
	/// </summary>
	private float moveTime = 0.4f;
	/// <summary>
	/// Added every frame scaled by deltaTime, so it acts as a velocity change per second; a hit,
	/// miss, collision or Restart clears it.
	/// </summary>
	private Vector3 staticForce = Vector3.zero;
	/// <summary>
	/// Guards against reporting more than one miss per throw.
	/// </summary>
	private bool missThrow = false;

	private Transform _CachedTransform;
	private Transform CachedTransform
	{
		get
		{
			if (_CachedTransform == null)
			{
				_CachedTransform = transform;
			}
			return _CachedTransform;
		}
	}

	private float flyTime = 0f;
	/// <summary>
	/// Parent from Awake; Restart reparents back to it and Throw converts the spin through it.
	/// </summary>
	private Transform myParent;

	/// <summary>
	/// The ball rests without gravity or collision until Throw; the angular cap of 40 lets strong
	/// spins from Rotate survive.
	/// </summary>
	private void Awake()
	{
		myCollider.enabled = false;
		myRigidbody.useGravity = false;
		myRigidbody.maxAngularVelocity = 40f;
		myRigidbody.drag = 0f;
		myParent = CachedTransform.parent;
		
		///Заменить текстуру покебола
		if (CustomContentController.Get.useCustomCube)
		{
			// A custom texture is applied to the ball and all of its children.
			Texture texture = Resources.Load<Texture>(string.Format("{0}/{1}", ImageDefinitions.PathToCustom, "CubeBonus_custom"));
			engine.helpers.Utility.SetTextureRecursive(transform, texture);
		}
	}

	public void Init(DragDropHandler _handler, PokemonCatchCircle _pokemonCatchCircle, PokemonCatchField _pokemonCatchField)
	{
		handler = _handler;
		pokemonCatchCircle = _pokemonCatchCircle;
		pokemonCatchField = _pokemonCatchField;
	}

	/// <summary>
	/// Steps before the throw happen in this order: the spin built up by Rotate is read and zeroed,
	/// the ball is reparented, and the spin is re-added as a relative torque in the old parent's
	/// frame.
	/// </summary>
	public void Throw(Vector3 force, Vector3 _staticForce, bool _scoreRotate)
	{
		fly = true;
		myCollider.enabled = true;
		myRigidbody.useGravity = true;
		myRigidbody.drag = pokeballDrag;
		passedGoal = false;
		hit = false;
		startAnim = false;
		miss = false;
		missThrow = false;
		flyTime = 0f;
		scoreRotate = _scoreRotate;
		pokemonCatchCircle.Stop();
		// The fake camera copies the real camera's local pose; SetParent with false keeps the
		// ball's local pose under it.
		pokemonCatchField.fakeCamera.transform.localPosition = pokemonCatchField.myCamera.transform.localPosition;
		pokemonCatchField.fakeCamera.transform.localRotation = pokemonCatchField.myCamera.transform.localRotation;
		Vector3 curAngle = myRigidbody.angularVelocity;
		myRigidbody.angularVelocity = Vector3.zero;
		CachedTransform.SetParent(pokemonCatchField.fakeCamera.transform, false);
		NGUITools.SetLayer(CachedTransform.gameObject, LayerMask.NameToLayer("PokemonCatchScene"));
		curAngle = myParent.InverseTransformVector(curAngle);
		myRigidbody.AddRelativeTorque(curAngle, ForceMode.VelocityChange);
		myRigidbody.AddForce(force, ForceMode.VelocityChange);
		staticForce = _staticForce;
		// Each throw removes one cube (amount -1) from the user's stock.
		CubeData myCubeData = ArtikulController.Get.GetCubeData();
		UserArtikulController.Get.AddUserArtikulByArtikulId(myCubeData.id, -1, false);
		SoundsController.Play(AudioEvent.CUBE_THROVING);
	}

	public void Rotate(Vector3 force)
	{
		myRigidbody.maxAngularVelocity = 40f;
		// Torque accumulates as a velocity change, so repeated calls before Throw add up.
		myRigidbody.AddTorque(force, ForceMode.VelocityChange);
	}

	private void Update()
	{
		if (!fly)
		{
			return;
		}
		flyTime += Time.deltaTime;
		if (startAnim)
		{
			// The creature moves toward the ball and shrinks using flyTime / firstAnimTime, then
			// vanishes at 0.6 s. For example, at 0.3 s it is 30% of the way and at 70% of its
			// start scale.
			if (flyTime < firstAnimTime)
			{
				float coef = 0.6f;
				if (flyTime < coef)
				{
					Vector3 endPos = CachedTransform.parent.TransformPoint(finalPos);
					Vector3 curPosition = (endPos - UICatch.Get.PokemonGlobalPosition) * (flyTime / firstAnimTime);
					curPosition = UICatch.Get.PokemonGlobalPosition + curPosition + UICatch.Get.PokemonGlobalPositionChange;
					UICatch.Get.MainObjectTransform.position = curPosition;
					Vector3 curScale = (Vector3.zero - UICatch.Get.StartPokemonScale) * (flyTime / firstAnimTime);
					curScale = UICatch.Get.StartPokemonScale + curScale;
					UICatch.Get.MainObjectTransform.localScale = curScale;
				}
				else
				{
					// The creature's transform is reset while it is hidden, so it is ready for its
					// next showing.
					UICatch.Get.MainObjectTransform.gameObject.SetActive(false);
					UICatch.Get.MainObjectTransform.position = UICatch.Get.PokemonGlobalPosition + UICatch.Get.PokemonGlobalPositionChange;
					UICatch.Get.MainObjectTransform.localScale = UICatch.Get.StartPokemonScale;
					myParticles.SetActive(false);
				}
			}
			else
			{
				// Rebind resets the animator's pose before the ball is deactivated; UICatch gets a
				// point 0.8 below finalPos.
				myAnimator.Rebind();
				myAnimator.enabled = false;
				gameObject.SetActive(false);
				UICatch.Get.OnCatchPokemonAnimationFinish(finalPos + Vector3.down * 0.8f);
			}
		}
		else
		{
			if (hit)
			{
				// Physics may still push the body, so velocity is zeroed each frame while the ball
				// is lerped.
				myRigidbody.velocity = Vector3.zero;
				if (flyTime < moveTime)
				{
					Vector3 curPosition = (finalPos - startPos) * (flyTime / moveTime);
					curPosition = startPos + curPosition;
					CachedTransform.localPosition = curPosition;
					Vector3 curAngle = (finalAngle - startAngle) * (flyTime / moveTime);
					curAngle = startAngle + curAngle;
					CachedTransform.localRotation = Quaternion.Euler(curAngle);
				}
				else
				{
					CachedTransform.localPosition = finalPos;
					CachedTransform.localRotation = Quaternion.Euler(finalAngle);
					StartAnim();
				}
			}
			else
			{
				// The two-second limit also ends a throw after a miss or a collision, because no
				// other path calls Restart.
				if (flyTime >= 2f)
				{
					Restart();
				}
				else
				{
					if (!miss)
					{
						if (!staticForce.Equals(Vector3.zero))
						{
							myRigidbody.AddForce(staticForce * Time.deltaTime, ForceMode.VelocityChange);
						}
						if (!passedGoal)
						{
							curPos = CachedTransform.localPosition;
							// Crossing means the local z has passed the circle's z; until then
							// oldPos keeps the previous frame.
							if (curPos.z > UICatch.Get.CircleZPosition)
							{
								passedGoal = true;
								CheckGoal();
							}
							else
							{
								oldPos = curPos;
							}
						}
					}
				}
			}
		}
	}

	private void CheckGoal()
	{
		// Scaling the unit direction by |dir| * (Zc - old.z) / dir.z lands exactly on z = Zc. For
		// example, old z 4, cur z 6, Zc 5 and dir (2,0,2) give an offset of (1,0,1).
		Vector3 dir = curPos - oldPos;
		float toPlane = dir.magnitude * (UICatch.Get.CircleZPosition - oldPos.z) / dir.z;
		dir = dir.normalized * toPlane;
		oldPos = oldPos + dir;
		Vector3 missPosition;
		// This local shadows the field; the field is set below through this.hit.
		bool hit = UICatch.Get.CheckPokeballAim(oldPos, scoreRotate, out missPosition);
		if (hit)
		{
			float restRadius = UICatch.Get.CircleRadius * UICatch.Get.ScreenCoef * 1.4f;

			Vector3 pokemonPos = CachedTransform.parent.InverseTransformPoint(UICatch.Get.PokemonGlobalPositionInMove);
			Vector3 fakeLocalpos = CachedTransform.localPosition;
			pokemonPos.z = fakeLocalpos.z;
			// Solves for a point at distance restRadius from the creature's centre at the ball's
			// x. Abs keeps Sqrt defined when the ball is further than restRadius sideways, so the
			// result is then no longer on that circle.
			float under = restRadius * restRadius - (pokemonPos.x - fakeLocalpos.x) * (pokemonPos.x - fakeLocalpos.x);
			float y1 = pokemonPos.y - Mathf.Sqrt(Mathf.Abs(under));
			float y2 = pokemonPos.y + Mathf.Sqrt(Mathf.Abs(under));
			// The larger root is taken, so the ball rests above the creature's centre.
			fakeLocalpos.y = y1 > y2 ? y1 : y2;
			Vector2 pokemonPos2D = new Vector2(pokemonPos.x, pokemonPos.y);
			Vector2 fakeLocalpos2D = new Vector2(fakeLocalpos.x, fakeLocalpos.y);
			fakeLocalpos2D -= pokemonPos2D;
			// Reduces to Vector2.up * restRadius, the straight-up reference for the tilt angle.
			pokemonPos2D = pokemonPos2D + Vector2.up * restRadius - pokemonPos2D;
			float angle = Vector2.Angle(pokemonPos2D, fakeLocalpos2D);
			// The reference x is 0, so a ball right of centre gets a negative, clockwise tilt.
			if (fakeLocalpos2D.x > pokemonPos2D.x)
			{
				angle = -angle;
			}

			// Physics is turned off so the scripted lerp in Update alone moves the ball.
			myRigidbody.useGravity = false;
			myCollider.enabled = false;

			myRigidbody.velocity = Vector3.zero;
			myRigidbody.angularVelocity = Vector3.zero;

			staticForce = Vector3.zero;

			this.hit = true;
			flyTime = 0f;
			startPos = CachedTransform.localPosition;
			startAngle = CachedTransform.localRotation.eulerAngles;
			finalPos = fakeLocalpos;
			finalAngle = new Vector3(0f, 0f, angle);

			float distance = (finalPos - startPos).magnitude;
			moveTime = distance / speedConst;
		}
		else
		{
			// A miss point above the crossing counts as a low throw; anything else is a common
			// miss. passedGoal stays true, so the ball idles until the two-second limit.
			if (missPosition.y > oldPos.y)
			{
				OnMissDown();
			}
			else
			{
				OnMissCommon();
			}
			myHideAnimation.SetActive(true);
			myAnimator.gameObject.SetActive(false);
			myRigidbody.useGravity = false;
			staticForce = Vector3.zero;
			myRigidbody.velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// The particle rotation is 200 - finalAngle.z degrees, in radians: a tilt of -30 gives 230°,
	/// about 4.01 rad. flyTime restarts, so the capture stage is timed from zero.
	/// </summary>
	private void StartAnim()
	{
		startAnim = true;
		myAnimator.enabled = true;
		myParticles.SetActive(true);
		float angle = finalAngle.z;
		angle += 180f;
		angle = 360f - angle;
		angle += 20f;
		myParticlesSystem.startRotation = angle * Mathf.PI / 180f;
		flyTime = 0f;
		///Ловим покемона
		UICatch.Get.HideCircles();
	}

	public void Restart()
	{
		CachedTransform.SetParent(myParent, false);
		NGUITools.SetLayer(CachedTransform.gameObject, LayerMask.NameToLayer("PokemonCatchPokeball"));
		myHideAnimation.SetActive(false);
		myAnimator.gameObject.SetActive(true);
		fly = false;
		passedGoal = false;
		hit = false;
		startAnim = false;
		miss = false;
		myRigidbody.useGravity = false;
		myCollider.enabled = false;
		myRigidbody.drag = 0f;
		scoreRotate = false;
		missThrow = false;
		staticForce = Vector3.zero;
		handler.Restart();
		pokemonCatchCircle.Play();
	}

	/// <summary>
	/// Any collision stops the extra force and goal tracking; a collision before the plane counts
	/// as a low throw.
	/// </summary>
	public void OnCollisionEnter(Collision c)
	{
		miss = true;
		if (!passedGoal)
		{
			OnMissDown();
		}
	}

	private void OnMissDown()
	{
		if (missThrow)
		{
			return;
		}
		missThrow = true;
		UICatch.Get.MissDown();
	}

	private void OnMissCommon()
	{
		if (missThrow)
		{
			return;
		}
		missThrow = true;
		UICatch.Get.MissCommon();
	}
}

/// <summary>
/// Plain data holder for a catch; level starts at 1.
/// </summary>
public class UICatchParameters
{
	public PixelMonData pixelMonData;
	public MapGamePoint pixelMon;
	public int level = 1;
}
