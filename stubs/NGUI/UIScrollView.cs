// Stand-in for NGUI's UIScrollView and SpringPanel: a clipped panel whose content is moved by moving the panel's transform and shifting its clip offset the opposite way.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits = false;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Vector3 mMomentum = Vector3.zero;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;

	public UIPanel panel { get { Init(); return mPanel; } }

	void Awake() { Init(); }

	void Init()
	{
		if (mTrans == null) mTrans = transform;
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
	}

	// The box around the widgets of the content, in the scroll view's own space; measured once until reset.
	protected Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				Init();
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans);
			}
			return mBounds;
		}
	}

	// The part of the content that shows: the clip rectangle moved by the clip offset, less the soft edges.
	Vector4 ViewRegion()
	{
		Vector4 r = mPanel.baseClipRegion;
		Vector2 off = mPanel.clipOffset;
		r.x += off.x;
		r.y += off.y;
		if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
		{
			r.z -= mPanel.clipSoftness.x * 2f;
			r.w -= mPanel.clipSoftness.y * 2f;
		}
		return r;
	}

	// Whether the content is larger than the view along the scroll direction; always true unless
	// disableDragIfFits is set.
	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			Init();
			Vector4 v = ViewRegion();
			Bounds b = bounds;
			if (movement == Movement.Horizontal)
				return b.min.x < v.x - v.z * 0.5f || b.max.x > v.x + v.z * 0.5f;
			return b.min.y < v.y - v.w * 0.5f || b.max.y > v.y + v.w * 0.5f;
		}
	}

	// Scrolls so that the view's left edge (or top edge) sits at the given fraction, 0 to 1, of the way from the
	// content's first edge to its last. The content moves, not the view: the transform goes one way and the clip
	// offset the other.
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Init();
		DisableSpring();
		Bounds b = bounds;
		if (b.size.x <= 0f && b.size.y <= 0f) return;
		Vector4 v = ViewRegion();
		Vector2 move = Vector2.zero;
		if (movement == Movement.Horizontal)
		{
			float first = b.min.x + v.z * 0.5f, last = Mathf.Max(first, b.max.x - v.z * 0.5f);
			move.x = Mathf.Lerp(first, last, x) - v.x;
		}
		else
		{
			float first = b.max.y - v.w * 0.5f, last = Mathf.Min(first, b.min.y + v.w * 0.5f);
			move.y = Mathf.Lerp(first, last, y) - v.y;
		}
		MoveView(move);
		if (updateScrollbars) UpdateScrollbars(false);
	}

	// Shifts what the view shows by the given amount.
	void MoveView(Vector2 move)
	{
		mTrans.localPosition = mTrans.localPosition - new Vector3(move.x, move.y, 0f);
		mPanel.clipOffset = mPanel.clipOffset + move;
	}

	// Sets each scroll bar to how far the view has scrolled through the content (0 at the start, 1 at the end),
	// and its bar size to the part of the content the view shows.
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		Init();
		if (recalculateBounds) mCalculatedBounds = false;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		Bounds b = bounds;
		Vector4 v = ViewRegion();
		if (horizontalScrollBar != null)
			SetBar(horizontalScrollBar, v.x - v.z * 0.5f - b.min.x, b.size.x, v.z);
		if (verticalScrollBar != null)
			SetBar(verticalScrollBar, b.max.y - (v.y + v.w * 0.5f), b.size.y, v.w);
	}

	static void SetBar(UIProgressBar bar, float scrolled, float contentSize, float viewSize)
	{
		float range = contentSize - viewSize;
		bar.value = range > 0.001f ? scrolled / range : 0f;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null) sb.barSize = contentSize > viewSize ? viewSize / contentSize : 1f;
	}

	// Back to the start of the content, with the bounds measured again.
	public void ResetPosition()
	{
		mCalculatedBounds = false;
		SetDragAmount(0f, 0f, true);
	}

	// Keeps the scrolled place (as the scroll bars show it) after the content has changed size.
	public void UpdatePosition()
	{
		mCalculatedBounds = false;
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
		UpdateScrollbars(true);
	}

	public void DisableSpring()
	{
		SpringPanel sp = Existing.Get<SpringPanel>(gameObject);
		if (sp != null) sp.enabled = false;
	}
}

// Moves a panel's content to a target position, quickly at first and slowing as it nears, then stops and calls
// onFinished.
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = Existing.Get<SpringPanel>(go);
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		if (mPanel == null) mPanel = Existing.Get<UIPanel>(gameObject);
		if (mDrag == null) mDrag = Existing.Get<UIScrollView>(gameObject);
		Transform t = transform;
		Vector3 before = t.localPosition;
		float k = 1f - (float)System.Math.Exp(-strength * RealTime.deltaTime);
		Vector3 after = before + (target - before) * k;
		bool done = (target - after).sqrMagnitude < 0.01f;
		if (done) after = target;
		t.localPosition = after;
		if (mPanel != null)
		{
			Vector3 moved = after - before;
			mPanel.clipOffset = mPanel.clipOffset - new Vector2(moved.x, moved.y);
		}
		if (mDrag != null) mDrag.UpdateScrollbars(false);
		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}
}
