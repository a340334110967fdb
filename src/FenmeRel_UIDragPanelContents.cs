using UnityEngine;

/// <summary>
/// Put on items inside a FenmeRel_ScrollPanel: dragging the item drags the panel.
/// </summary>
public class FenmeRel_UIDragPanelContents : MonoBehaviour
{
	public FenmeRel_ScrollPanel draggablePanel;

	void OnDrag(Vector2 delta)
	{
		if (draggablePanel == null || !draggablePanel.enabled)
			return;

		Transform t = draggablePanel.transform;
		if (draggablePanel.movement == UIScrollView.Movement.Horizontal)
			t.localPosition = new Vector3(t.localPosition.x + delta.x, t.localPosition.y, t.localPosition.z);
		else
			t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + delta.y, t.localPosition.z);
	}
}
