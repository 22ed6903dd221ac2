/*
 * Slides a dropped reward icon sideways by shift from its start position over 0.5 s and keeps it
 * there until 1.5 s after Play. It then hands itself back to UIGoldBar through FreeFreeDrop.
 */
using UnityEngine;

public class GoldBarDropAnimation : MonoBehaviour
{
	public UITexture iconTexture;
	private int state;
	private float timer;
	
	private Vector3 startPos = Vector3.zero;
	private Vector3 secondPos = Vector3.zero;
	private Vector3 endPos = Vector3.zero;
	
	public class GoldBarDropData
	{
		public int artId;
		public int count;
		public Texture texture;
	}
	
	public void Play(GoldBarDropData data, Vector3 pos, float shift)
	{
		state = 1;
		timer = 0f;
		startPos = pos;
		secondPos = startPos;
		secondPos.x += shift;
		endPos = secondPos;
		transform.localPosition = startPos;
		// A null texture leaves the previous icon in place.
		if(data.texture != null)
		{
			iconTexture.mainTexture = data.texture;
		}
	}
	
	void Update()
	{
		// One timer runs across all states, so each threshold is a time since Play, not since the
		// state began.
		timer += Time.deltaTime;
		if(state == 1)
		{
			if(timer >= 0.5f)
			{
				state = 2;
				transform.localPosition = secondPos;
			}
			else
			{
				transform.localPosition = startPos + (secondPos - startPos) * timer / 0.5f;
			}
		}
		else if(state == 2)
		{
			if(timer >= 1f)
			{
				state = 3;
				transform.localPosition = endPos;
			}
			else
			{
				transform.localPosition = secondPos + (endPos - secondPos) * (timer - 0.5f) / 0.5f;
			}
		}
		else if(state == 3)
		{
			if(timer >= 1.5f)
			{
				state = 0;
				UIGoldBar.Get.FreeFreeDrop(this);
			}
		}
	}
}
