using UnityEngine;

/// <summary>
/// Shows one of four edge arrows toward a target outside the widget area.
/// </summary>
public class PixelmonArrowController : MonoBehaviour
{
	public UITexture left;

	public UITexture right;

	public UITexture up;

	public UITexture down;

	private UIWidget myWidget;

	private int aWidth;

	private int aHeight;

	private Rect screenRect;

	private Rect possibleRect;

	private float MonRadius = 100f;

	/// <summary>
	/// Margins in UI pixels between the arrows and the widget edges. Only values set before Start
	/// count, since possibleRect is built there.
	/// </summary>
	private int topIndent = 260;

	private int bottomIndent = 410;

	private int leftIndent = 244;

	private int rightIndent = 244;

	public void SetMonRadius(float x)
	{
		MonRadius = x;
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
		Vector2 vector = new Vector2(_pokePos.x, _pokePos.y);
		// A target flagged off screen but still inside the grown rect is pushed 10% past its
		// nearest edge so an arrow still shows. Vertical distances are scaled by width/height
		// before comparing with horizontal ones.
		if (outOfScreen && screenRect.Contains(vector))
		{
			float num = screenRect.xMin - vector.x;
			float num2 = screenRect.xMax - vector.x;
			float num3 = screenRect.yMax - vector.y;
			float num4 = screenRect.yMin - vector.y;
			float num5 = Mathf.Abs(num) * 1.1f;
			float num6 = Mathf.Abs(num2) * 1.1f;
			float num7 = Mathf.Abs(num3) * 1.1f;
			float num8 = Mathf.Abs(num4) * 1.1f;
			// Quadrant choice: num6 ≤ num5 means nearer the right edge, num7 ≤ num8 nearer the
			// top.
			if (num6 <= num5 && num7 <= num8)
			{
				num7 *= screenRect.width / screenRect.height;
				if (num6 < num7)
				{
					vector.x += num6;
				}
				else
				{
					vector.y += num7 * screenRect.height / screenRect.width;
				}
			}
			else if (num5 <= num6 && num7 <= num8)
			{
				num7 *= screenRect.width / screenRect.height;
				if (num5 < num7)
				{
					vector.x -= num5;
				}
				else
				{
					vector.y += num7 * screenRect.height / screenRect.width;
				}
			}
			else if (num5 <= num6 && num8 <= num7)
			{
				num8 *= screenRect.width / screenRect.height;
				if (num5 < num8)
				{
					vector.x -= num5;
				}
				else
				{
					vector.y -= num8 * screenRect.height / screenRect.width;
				}
			}
			else if (num6 <= num5 && num8 <= num7)
			{
				num8 *= screenRect.width / screenRect.height;
				if (num6 < num8)
				{
					vector.x += num6;
				}
				else
				{
					vector.y -= num8 * screenRect.height / screenRect.width;
				}
			}
		}
		// A target inside the grown rect needs no arrow.
		if (screenRect.Contains(vector))
		{
			return;
		}
		// Beside the rect gives left or right, above or below gives up or down; a corner picks the
		// side with the larger overhang.
		if (vector.y >= screenRect.yMin && vector.y <= screenRect.yMax)
		{
			if (vector.x > screenRect.xMax)
			{
				right.gameObject.SetActive(value: true);
			}
			else if (vector.x < screenRect.xMin)
			{
				left.gameObject.SetActive(value: true);
			}
		}
		else if (vector.x >= screenRect.xMin && vector.x <= screenRect.xMax)
		{
			if (vector.y > screenRect.yMax)
			{
				up.gameObject.SetActive(value: true);
			}
			else if (vector.y < screenRect.yMin)
			{
				down.gameObject.SetActive(value: true);
			}
		}
		else if (vector.y > screenRect.yMax && vector.x > screenRect.xMax)
		{
			Vector2 vector2 = vector - new Vector2(screenRect.xMax, screenRect.yMax);
			if (vector2.x > vector2.y)
			{
				right.gameObject.SetActive(value: true);
			}
			else
			{
				up.gameObject.SetActive(value: true);
			}
		}
		else if (vector.y > screenRect.yMax && vector.x < screenRect.xMin)
		{
			Vector2 vector3 = vector - new Vector2(screenRect.xMin, screenRect.yMax);
			vector3.x = Mathf.Abs(vector3.x);
			vector3.y = Mathf.Abs(vector3.y);
			if (vector3.x > vector3.y)
			{
				left.gameObject.SetActive(value: true);
			}
			else
			{
				up.gameObject.SetActive(value: true);
			}
		}
		else if (vector.y < screenRect.yMin && vector.x < screenRect.xMin)
		{
			Vector2 vector4 = vector - new Vector2(screenRect.xMin, screenRect.yMin);
			vector4.x = Mathf.Abs(vector4.x);
			vector4.y = Mathf.Abs(vector4.y);
			if (vector4.x > vector4.y)
			{
				left.gameObject.SetActive(value: true);
			}
			else
			{
				down.gameObject.SetActive(value: true);
			}
		}
		else if (vector.y < screenRect.yMin && vector.x > screenRect.xMax)
		{
			Vector2 vector5 = vector - new Vector2(screenRect.xMax, screenRect.yMin);
			vector5.x = Mathf.Abs(vector5.x);
			vector5.y = Mathf.Abs(vector5.y);
			if (vector5.x > vector5.y)
			{
				right.gameObject.SetActive(value: true);
			}
			else
			{
				down.gameObject.SetActive(value: true);
			}
		}
		// HideAll ran first, so at most one arrow is active here.
		if (right.gameObject.activeSelf)
		{
			SetRightArrowPosition(vector);
		}
		else if (left.gameObject.activeSelf)
		{
			SetLeftArrowPosition(vector);
		}
		else if (up.gameObject.activeSelf)
		{
			SetUpArrowPosition(vector);
		}
		else if (down.gameObject.activeSelf)
		{
			SetDownArrowPosition(vector);
		}
	}

