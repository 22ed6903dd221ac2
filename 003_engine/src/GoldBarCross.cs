/*
 * Animates a four-armed crosshair kick: Start records each arm's rest position and a target 50
 * units outward, with left and down negative and right and up positive. Shoot restarts the cycle
 * from any point. Update moves the arms linearly out over 0.1 s, then back over 0.2 s, snapping to
 * the exact ends at each phase change. SetGreenColor and SetWhiteColor tint all four arms.
 */
using UnityEngine;

public class GoldBarCross : MonoBehaviour
{
	public UITexture left;
	public UITexture right;
	public UITexture up;
	public UITexture down;
	
	private Vector3 leftStartPos;
	private Vector3 rightStartPos;
	private Vector3 upStartPos;
	private Vector3 downStartPos;
	
	private Vector3 leftEndPos;
	private Vector3 rightEndPos;
	private Vector3 upEndPos;
	private Vector3 downEndPos;
	
	/// <summary>
	/// Phase: 0 idle, 1 moving out, 2 moving back; Update moves nothing while it is 0.
	/// </summary>
	private int move;
	private float timer;
	private Color greenColor = new Color(0,1,0,1);
	private Color whiteColor = new Color(1,1,1,1);
	private float moveOutTime = 0.1f;
	private float moveBackTime = 0.2f;
	
	void Start()
	{
		leftStartPos = left.transform.localPosition;
		rightStartPos = right.transform.localPosition;
		upStartPos = up.transform.localPosition;
		downStartPos = down.transform.localPosition;
		
		leftEndPos = leftStartPos;
		rightEndPos = rightStartPos;
		upEndPos = upStartPos;
		downEndPos = downStartPos;
		
		leftEndPos.x -= 50;
		rightEndPos.x += 50;
		upEndPos.y += 50;
		downEndPos.y -= 50;
	}
	
	public void Shoot()
	{
		// Resetting the timer restarts from the rest positions even if a previous kick is still
		// running, since phase 1 interpolates from the start positions.
		timer = 0f;
		move = 1;
	}
	
	void Update()
	{
		if(move == 1)
		{
			timer += Time.deltaTime;
			// The outward move takes moveOutTime, 0.1 s; at 0.05 s each arm is 25 units out.
			if(timer >= moveOutTime)
			{
				move = 2;
				// Reset so the return phase measures its own 0.2 s.
				timer = 0f;
				left.transform.localPosition = leftEndPos;
				right.transform.localPosition = rightEndPos;
				up.transform.localPosition = upEndPos;
				down.transform.localPosition = downEndPos;
			}
			else
			{
				left.transform.localPosition = leftStartPos + (leftEndPos - leftStartPos) * (timer / moveOutTime);
				right.transform.localPosition = rightStartPos + (rightEndPos - rightStartPos) * (timer / moveOutTime);
				up.transform.localPosition = upStartPos + (upEndPos - upStartPos) * (timer / moveOutTime);
				down.transform.localPosition = downStartPos + (downEndPos - downStartPos) * (timer / moveOutTime);
			}
		}
		else if(move == 2)
		{
			timer += Time.deltaTime;
			// The return takes moveBackTime, 0.2 s, then all parts snap back to their exact start.
			if(timer >= moveBackTime)
			{
				move = 0;
				timer = 0f;
				left.transform.localPosition = leftStartPos;
				right.transform.localPosition = rightStartPos;
				up.transform.localPosition = upStartPos;
				down.transform.localPosition = downStartPos;
			}
			else
			{
				// Example: 0.15 s into the return the factor is 0.75, so an arm sits 12.5 units
				// from rest.
				left.transform.localPosition = leftEndPos + (leftStartPos - leftEndPos) * (timer / moveBackTime);
				right.transform.localPosition = rightEndPos + (rightStartPos - rightEndPos) * (timer / moveBackTime);
				up.transform.localPosition = upEndPos + (upStartPos - upEndPos) * (timer / moveBackTime);
				down.transform.localPosition = downEndPos + (downStartPos - downEndPos) * (timer / moveBackTime);
			}
		}
	}
	
	public void SetGreenColor()
	{
		left.color = greenColor;
		right.color = greenColor;
		up.color = greenColor;
		down.color = greenColor;
	}
	
	public void SetWhiteColor()
	{
		left.color = whiteColor;
		right.color = whiteColor;
		up.color = whiteColor;
		down.color = whiteColor;
	}
}
