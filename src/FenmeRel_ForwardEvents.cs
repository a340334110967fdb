using UnityEngine;

/// <summary>
/// Forwards the NGUI events of its object to the FenmeRel_UIPanel of panelGameobj (or of the
/// nearest parent that has one), as coming from fromGameObj (or this object).
/// </summary>
public class FenmeRel_ForwardEvents : MonoBehaviour
{
	// Both may be left unset: then the nearest panel above, and this object.
	[System.ComponentModel.DefaultValue(null)] public GameObject panelGameobj;
	[System.ComponentModel.DefaultValue(null)] public GameObject fromGameObj;
	public bool onClick = true;
	public bool onPress = true;

	void OnClick()
	{
		if (onClick) forward(NguiEventType.onClick, null);
	}

	void OnPress(bool isPressed)
	{
		if (onPress) forward(NguiEventType.onPress, isPressed);
	}

	void OnDrag(Vector2 delta)
	{
		forward(NguiEventType.onDrag, delta);
	}

	void OnSelect(bool selected)
	{
		forward(NguiEventType.onSelect, selected);
	}

	void OnSubmit()
	{
		forward(NguiEventType.onSubmit, null);
	}

	void OnInput(string text)
	{
		forward(NguiEventType.onInput, text);
	}

	private void forward(NguiEventType type, object value)
	{
		FenralioDll.FenmeRel_UIPanel panel = null;
		if (panelGameobj != null)
			panel = findPanel(panelGameobj.transform);
		if (panel == null)
			panel = findPanel(transform);
		if (panel != null)
			panel.SendEvent(new aNguiEvent(fromGameObj != null ? fromGameObj : gameObject, type, value));
	}

	private static FenralioDll.FenmeRel_UIPanel findPanel(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			FenralioDll.FenmeRel_UIPanel[] found = t.GetComponents<FenralioDll.FenmeRel_UIPanel>();
			if (found.Length > 0)
				return found[0];
		}
		return null;
	}
}
