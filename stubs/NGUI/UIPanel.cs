// Stand-in for NGUI's UIPanel and UIDrawCall: a panel's depth, alpha and clip region kept as plain values (nothing is drawn).
using UnityEngine;

public class UIPanel : UIRect
{
	public enum RenderQueue { Explicit }

	public RenderQueue renderQueue = RenderQueue.Explicit;
	public int startingRenderQueue = 3000;

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	// The clip rectangle: x, y its centre, z, w its width and height, before the clip offset.
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }
}

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None, SoftClip }
}
