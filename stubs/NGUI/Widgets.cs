// Stand-in for NGUI 3.x widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel,
// AnimatedColor): called members only. Widgets hold their state (text, sprite name, texture,
// colour, alpha, size); nothing is drawn. Size is in UI units around the widget's centre.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>One side's anchor: a point at `relative` (0..1) of the target plus `absolute` units.</summary>
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = (int)System.Math.Round(absolute);
		}
	}

	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }

	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
}

public abstract class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

/// <summary>Drives the colour of the widget on its object from an animated field, each frame.</summary>
public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;
	UIWidget mWidget;

	void OnEnable() { mWidget = GetComponent<UIWidget>(); LateUpdate(); }

	void LateUpdate() { if (mWidget != null) mWidget.color = color; }
}
