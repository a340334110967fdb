using System;

/// <summary>
/// Chooses which extra effect plays at each stage of the pick game; 99 means a custom effect.
/// </summary>
[Serializable]
public class ShowEffectState
{
	/// <summary>
	/// The enter game effect.
	/// </summary>
	public ShowEffectType EnterGame;

	/// <summary>
	/// The on click effect.
	/// </summary>
	public ShowEffectType OnClick;

	/// <summary>
	/// The on other click effect.
	/// </summary>
	public ShowEffectType OnOtherClick;

	/// <summary>
	/// The leave game effect.
	/// </summary>
	public ShowEffectType LeaveGame;

	/// <summary>
	/// The type of the show effect.
	/// </summary>
	public enum ShowEffectType
	{
		NoEffect = 0,
		PackedSpritePlayClick = 1,

		Customized = 99
	}
}