	private void SetRightArrowPosition(Vector2 pokePos)
	{
		// The arrow slides along the edge of possibleRect, kept half an arrow inside it. Sizes
		// come from the left arrow.
		float num = possibleRect.yMax - (float)(aHeight / 2);
		float num2 = possibleRect.yMin + (float)(aHeight / 2);
		Vector3 localPosition = Vector3.zero;
		localPosition.x = possibleRect.xMax - (float)(aWidth / 2);
		localPosition.y = pokePos.y;
		if (localPosition.y > num)
		{
			localPosition.y = num;
		}
		else if (localPosition.y < num2)
		{
			localPosition.y = num2;
		}
		right.transform.localPosition = localPosition;
	}

	private void SetLeftArrowPosition(Vector2 pokePos)
	{
		float num = possibleRect.yMax - (float)(aHeight / 2);
		float num2 = possibleRect.yMin + (float)(aHeight / 2);
		Vector3 localPosition = Vector3.zero;
		localPosition.x = possibleRect.xMin + (float)(aWidth / 2);
		localPosition.y = pokePos.y;
		if (localPosition.y > num)
		{
			localPosition.y = num;
		}
		else if (localPosition.y < num2)
		{
			localPosition.y = num2;
		}
		left.transform.localPosition = localPosition;
	}

	private void SetUpArrowPosition(Vector2 pokePos)
	{
		// The left arrow's height is used along x and its width along y.
		float num = possibleRect.xMax - (float)(aHeight / 2);
		float num2 = possibleRect.xMin + (float)(aHeight / 2);
		Vector3 localPosition = Vector3.zero;
		localPosition.y = possibleRect.yMax - (float)(aWidth / 2);
		localPosition.x = pokePos.x;
		if (localPosition.x > num)
		{
			localPosition.x = num;
		}
		else if (localPosition.x < num2)
		{
			localPosition.x = num2;
		}
		up.transform.localPosition = localPosition;
	}

	private void SetDownArrowPosition(Vector2 pokePos)
	{
		float num = possibleRect.xMax - (float)(aHeight / 2);
		float num2 = possibleRect.xMin + (float)(aHeight / 2);
		Vector3 localPosition = Vector3.zero;
		localPosition.y = possibleRect.yMin + (float)(aWidth / 2);
		localPosition.x = pokePos.x;
		if (localPosition.x > num)
		{
			localPosition.x = num;
		}
		else if (localPosition.x < num2)
		{
			localPosition.x = num2;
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
