using UnityEngine;

/// <summary>
/// The scroll panel that FenmeRel_UIDragPanelContents items drag.
/// </summary>
public class FenmeRel_ScrollPanel : UIScrollView
{
}
