/*
 * Recycling NGUI scroll view that shows any number of items with a small pool of transforms,
 * binding each pooled transform to a data index through an OnItemUpdate callback. Reposition
 * measures the clip region and builds the pool; it must run before SetContent, which otherwise
 * returns early. SetContent computes bounds, places the first lines and binds them. While
 * scrolling, the UpdateScrollbars and SetDragAmount overrides call OnContentChanged, which binds
 * only newly exposed lines into ring-buffered pool slots. Options add looping over three virtual
 * screens, a circular curve across the scroll axis, and snapping to whole rows after a drag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[AddComponentMenu("NGUI/UI/UJ Scroll View")]
[RequireComponent(typeof(UIPanel))]
public class UjScrollView : UIScrollView {
	/// <summary>
	/// Receives a pooled transform and its data index; Reposition passes -1 when a slot is first
	/// created.
	/// </summary>
	public delegate void OnItemUpdate (Transform obj, int index);
	/// <summary>
	/// Component-typed form, adapted by the generic overloads through GetComponent&lt;T&gt;.
	/// </summary>
	public delegate void OnItemUpdate<T> (T obj, int index) where T : UnityEngine.Component;

	#region public fields
	/// <summary>
	/// Cell size along each axis; Reposition returns early if either is zero or negative.
	/// </summary>
	public float cellWidth = 200;
	public float cellHeight = 200;

	public bool looping = false;
	public UIWidget backgroundWidget;
	public GameObject templateObject;
	public float alignStrength = 8;
	/// <summary>
	/// Caps items per line when positive; zero leaves the count set by the clip size.
	/// </summary>
	public int maxPerLine;
	public float paddingLeft;
	public float paddingTop;
	/// <summary>
	/// Nonzero enables the curve; its sign picks which side the line ends bend towards.
	/// </summary>
	[Range(-1, 1)]public float curvePeak; 
	[Range(-1, 1)]public float curveOffset;
	/// <summary>
	/// Nonzero hooks drag-finished snapping; a positive value also lets a drag past this fraction
	/// of a row move on from the last snapped row.
	/// </summary>
	[Range(0, 0.5f)]public float alignThreshold;
	/// <summary>
	/// Called after snapping with the first item of the snapped row and its data index.
	/// </summary>
	public OnItemUpdate onItemAligned;
	#endregion

	#region protected/private fields
	/// <summary>
	/// Pool used as a ring buffer: the first item of line r sits at slot (r * mCols) %
	/// mObjs.Length.
	/// </summary>
	protected Transform[] mObjs;
	/// <summary>
	/// Items per line across the scroll axis; mRows is the pool's line count along it.
	/// </summary>
	protected int mCols = 0;
	protected int mRows = 0;
	/// <summary>
	/// mTotalRows is the content's line count, and mCurrentRow is the first line currently bound to
	/// the pool.
	/// </summary>
	protected int mTotalRows = 0;
	protected int mCurrentRow = 0;
	/// <summary>
	/// Real item count while looping, zero otherwise; mLoopIndex is added to a virtual index,
	/// modulo this count, to get the data index.
	/// </summary>
	protected int mLoopCount = 0;
	protected int mLoopIndex = 0;
	protected int mLastDraggedRow = 0;
	/// <summary>
	/// Negative until SetContent succeeds, which disables scrolling updates.
	/// </summary>
	protected int mItemCount = -1;

	/// <summary>
	/// Local position of the first cell, and the curve's radius and shift along the scroll axis.
	/// </summary>
	protected float mOffsetLeft;
	protected float mOffsetTop;
	protected float mCurveRadius;
	protected float mCurveOffset;

	protected OnItemUpdate onItemUpdate;
	#endregion
	
	#region default set items
	private static void defaultUpdater (Transform obj, int index)
	{
	}
	#endregion
	#region public
	/// <summary>
	/// Binds count items to the pool; keepPostiton keeps the current scroll row instead of
	/// returning to the start, and looping ignores it.
	/// </summary>
	public void SetContent (int count, OnItemUpdate setter = null, bool keepPostiton = false)
	{
		// Reset first so an early return leaves the view inactive.
		mItemCount = -1;
		if (mRows <= 0) {
			return;
		}

		if (count < 0) {
			count = 0;
		}

		if (setter == null) {
			setter = defaultUpdater;
		}
		onItemUpdate = setter;


		// Looping presents three pool screens of virtual items and starts one screen in, so the
		// first visible virtual index, mRows * mCols, maps to data index 0. Example: 10 items,
		// mRows 4, mCols 1 gives mLoopIndex 6, and (4 + 6) % 10 = 0.
		if (looping && count > 0) {
			keepPostiton = false;

			mLoopCount = count;
			mCurrentRow = mRows - 1;
			mLastDraggedRow = mRows;
			mItemCount = mRows * mCols * 3;
			
			mLoopIndex = mLoopCount - mRows * mCols;
			// Wraps a negative start into range: 3 items with 8 pool slots gives -5, then 3 - 5 %
			// 3 = 1, and (8 + 1) % 3 = 0.
			if (mLoopIndex < 0) {
				mLoopIndex = mLoopCount - (-mLoopIndex % mLoopCount);
			}
		}
		else {
			mLoopCount = 0;
			mCurrentRow = 0;
			mLastDraggedRow = 0;
			mItemCount = count;
		}

		// Ceiling division: 7 items in lines of 3 makes 3 lines.
		mTotalRows = (mItemCount + mCols - 1) / mCols;

		Vector3 center = Vector3.zero;
		Vector3 size = Vector3.zero;
		Vector4 rect = mPanel.baseClipRegion;

		if (movement == Movement.Horizontal) {

			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
				// Soft clipping fades both edges, so that width is taken off the usable extent.
				rect.z -= mPanel.clipSoftness.x + mPanel.clipSoftness.x;
			}

			// Centres the first cell on the clip's left edge: clip x 0, width 600, cell 200 gives
			// -200; lines across are centred on the clip's y.
			mOffsetLeft = rect.x - (rect.z - cellWidth) * 0.5f + paddingLeft;
			mOffsetTop = rect.y + (mCols - 1) * cellHeight * 0.5f - paddingTop;

			// Bounds extend rightwards from the clip when content is longer: 5 lines of 200
			// against 600 gives width 1000 and centre x + 200; otherwise they equal the clip.
			float count2 = cellWidth * mTotalRows;
			float remainder = count2 - rect.z;

			if (remainder > 0f) {
				size.x = count2;
				center.x = rect.x + remainder * 0.5f;
			}
			else {
				size.x = rect.z;
				center.x = rect.x;
			}
			
			center.y = rect.y;
			size.y = rect.w;
		} else {

			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
				rect.w -= mPanel.clipSoftness.y + mPanel.clipSoftness.y;
			}

			// Vertical mirror of the horizontal case, with content extending downwards.
			mOffsetTop = rect.y + (rect.w - cellHeight) * 0.5f - paddingTop;
			mOffsetLeft = rect.x - (mCols - 1) * cellWidth * 0.5f + paddingLeft;

			float count2 = cellHeight * mTotalRows;
			float remainder = count2 - rect.w;
			
			if (remainder > 0f) {
				size.y = count2;
				center.y = rect.y - remainder * 0.5f;
			}
			else {
				size.y = rect.w;
				center.y = rect.y;
			}
			center.x = rect.x;
			size.x = rect.z;
		}

		// Bounds are set by hand here, so the base class uses these rather than computing them
		// from child widgets.
		mCalculatedBounds = true;
		mBounds = new Bounds(center, size);

		DisableSpring();

		var oldClipOffset = mPanel.clipOffset;
		Vector3 pos = mTrans.localPosition;

		// Clamps the view so no space beyond either content end shows, takes the current row from
		// the clip offset, then springs to the clamped position.
		if (keepPostiton) {
			//adjust scollview bound for preserving position
			if (movement == Movement.Horizontal) {
				if (oldClipOffset.x < 0) {
					//no padding on left
					pos.x += oldClipOffset.x;
				}
				else {
					// How far the clip's far edge passes the content's end.
					float d = oldClipOffset.x - size.x + rect.z;
					//no padding on right
					if (d > 0) {
						pos.x += d;
					}
				}

				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
					oldClipOffset.x -= mPanel.clipSoftness.x;
				}
				mCurrentRow = Mathf.FloorToInt(oldClipOffset.x / cellWidth);
			}
			else {
				if (oldClipOffset.y > 0) {
					//no padding on top
					pos.y += oldClipOffset.y;
				}
				else {
					float d = oldClipOffset.y + size.y - rect.w;
					//no padding on bottom
					if (d < 0) {
						pos.y += d;
					}
				}

				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
					oldClipOffset.y += mPanel.clipSoftness.y;
				}
				mCurrentRow = Mathf.FloorToInt(-oldClipOffset.y / cellHeight);
			}

			// Keeps a full pool window inside the content.
			if (mCurrentRow > mTotalRows - mRows) {
				mCurrentRow = mTotalRows - mRows;
			}

			if (mCurrentRow < 0) {
				mCurrentRow = 0;
			}
			mLastDraggedRow = mCurrentRow;

			if (pos != mTrans.localPosition) {
				SpringPanel.Begin(mPanel.gameObject, pos, 13f);
			}
		}
		else {
			// Returns to the start, or one pool screen in while looping, moving the transform by
			// the opposite amount so localPosition plus clipOffset is unchanged.
			Vector2 clip = Vector2.zero;
			if (movement == Movement.Horizontal) {
				if (mLoopCount != 0) {
					clip.x = cellWidth * mRows;
				}
			}
			else if (mLoopCount != 0) {
				clip.y = cellHeight * -mRows;
			}

			pos.x += oldClipOffset.x - clip.x;
			pos.y += oldClipOffset.y - clip.y;
			mPanel.clipOffset = clip;
			mTrans.localPosition = pos;
		}

		// Places and binds the mRows lines from mCurrentRow; the scrollbar update below depends on
		// this.
		UpdateContentWithRange(mCurrentRow, mCurrentRow + mRows, onItemUpdate);

		UpdatePositionWithCurve ();

		//Must update after UpdateContentWithRange
		base.UpdateScrollbars(false);

		//only drag finished is called when alignThreshold == 0
		if (alignThreshold != 0) {
			OnContentAligned ();
		}

		// Background matches the bounds and is hidden when they are empty.
		if (backgroundWidget != null) {
			int width = Mathf.FloorToInt(size.x);
			int height = Mathf.FloorToInt(size.y);

			if (width <= 0 || height <= 0) {
				backgroundWidget.gameObject.SetActive(false);
			}
			else {
				backgroundWidget.gameObject.SetActive(true);
				backgroundWidget.transform.localPosition = center;
				backgroundWidget.SetDimensions(width, height);
			}
		}
	}

	/// <summary>
	/// Rebinds data to the currently bound pool items without moving or showing them, for
	/// refreshing after item data changes.
	/// </summary>
	public void UpdateContent(OnItemUpdate updater = null)
	{
		if (mItemCount < 0) {
			return;
		}

		if (updater == null) {
			updater = onItemUpdate;
		}

		int iter = mCurrentRow * mCols;
		int iter2 = iter % mObjs.Length;
		int num = mRows * mCols;
		int itemCount;

		if (mLoopCount != 0) {
			itemCount = mLoopCount;
			iter = (iter + mLoopIndex) % mLoopCount;
		}
		else {
			itemCount = mItemCount;
			// Outside looping, stops at the last item.
			if (num + iter > mItemCount) {
				num = mItemCount - iter;
			}
		}
		
		while (--num >= 0) {
			updater(mObjs[iter2], iter);
			
			if (++iter >= itemCount) {
				iter = 0;
			}
			if (++iter2 >= mObjs.Length) {
				iter2 = 0;
			}
		}
	}

	/// <summary>
	/// Builds the item pool from the clip size and resets state, so SetContent must be called again
	/// afterwards.
	/// </summary>
	public void Reposition(OnItemUpdate updater = null)
	{
		mRows = 0;
		mItemCount = -1;
		mCurveRadius = 0;

		if (cellWidth <= 0 || cellHeight <= 0) {
			return;
		}

		if (updater == null) {
			updater = defaultUpdater;
		}

		mTrans = transform;
		mPanel = GetComponent<UIPanel>();

		// Without a template, pooled items are the active children other than the background and
		// names starting with "_", bound at once with their indices.
		if (templateObject == null) {
			Transform skipObj = backgroundWidget != null ? backgroundWidget.transform : null;

			List<Transform> transforms = new List<Transform>(mTrans.childCount);
			
			for (int i = 0; i < mTrans.childCount; ++i) {
				Transform t = mTrans.GetChild(i);
				
				if (t == skipObj) {
					continue;
				}

				if (!t.gameObject.activeSelf) {
					continue;
				}

				//templateObj should start with "_" or setActive(false)
				if (t.name.StartsWith("_")) {
					continue;
				}

				transforms.Add(t);
			}

			//transformList is not in order
			transforms.Sort ((Transform a, Transform b) => {
				return a.name.CompareTo(b.name);
			});
			
			mObjs = transforms.ToArray();
			mItemCount = mObjs.Length;
			for (int i = 0; i < mItemCount; ++i) {
				updater(mObjs[i], i);
			}
		}

		// Without clipping, mRows stays 0 and SetContent does nothing.
		switch (mPanel.clipping) {
			case UIDrawCall.Clipping.None:
				return;
			default:
				break;
		}

		var rc = mPanel.baseClipRegion;
		switch (movement) {
			case Movement.Horizontal:
				// One line more than fits, so a partly scrolled line is still covered: 600 / 200
				// gives 4.
				mRows = Mathf.CeilToInt(rc.z / cellWidth) + 1;
				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
					rc.w -= mPanel.clipSoftness.y + mPanel.clipSoftness.y;
				}
				mCols = Mathf.FloorToInt(rc.w / cellHeight);
				break;
				
			case Movement.Vertical:
				mRows = Mathf.CeilToInt(rc.w / cellHeight) + 1;
				if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
					rc.z -= mPanel.clipSoftness.x + mPanel.clipSoftness.x;
				}
				mCols = Mathf.FloorToInt(rc.z / cellWidth);
				break;
				
			default:
				//has no movement
				return;
		}

		// Always at least one item per line.
		if (mCols <= 1) {
			mCols = 1;
		}
		else if (maxPerLine > 0 && mCols > maxPerLine) {
			mCols = maxPerLine;
		}

		// d is a quarter of the clip extent plus one cell, and the radius is the circle's through
		// both ends of that span with a peak of curvePeak times half of it. Example: extent 600,
		// cell 200 gives d 200; peak 0.5 gives radius 100 + 400 = 500, a 200 rise over a 400
		// half-span.
		if (curvePeak != 0) {
			float d;

			//here as radius
			if (movement == Movement.Horizontal) {
				d = (rc.z + cellWidth) * 0.25f;
			}
			else {
				d = (rc.w + cellHeight) * 0.25f;
			}

			mCurveRadius = d * curvePeak + d / curvePeak;
			d += d;
			// Shift is at most the smaller of the radius beyond the half-span and the half-span
			// itself, scaled by curveOffset.
			mCurveOffset = Mathf.Min(Mathf.Abs(mCurveRadius) - d, d) * curveOffset;
		}

		if (alignThreshold != 0) {
			//do align
			onDragFinished = OnContentDragged;
			if (horizontalScrollBar != null) {
				horizontalScrollBar.onDragFinished = OnContentDragged;
			}
			if (verticalScrollBar != null) {
				verticalScrollBar.onDragFinished = OnContentDragged;
			}
		}
		else {
			onDragFinished = null;
			if (horizontalScrollBar != null) {
				horizontalScrollBar.onDragFinished = null;
			}
			if (verticalScrollBar != null) {
				verticalScrollBar.onDragFinished = null;
			}
		}

		// Child-based pools keep every existing child: 10 children in lines of 2 against 8 slots
		// raises mRows to 5.
		int newLength = mCols * mRows;

		if (templateObject == null && newLength < mObjs.Length) {
			mRows = (mObjs.Length + mCols - 1) / mCols;
			newLength = mCols * mRows;
		}

		// Grows the pool with clones; the template is the first child, a new hidden placeholder,
		// or templateObject.
		if (mObjs == null || mObjs.Length < newLength) {
			Array.Resize(ref mObjs, newLength);
			
			Transform template;
			if (templateObject == null) {
				//get the original item
				template = mObjs[0];
				
				if (template == null) {
					//This is triggerd only when templateObject == null, and there is no child transform.
					template = new GameObject().transform;
					template.SetParent(mTrans, false);
					template.name = "svi00"; // 00 is placeholder
					template.localPosition = Vector3.zero;
					template.localRotation = Quaternion.identity;
					// Zero scale hides the placeholder and every clone copied from it.
					template.localScale = Vector3.zero; // zero for fast hide
					template.gameObject.layer = gameObject.layer;
					template.gameObject.SetActive(false);
					
					mObjs[0] = template;
					updater(template, -1);
				}
			}
			else {
				template = templateObject.transform;
				// The template itself is never shown; clones are activated when
				// UpdateContentWithRange binds them.
				templateObject.SetActive(false);
			}
			
			for (int i = 0; i < newLength; ++i) {
				Transform t = mObjs[i];

				if (t != null) {
					continue;
				}

				t = Instantiate(template.gameObject).transform;
				t.SetParent(template.parent, false);
				t.name = "svi" + i.ToString("D2");

				t.localPosition = template.localPosition;
				t.localRotation = template.localRotation;
				t.localScale = template.localScale; 
				t.gameObject.layer = template.gameObject.layer; 
				t.gameObject.SetActive(false);

				mObjs[i] = t;
				updater(t, -1);
			}
		}
		else if (mObjs.Length > newLength) {
			// Shrinking destroys the extra pooled objects.
			for (int i = newLength; i < mObjs.Length; ++i) {
				Destroy(mObjs[i].gameObject);
			}
			
			Array.Resize(ref mObjs, newLength);
		}
	}

	/// <summary>
	/// Adapts a component-typed setter by looking up T on each pooled transform at every call.
	/// </summary>
	public void SetContent<T>(int count, OnItemUpdate<T> setter, bool keepPostiton = false) where T : UnityEngine.Component
	{
		SetContent(count, (OnItemUpdate)delegate (Transform obj, int idx) {
			setter(obj.GetComponent<T>(), idx);
		}, keepPostiton);
	}

	public void UpdateContent<T>(OnItemUpdate<T> setter) where T : UnityEngine.Component
	{
		UpdateContent((OnItemUpdate)delegate (Transform obj, int idx) {
			setter(obj.GetComponent<T>(), idx);
		});
	}

	public void Reposition<T>(OnItemUpdate<T> setter) where T : UnityEngine.Component
	{
		Reposition((OnItemUpdate)delegate (Transform obj, int idx) {
			setter(obj.GetComponent<T>(), idx);
		});
	}
	#endregion

	#region private

	/// <summary>
	/// Places, activates and binds lines startIdx to endIdx - 1 at their content positions, walking
	/// the virtual index and pool slot together. Without looping, cells past the last item are
	/// hidden, though the index still advances; looping wraps the index to 0.
	/// </summary>
	private void UpdateContentWithRange (int startIdx, int endIdx, OnItemUpdate updater)
	{
		int iter = startIdx * mCols;
		int iter2 = iter % mObjs.Length;
		int num = endIdx - startIdx;
		int itemCount = mItemCount;

		if (mLoopCount != 0) {
			itemCount = mLoopCount;
			iter = (iter + mLoopIndex) % mLoopCount;
		}

		Vector3 pos = Vector3.zero;
		if (movement == Movement.Horizontal) {
			pos.x = mOffsetLeft + cellWidth * startIdx;

			while (--num >= 0) {
				pos.y = mOffsetTop;

				for (int i = mCols; i > 0; --i) {
					var tr = mObjs[iter2];
					
					if (iter >= itemCount) {
						tr.gameObject.SetActive(false);
						++iter;
					}
					else {
						tr.localPosition = pos;
						tr.gameObject.SetActive(true);
						updater(tr, iter);
						pos.y -= cellHeight;
						
						if (++iter >= itemCount && mLoopCount != 0) {
							iter = 0;
						}
					}

					if (++iter2 >= mObjs.Length) {
						iter2 = 0;
					}
				}
				pos.x += cellWidth;
			}
		}
		else {
			pos.y = mOffsetTop - cellHeight * startIdx;
			while (--num >= 0) {
				pos.x = mOffsetLeft;
				
				for (int i = mCols; i > 0; --i) {
					var tr = mObjs[iter2];

					if (iter >= itemCount) {
						tr.gameObject.SetActive(false);
						++iter;
					}
					else {
						tr.localPosition = pos;
						tr.gameObject.SetActive(true);
						updater(tr, iter);
						pos.x += cellWidth;

						if (++iter >= itemCount && mLoopCount != 0) {
							iter = 0;
						}
					}

					if (++iter2 >= mObjs.Length) {
						iter2 = 0;
					}
				}
				pos.y -= cellHeight;
			}
		}
	}

	/// <summary>
	/// Moves each visible line across the scroll axis onto the circle: the line at distance x from
	/// the clip centre (less mCurveOffset) sits at R ± sqrt(R² - x²) from the first-cell offset.
	/// With R 500 and x 400 that is 500 - 300, a 200 shift; a negative R gives -200.
	/// </summary>
	private void UpdatePositionWithCurve ()
	{
		if (mCurveRadius == 0) {
			return;
		}

		Vector4 rect = mPanel.baseClipRegion;
		float d, d2;
		if (movement == Movement.Horizontal) {
			d = rect.x + mPanel.clipOffset.x;
			// Half of the clip extent plus one cell; lines farther from the clip centre are left
			// as they are.
			d2 = (rect.z + cellWidth) * 0.5f;
		}
		else {
			d = rect.y + mPanel.clipOffset.y;
			d2 = (rect.w + cellHeight) * 0.5f;
		}

		Vector3 pos = Vector3.zero;
		float sqrRadius = mCurveRadius * mCurveRadius;
		bool upper = mCurveRadius < 0;

		for (int i = 0; i < mObjs.Length;) {
			var tr = mObjs[i];

			// A hidden first item means the whole line is hidden, so the walk jumps to the next
			// line's start.
			if (!tr.gameObject.activeSelf) {
				i += mCols;
				continue;
			}

			if (movement == Movement.Horizontal) {

				float d3 = tr.localPosition.x;

				pos.x = d3;
				d3 -= d;

				//skip if out of clip
				if (Mathf.Abs(d3) > d2) {
					i += mCols;
					continue;
				}
				
				d3  -= mCurveOffset;
				d3 = sqrRadius - d3 * d3;
				
				if (d3 < 0) {
					i += mCols;
					continue;
				}
				
				if (upper) {
					pos.y = mOffsetTop + mCurveRadius + Mathf.Sqrt(d3);
				}
				else {
					pos.y = mOffsetTop + mCurveRadius - Mathf.Sqrt(d3);
				}

				for (int j = mCols; j > 0; --j, ++i) {
					tr = mObjs[i];

					// Stops at the line's first hidden item; adding the j items left reaches the
					// next line's start, since break skips ++i.
					if (!tr.gameObject.activeSelf) {
						i += j;
						break;
					}
					
					tr.localPosition = pos;
					pos.y -= cellHeight;
				}
			}
			else {
				float d3 = tr.localPosition.y;

				pos.y = d3;
				d3 -= d;
				
				//skip if out of clip
				if (Mathf.Abs(d3) > d2) {
					i += mCols;
					continue;
				}
				
				d3  -= mCurveOffset;
				d3 = sqrRadius - d3 * d3;
				
				if (d3 < 0) {
					i += mCols;
					continue;
				}
				
				if (upper) {
					pos.x = mOffsetLeft + mCurveRadius + Mathf.Sqrt(d3);
				}
				else {
					pos.x = mOffsetLeft + mCurveRadius - Mathf.Sqrt(d3);
				}
				
				for (int j = mCols; j > 0; --j, ++i) {
					tr = mObjs[i];
					
					if (!tr.gameObject.activeSelf) {
						i += j;
						break;
					}

					tr.localPosition = pos;
					pos.x += cellWidth;
				}
			}
		}
	}

	/// <summary>
	/// Shifts the view by one pool screen to stay inside the three virtual screens: items, clip
	/// offset, transform and any running spring target move together so nothing visibly jumps.
	/// mLoopIndex changes to keep each shown data index: 10 items, mRows 4, mLoopIndex 6 going
	/// forward gives 0, and virtual row 8 (index 4) becomes row 4, still index 4.
	/// </summary>
	private void UpdatePositionWithLoop (bool forward)
	{
		float delta;

		if (forward) {
			mCurrentRow -= mRows;
			mLastDraggedRow -= mRows;
			
			mLoopIndex += mRows * mCols;
			mLoopIndex %= mLoopCount;
			delta = -mRows;
		}
		else {
			mCurrentRow += mRows;
			mLastDraggedRow += mRows;
			
			mLoopIndex -= mRows * mCols;
			if (mLoopIndex < 0) {
				mLoopIndex = mLoopCount - (-mLoopIndex % mLoopCount);
			}
			delta = mRows;
		}

		if (movement == Movement.Horizontal) {
			delta *= cellWidth;
			
			for (int i = 0; i < mObjs.Length; ++i) {
				Transform t = mObjs[i];
				Vector3 v = t.localPosition;
				v.x += delta;
				t.localPosition = v;
			}

			Vector2 v2 = mPanel.clipOffset;
			v2.x += delta;
			mPanel.clipOffset = v2;
			
			Vector3 v3 = mTrans.localPosition;
			v3.x -= delta;
			mTrans.localPosition = v3;
			
			var sp = GetComponent<SpringPanel>();
			if (sp != null && sp.enabled) {
				sp.target.x -= delta;
			}
		}
		else {
			delta *= cellHeight;
			
			for (int i = 0; i < mObjs.Length; ++i) {
				Transform t = mObjs[i];
				Vector3 v = t.localPosition;
				v.y -= delta;
				t.localPosition = v;
			}
			
			Vector2 v2 = mPanel.clipOffset;
			v2.y -= delta;
			mPanel.clipOffset = v2;
			
			Vector3 v3 = mTrans.localPosition;
			v3.y += delta;
			mTrans.localPosition = v3;
			
			var sp = GetComponent<SpringPanel>();
			if (sp != null && sp.enabled) {
				sp.target.y += delta;
			}
		}
	}

	/// <summary>
	/// Runs on every scroll update. Finds the visible line range from the clip offset, wraps it
	/// while looping, and binds only newly exposed lines into the slots that scrolled out. Example:
	/// rows 2 to 5 bound, mRows 4, view now at rows 3.4 to 6.4 gives rows 3 to 7; only row 6 is
	/// bound, into row 2's slot.
	/// </summary>
	private void OnContentChanged ()
	{
		if (mItemCount < 0) {
			// Not set up yet: a child-based pool is rebuilt and filled with its children's count.
			if (templateObject == null) {
				Reposition();
				SetContent(mItemCount);
			}
			return;
		}

		float modRow;
		float count;
		
		if (movement == Movement.Horizontal) {
			count = mPanel.baseClipRegion.z / cellWidth;
			modRow = mPanel.clipOffset.x;
			
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
				modRow -= mPanel.clipSoftness.x;
			}
			
			modRow /= cellWidth;
		}
		else {
			count = mPanel.baseClipRegion.w / cellHeight;
			modRow = mPanel.clipOffset.y;
			
			if (mPanel.clipping == UIDrawCall.Clipping.SoftClip) {
				modRow += mPanel.clipSoftness.y;
			}
			
			modRow = -modRow / cellHeight;
		}

		int minRow = Mathf.FloorToInt(modRow);
		int maxRow = Mathf.CeilToInt(modRow + count);
		
		// Reaching either end of the virtual range while looping shifts the view and the range by
		// one pool screen.
		if (minRow <= 0) {
			if (mLoopCount != 0) {
				minRow += mRows;
				maxRow += mRows;
				UpdatePositionWithLoop(false);
			}
			else {
				minRow = 0;
			}
		}
		if (maxRow >= mTotalRows) {
			if (mLoopCount != 0) {
				minRow -= mRows;
				maxRow -= mRows;
				UpdatePositionWithLoop(true);
			}
			else {
				maxRow = mTotalRows;
			}
		}

		if (minRow >= mCurrentRow) {
			int oldMaxRow = mCurrentRow + mRows;

			// Nothing new is visible, or the end is already bound, so only the curve is refreshed.
			if (maxRow <= oldMaxRow || oldMaxRow >= mTotalRows) {
				UpdatePositionWithCurve ();
				return;
			}

			mCurrentRow = minRow;
			maxRow = minRow + mRows;

			if (maxRow > mTotalRows) {
				maxRow = mTotalRows;
				mCurrentRow = mTotalRows - mRows;
			}

			if (minRow < oldMaxRow) {
				minRow = oldMaxRow; //no need to update old rows
			}
		}
		else {
			// Scrolling back binds lines from the new start up to the old first line.
			minRow = maxRow - mRows;
			if (minRow < 0) {
				minRow = 0;
			}

			if (maxRow > mCurrentRow) {
				maxRow = mCurrentRow; //no need to update old rows
			}

			mCurrentRow = minRow;
		}
		
		UpdateContentWithRange(minRow, maxRow, onItemUpdate);

		UpdatePositionWithCurve ();
	}

	/// <summary>
	/// Snaps to a whole row after a drag: projects the landing row from the clip offset less the
	/// remaining momentum, rounds it, clamps it outside looping, and springs the transform there.
	/// </summary>
	private void OnContentDragged ()
	{
		if (mItemCount < 0) {
			return;
		}

		float count, modRow;
		Vector3 pos = mTrans.localPosition;

		//Add OffestView to make cell keep original momentum
		float f = momentumAmount * 0.33179176f;

		if (movement == Movement.Horizontal) {
			count = mPanel.baseClipRegion.z / cellWidth;
			modRow = mPanel.clipOffset.x;
			
			//Offset view to bring clip to exact position presented by velocity(momentum)
			pos.x += modRow;
			
			//Calc relative to absiolute delta then relative to hitRow
			modRow = (modRow - f * mMomentum.x*mTrans.worldToLocalMatrix.m00) / cellWidth;
		}
		else {
			count = mPanel.baseClipRegion.w / cellHeight;
			modRow = mPanel.clipOffset.y;

			//Offset view to bring clip to exact position presented by velocity(momentum)
			pos.y += modRow;
			
			//Calc relative to absiolute delta then relative to hitRow
			modRow = (f * mMomentum.y*mTrans.worldToLocalMatrix.m11 - modRow) / cellHeight;
		}

		int hitRow = Mathf.RoundToInt (modRow);

		// Example: landing at 2.3 from row 2 with threshold 0.2 moves on to row 3 instead of
		// returning to 2.
		if (hitRow == mLastDraggedRow && alignThreshold > 0) {
			float d = hitRow - modRow;
			//let it "adjust" if it's within threshold
			if (d > alignThreshold) {
				--hitRow;
			}
			else if (d < -alignThreshold) {
				++hitRow;
			}
		}

		if (mLoopCount == 0) {
			if (hitRow <= 0) {
				hitRow = 0;
			}
			else {
				// Highest row whose window of whole visible rows still fits in the content.
				int maxRow = mTotalRows - Mathf.FloorToInt(count);
				if (maxRow <= 0) {
					hitRow = 0;
				}
				else if (hitRow > maxRow) {
					hitRow = maxRow;
				}
			}
		}

		mLastDraggedRow = hitRow;

		// Cleared so the base class stops scrolling while the spring runs.
		mMomentum = Vector3.zero;

		if (movement == Movement.Horizontal) {
			pos.x -= cellWidth * hitRow; 
		}
		else {
			pos.y += cellHeight * hitRow;
		}

		SpringPanel.Begin(gameObject, pos, alignStrength).onFinished = OnContentAligned;
	}

	/// <summary>
	/// Reports the first item of the snapped row with its data index.
	/// </summary>
	private void OnContentAligned ()
	{
		if (onItemAligned != null) {
			int iter = mLastDraggedRow * mCols;
			int iter2 = iter % mObjs.Length;
			var tr = mObjs[iter2];

			if (mLoopCount != 0) {
				iter = (iter + mLoopIndex) % mLoopCount;
			}

			onItemAligned(tr, iter);
		}
	}
	#endregion

	#region override methods/properties
	/// <summary>
	/// Passes false, keeping the bounds that SetContent set, then rebinds for the new scroll
	/// position.
	/// </summary>
	public override void UpdateScrollbars (bool recalculateBounds)
	{
		base.UpdateScrollbars(false);
		OnContentChanged();
	}

	/// <summary>
	/// Rebinds here only when the scrollbars are not being updated; otherwise rebinding is left to
	/// the UpdateScrollbars override.
	/// </summary>
	public override void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		base.SetDragAmount(x, y, updateScrollbars);
		
		if (updateScrollbars) {
			return;
		}
		
		OnContentChanged();
	}

	/// <summary>
	/// Once content is set, marks bounds as calculated so the base class uses the hand-set bounds.
	/// </summary>
	protected override bool shouldMove {
		get {
			if (mItemCount >= 0) {
				//old scrollView is not loaded yet.
				mCalculatedBounds = true;
			}
			return base.shouldMove;
		}
	}
	#endregion
}
