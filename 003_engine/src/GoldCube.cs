using UnityEngine;

public class GoldCube : MonoBehaviour
{
	[HideInInspector]
	public int durability;
	[HideInInspector]
	public int durabilityMax;
	[HideInInspector]
	public int bonusId;
	
	private MeshRenderer mesh;
	private Material[] mats;
	private Animator animator;
	private int scale;
	private float timer;
	private float scaleOutTime = 0.2f;
	private float scaleBackTime = 0.2f;
	
	private Vector3 startScale = Vector3.one;
	private Vector3 endScale = Vector3.one;
	
	void Awake()
	{
		mesh = GetComponent<MeshRenderer>();
		animator = GetComponent<Animator>();
		animator.enabled = false;
	}
	
	void Start()
	{
		mats = new Material[8];
		for(int i = 0; i < 8; i++)
		{
			mats[i] = Resources.Load<Material>("Materials/Mining/Cracks_" + i);
		}
		
		mesh.material = mats[0];
	}
	
	public bool Bite()
	{
		UserPickController.Get.BiteWithCommonPike();
		
		--durability;
		if(durability > 0)
		{
			playBiteAnimation();
			return false;
		}
		else
		{
			playDestroyAnimation();
			return true;
		}
	}
	
	private void playBiteAnimation()
	{
		// A bitten cube shows one of the crack materials 1 to 7; material 0 is the whole cube.
		float crackLevel = (durabilityMax - durability) * 1f / durabilityMax;
		crackLevel *= 7f;
		int crackIndex = Mathf.CeilToInt(crackLevel);
		mesh.material = mats[crackIndex];
		
		transform.localScale = startScale;
		timer = 0f;
		scale = 1;
		
		animator.enabled = true;
		animator.Play("quake");
		Invoke("AnimatorEnd", 0.33f);
		
		//play sound
	#if (!UNITY_EDITOR)
		SoundsController.Play(AudioEvent.PIKE_BITE);
	#endif
	}
	
	private void AnimatorEnd()
	{
		animator.Rebind();
		animator.enabled = false;
	}
	
	private	void playDestroyAnimation()
	{
		BonusResult bonus = new BonusResult(0);
		if(bonusId > 0)
		{
			bonus = BonusController.Get.ProcessBonus(bonusId).Apply();
		}
		
		Vector3 screenPos = UIGoldBar.Get.perspectiveCamera.WorldToScreenPoint(transform.position);
		UIGoldBar.Get.OnBarDestroy(this, bonus, screenPos, transform.position);
		Destroy(gameObject);
		
		//play sound
	#if (!UNITY_EDITOR)
		SoundsController.Play(AudioEvent.PIKE_DESTROY);
	#endif
	}
	
	void Update()
	{
		if(scale == 1)
		{
			timer += Time.deltaTime;
			if(timer >= scaleOutTime)
			{
				timer = 0f;
				transform.localScale = endScale;
				scale = 2;				
			}
			else
			{
				transform.localScale = startScale + (endScale - startScale) * (timer / scaleOutTime);
			}
		}
		else if(scale == 2)
		{
			timer += Time.deltaTime;
			if(timer >= scaleBackTime)
			{
				timer = 0f;
				transform.localScale = startScale;
				scale = 0;
			}
			else
			{
				transform.localScale = endScale + (startScale - endScale) * (timer / scaleBackTime);
			}
		}
	}
}
