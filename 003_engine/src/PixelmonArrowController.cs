/*
 * Shows one of four edge arrows pointing toward a target whose UI position lies off the visible
 * widget area. Start builds two rectangles from the widget size: screenRect, the area grown by
 * MonRadius, which decides whether an arrow is needed, and possibleRect, the area shrunk by the
 * indents, inside which arrows are placed. Start reads MonRadius and the indents once, so
 * SetMonRadius and Init only take effect if called before it. UpdateArrows hides every arrow,
 * optionally moves an inside position past the nearest edge, picks the arrow by the side or corner
 * the position falls off, then slides that arrow along its edge.
 */
using UnityEngine;

public class PixelmonArrowController : MonoBehaviour
{
	public UITexture left;

	public UITexture right;

	public UITexture up;

	public UITexture down;

	private UIWidget myWidget;

	/// <summary>
	/// Taken from the left arrow and used for all four; up and down use the height along the edge
	/// and the width as the inset.
	/// </summary>
	private int aWidth;

	private int aHeight;

	private Rect screenRect;

	private Rect possibleRect;

	private float MonRadius = 100f;

	/// <summary>
	/// Default insets in UI units from each widget edge to the area where arrows may sit.
	/// </summary>
	private int topIndent = 260;

	private int bottomIndent = 410;

	private int leftIndent = 244;

	private int rightIndent = 244;

	public void SetMonRadius(float radius)
	{
		MonRadius = radius;
	}

	public void Init(int ti, int bi, int li, int ri)
	{
		topIndent = ti;
		bottomIndent = bi;
		leftIndent = li;
		rightIndent = ri;
	}

	private void Start()
	{
		myWidget = GetComponent<UIWidget>();
		aWidth = left.width;
		aHeight = left.height;
		// Widget area centred on the origin, then grown by MonRadius so a target near the edge
		// gets no arrow. MonRadius is 100 unless SetMonRadius was called before Start.
		screenRect.xMin = -myWidget.width / 2;
		screenRect.xMax = myWidget.width / 2;
		screenRect.yMin = -myWidget.height / 2;
		screenRect.yMax = myWidget.height / 2;
		possibleRect = screenRect;
		possibleRect.xMax -= rightIndent;
		possibleRect.yMax -= topIndent;
		possibleRect.xMin += leftIndent;
		possibleRect.yMin += bottomIndent;
		screenRect.xMin -= MonRadius;
		screenRect.xMax += MonRadius;
		screenRect.yMin -= MonRadius;
		screenRect.yMax += MonRadius;
	}

	public void UpdateArrows(Vector3 _pokePos, bool show, bool outOfScreen)
	{
		HideAll();
		if (!show)
		{
			return;
		}
		Vector2 pos = new Vector2(_pokePos.x, _pokePos.y);
		// When the caller marks the target off-screen but it still lies inside screenRect, the
		// position is pushed 10% past the nearest edge so that an arrow shows.
		if (outOfScreen && screenRect.Contains(pos))
		{
			float toLeft = screenRect.xMin - pos.x;
			float toRight = screenRect.xMax - pos.x;
			float toTop = screenRect.yMax - pos.y;
			float toBottom = screenRect.yMin - pos.y;
			float leftPush = Mathf.Abs(toLeft) * 1.1f;
			float rightPush = Mathf.Abs(toRight) * 1.1f;
			float topPush = Mathf.Abs(toTop) * 1.1f;
			float bottomPush = Mathf.Abs(toBottom) * 1.1f;
			// Quadrant choice: rightPush ≤ leftPush means nearer the right edge, topPush ≤ bottomPush
			// nearer the top.
			if (rightPush <= leftPush && topPush <= bottomPush)
			{
				// The vertical push is scaled by width/height so the choice follows the
				// rectangle's proportions, then scaled back. For example, with a 1000×500 rect and
				// pos (400,200): rightPush is 110 and topPush is 55×2 = 110, so the tie moves y by
				// 55 to 255, just above yMax 250.
				topPush *= screenRect.width / screenRect.height;
				if (rightPush < topPush)
				{
					pos.x += rightPush;
				}
				else
				{
					pos.y += topPush * screenRect.height / screenRect.width;
				}
			}
			else if (leftPush <= rightPush && topPush <= bottomPush)
			{
				topPush *= screenRect.width / screenRect.height;
				if (leftPush < topPush)
				{
					pos.x -= leftPush;
				}
				else
				{
					pos.y += topPush * screenRect.height / screenRect.width;
				}
			}
			else if (leftPush <= rightPush && bottomPush <= topPush)
			{
				bottomPush *= screenRect.width / screenRect.height;
				if (leftPush < bottomPush)
				{
					pos.x -= leftPush;
				}
				else
				{
					pos.y -= bottomPush * screenRect.height / screenRect.width;
				}
			}
			else if (rightPush <= leftPush && bottomPush <= topPush)
			{
				bottomPush *= screenRect.width / screenRect.height;
				if (rightPush < bottomPush)
				{
					pos.x += rightPush;
				}
				else
				{
					pos.y -= bottomPush * screenRect.height / screenRect.width;
				}
			}
		}
		// A target inside the grown area gets no arrow.
		if (screenRect.Contains(pos))
		{
			return;
		}
		// Within the vertical span the target is off the left or right side; within the horizontal
		// span it is off the top or bottom.
		if (pos.y >= screenRect.yMin && pos.y <= screenRect.yMax)
		{
			if (pos.x > screenRect.xMax)
			{
				right.gameObject.SetActive(value: true);
			}
			else if (pos.x < screenRect.xMin)
			{
				left.gameObject.SetActive(value: true);
			}
		}
		else if (pos.x >= screenRect.xMin && pos.x <= screenRect.xMax)
		{
			if (pos.y > screenRect.yMax)
			{
				up.gameObject.SetActive(value: true);
			}
			else if (pos.y < screenRect.yMin)
			{
				down.gameObject.SetActive(value: true);
			}
		}
		else if (pos.y > screenRect.yMax && pos.x > screenRect.xMax)
		{
			Vector2 overhang = pos - new Vector2(screenRect.xMax, screenRect.yMax);
			if (overhang.x > overhang.y)
			{
				right.gameObject.SetActive(value: true);
			}
			else
			{
				up.gameObject.SetActive(value: true);
			}
		}
		else if (pos.y > screenRect.yMax && pos.x < screenRect.xMin)
		{
			Vector2 overhang = pos - new Vector2(screenRect.xMin, screenRect.yMax);
			overhang.x = Mathf.Abs(overhang.x);
			overhang.y = Mathf.Abs(overhang.y);
			if (overhang.x > overhang.y)
			{
				left.gameObject.SetActive(value: true);
			}
			else
			{
				up.gameObject.SetActive(value: true);
			}
		}
		else if (pos.y < screenRect.yMin && pos.x < screenRect.xMin)
		{
			Vector2 overhang = pos - new Vector2(screenRect.xMin, screenRect.yMin);
			overhang.x = Mathf.Abs(overhang.x);
			overhang.y = Mathf.Abs(overhang.y);
			if (overhang.x > overhang.y)
			{
				left.gameObject.SetActive(value: true);
			}
			else
			{
				down.gameObject.SetActive(value: true);
			}
		}
		else if (pos.y < screenRect.yMin && pos.x > screenRect.xMax)
		{
			Vector2 overhang = pos - new Vector2(screenRect.xMax, screenRect.yMin);
			overhang.x = Mathf.Abs(overhang.x);
			overhang.y = Mathf.Abs(overhang.y);
			if (overhang.x > overhang.y)
			{
				right.gameObject.SetActive(value: true);
			}
			else
			{
				down.gameObject.SetActive(value: true);
			}
		}
		// Only one arrow can be active here, so the order of these checks only picks which setter
		// runs.
		if (right.gameObject.activeSelf)
		{
			SetRightArrowPosition(pos);
		}
		else if (left.gameObject.activeSelf)
		{
			SetLeftArrowPosition(pos);
		}
		else if (up.gameObject.activeSelf)
		{
			SetUpArrowPosition(pos);
		}
		else if (down.gameObject.activeSelf)
		{
			SetDownArrowPosition(pos);
		}
	}

