// Stand-in for NGUI's layout helpers (UIGrid, UITable, NGUIMath, NGUITools): children laid out, bounds measured, objects added and removed.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;

	// Places the active children in cells in their order under the grid: along a row (or a column when vertical),
	// starting a new line after maxPerLine cells when that is set. Each child keeps its z.
	public virtual void Reposition()
	{
		int x = 0, y = 0;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			float depth = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UITable : UIWidgetContainer
{
	public Vector2 padding = Vector2.zero;

	// Stacks the active children downward in their order under the table, each taking the height of the widgets
	// it holds plus the padding above and below.
	public virtual void Reposition()
	{
		Transform t = transform;
		float y = 0f;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
			Vector3 pos = child.localPosition;
			pos.x = padding.x - b.min.x;
			pos.y = y - padding.y - b.max.y;
			child.localPosition = pos;
			y -= b.size.y + padding.y * 2f;
		}
	}
}

public static class NGUIMath
{
	// The box around every active widget under the transform (itself included), in that transform's space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(false);
		if (widgets.Length == 0) return new Bounds(trans.localPosition, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			if (!w.enabled) continue;
			float hw = w.width * 0.5f, hh = w.height * 0.5f;
			Transform wt = w.transform;
			Vector3[] corners =
			{
				new Vector3(-hw, -hh, 0f), new Vector3(-hw, hh, 0f),
				new Vector3(hw, hh, 0f), new Vector3(hw, -hh, 0f),
			};
			foreach (Vector3 c in corners)
			{
				Vector3 v = trans.InverseTransformPoint(wt.TransformPoint(c));
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
		}
		if (min.x > max.x) return new Bounds(trans.localPosition, Vector3.zero);
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}
}

public static class NGUITools
{
	// A copy of the prefab (or a new blank object) placed under the parent, on the parent's layer, with the
	// prefab's local position, rotation and scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			if (prefab != null)
			{
				t.localPosition = prefab.transform.localPosition;
				t.localRotation = prefab.transform.localRotation;
				t.localScale = prefab.transform.localScale;
			}
			else
			{
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
			go.layer = parent.layer;
		}
		return go;
	}

	// A transform stands for its object. The object leaves its parent at once, and is destroyed at the end of
	// the frame.
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		if (obj is Transform) obj = ((Transform)obj).gameObject;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(0));
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
	}

	// There is no sound output: the one-off UI sound is dropped.
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
	}
}

// Looks up a component the object already has. (On a placeholder object GetComponent would add one, which the NGUI
// stand-ins must not do when they only look.)
static class Existing
{
	internal static T Get<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}
