// Stand-in for NGUI's widget classes (UIRect, UIWidget, UIBasicSprite, UISprite, UISlicedSprite, UITexture, UILabel): values kept and read back.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	// Like NGUI, a widget is never smaller than 2 by 2.
	public int width { get { return mWidth; } set { mWidth = value < 2 ? 2 : value; } }
	public int height { get { return mHeight; } set { mHeight = value < 2 ? 2 : value; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// The widget's size follows its content (a sprite's size in the atlas, a texture's size); the base has none.
	public virtual void MakePixelPerfect() { }

	// Sizes a BoxCollider on the same object to the widget.
	public void ResizeCollider()
	{
		BoxCollider box = Existing.Get<BoxCollider>(gameObject);
		if (box == null) return;
		// NGUI centres the collider on the widget's drawn rectangle, which moves with its pivot;
		// this stub always puts it at zero.
		box.center = Vector3.zero;
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}

	// The widget's rectangle in its own space: centred on its transform.
	public Bounds CalculateBounds()
	{
		// In NGUI the box is placed by the widget's pivot, so it sits centred on the transform
		// only for a centre pivot; this stub ignores the pivot.
		return new Bounds(Vector3.zero, new Vector3(mWidth, mHeight, 0f));
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple }
	public enum AdvancedType { Sliced }
	public enum FillDirection { Radial360 }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected AdvancedType mCenterType = AdvancedType.Sliced;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1f;
	[SerializeField] protected bool mInvert = false;

	public Type type { get { return mType; } set { mType = value; } }
	public AdvancedType centerType { get { return mCenterType; } set { mCenterType = value; } }
	public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
	public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	public override void MakePixelPerfect()
	{
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		// NGUI also adds the sprite's padding and multiplies by the pixel size here; this stub
		// takes the atlas size exactly as it stands.
		width = sp.width;
		height = sp.height;
	}
}

// The NGUI 2 sprite name that the code still uses as a type.
public class UISlicedSprite : UISprite
{
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public Material material { get { return mMat; } set { mMat = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture == null) return;
		width = mTexture.width;
		height = mTexture.height;
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow }
	public enum Overflow { ResizeFreely }

	[SerializeField] string mText = "";
	[SerializeField] UIFont mFont;
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Left;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ResizeFreely;

	// As in NGUI, the text is never null: null reads back as "".
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public FontStyle fontStyle { get { return mFontStyle; } set { mFontStyle = value; } }
	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }
}

public static class NGUIText
{
	public enum Alignment { Left, Right }
}