	private void SetRightArrowPosition(Vector2 pokePos)
	{
		// Halves use integer division, so an arrow height of 45 gives 22. The y value follows the
		// target but is clamped so the whole arrow stays inside possibleRect.
		float maxY = possibleRect.yMax - aHeight / 2;
		float minY = possibleRect.yMin + aHeight / 2;
		Vector3 localPosition = Vector3.zero;
		// Inset by half the arrow's width so it sits inside the right edge.
		localPosition.x = possibleRect.xMax - aWidth / 2;
		localPosition.y = pokePos.y;
		if (localPosition.y > maxY)
		{
			localPosition.y = maxY;
		}
		else if (localPosition.y < minY)
		{
			localPosition.y = minY;
		}
		right.transform.localPosition = localPosition;
	}

	private void SetLeftArrowPosition(Vector2 pokePos)
	{
		float maxY = possibleRect.yMax - aHeight / 2;
		float minY = possibleRect.yMin + aHeight / 2;
		Vector3 localPosition = Vector3.zero;
		localPosition.x = possibleRect.xMin + aWidth / 2;
		localPosition.y = pokePos.y;
		if (localPosition.y > maxY)
		{
			localPosition.y = maxY;
		}
		else if (localPosition.y < minY)
		{
			localPosition.y = minY;
		}
		left.transform.localPosition = localPosition;
	}

	private void SetUpArrowPosition(Vector2 pokePos)
	{
		// For up and down, the arrow height is the margin along the edge and the width is the
		// inset from it.
		float maxX = possibleRect.xMax - aHeight / 2;
		float minX = possibleRect.xMin + aHeight / 2;
		Vector3 localPosition = Vector3.zero;
		localPosition.y = possibleRect.yMax - aWidth / 2;
		localPosition.x = pokePos.x;
		if (localPosition.x > maxX)
		{
			localPosition.x = maxX;
		}
		else if (localPosition.x < minX)
		{
			localPosition.x = minX;
		}
		up.transform.localPosition = localPosition;
	}

	private void SetDownArrowPosition(Vector2 pokePos)
	{
		float maxX = possibleRect.xMax - aHeight / 2;
		float minX = possibleRect.xMin + aHeight / 2;
		Vector3 localPosition = Vector3.zero;
		localPosition.y = possibleRect.yMin + aWidth / 2;
		localPosition.x = pokePos.x;
		if (localPosition.x > maxX)
		{
			localPosition.x = maxX;
		}
		else if (localPosition.x < minX)
		{
			localPosition.x = minX;
		}
		down.transform.localPosition = localPosition;
	}

	private void HideAll()
	{
		left.gameObject.SetActive(value: false);
		right.gameObject.SetActive(value: false);
		up.gameObject.SetActive(value: false);
		down.gameObject.SetActive(value: false);
	}
}
