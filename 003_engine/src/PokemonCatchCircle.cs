/*
 * Pulses its transform's scale back and forth between MaxScale and MinScale, each half taking
 * TimeScale seconds, multiplied by its start scale and UICatch's RangeCoef. Nothing moves until
 * Init caches the transform; Stop freezes it and Play resumes from the same point.
 */
using UnityEngine;

public class PokemonCatchCircle : MonoBehaviour
{
	public float MaxScale;

	public float MinScale;

	public float TimeScale;

	private float timeUpdate;

	private Vector3 startScale;

	private bool inited;

	private Transform CachedTransform;

	private bool stoped;

	private bool down = true;

	private void Start()
	{
	}

	public void Play()
	{
		stoped = false;
	}

	public void Stop()
	{
		stoped = true;
	}

	public void Init()
	{
		CachedTransform = base.transform;
		startScale = CachedTransform.localScale;
		inited = true;
	}

	private void Update()
	{
		if (inited && !stoped)
		{
			timeUpdate += Time.deltaTime;
			// Clamping lets timeUpdate reach TimeScale exactly, which the equality checks need to
			// flip direction. For example, with Max 1.2 and Min 0.8, halfway down gives 1.0.
			if (timeUpdate > TimeScale)
			{
				timeUpdate = TimeScale;
			}
			float scale = 1f;
			if (down)
			{
				scale = MaxScale - MinScale;
				scale *= timeUpdate / TimeScale;
				scale = MaxScale - scale;
				if (timeUpdate == TimeScale)
				{
					timeUpdate = 0f;
					down = false;
				}
			}
			else
			{
				scale = MaxScale - MinScale;
				scale *= timeUpdate / TimeScale;
				scale += MinScale;
				if (timeUpdate == TimeScale)
				{
					timeUpdate = 0f;
					down = true;
				}
			}
			CachedTransform.localScale = startScale * scale * UICatch.Get.RangeCoef;
		}
	}
}
