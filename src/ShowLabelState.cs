using System;

/// <summary>
/// Chooses which label effect plays at each stage of the pick game; 99 means a custom effect.
/// </summary>
[Serializable]
public class ShowLabelState 
{
	/// <summary>
	/// The enter game label.
	/// </summary>
	public ShowLabelType EnterGame;
	
	/// <summary>
	/// The on click label.
	/// </summary>
	public ShowLabelType OnClick;
	
	/// <summary>
	/// The on other click label.
	/// </summary>
	public ShowLabelType OnOtherClick;
	
	/// <summary>
	/// The leave game label.
	/// </summary>
	public ShowLabelType LeaveGame;
	
	/// <summary>
	/// The type of the show label.
	/// </summary>
	public enum ShowLabelType
	{
		NoEffect = 0,
		AnimationPlayFlashing = 1,

		Customized = 99
	}
}
