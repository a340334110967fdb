using System;

/// <summary>
/// Chooses which button effect plays at each stage of the pick game.
/// </summary>
[Serializable]
public class ShowButtonState
{
	/// <summary>
	/// The enter game button.
	/// </summary>
	public ShowButtonType EnterGame;

	/// <summary>
	/// The on click button.
	/// </summary>
	public ShowButtonType OnClick;

	/// <summary>
	/// The on other click button.
	/// </summary>
	public ShowButtonType OnOtherClick;

	/// <summary>
	/// The leave game button.
	/// </summary>
	public ShowButtonType LeaveGame;

	/// <summary>
	/// The type of the show button.
	/// </summary>
	public enum ShowButtonType
	{
		NoEffect = 0,
		AnimationPlayScale = 1,
		PackedSpritePlayClick = 2,

		PackedSpritePlay0 = 100,
		PackedSpritePlay1 = 101,
		PackedSpritePlay2 = 102,

		TweenPlayGroup0 = 110,
		TweenPlayGroup1 = 111,
		TweenPlayGroup2 = 112,

		/// <summary>
		/// The AnimationPlay values, one per animation variant.
		/// </summary>
		AnimationPlay0 = 120,
		AnimationPlay1 = 121,
		AnimationPlay2 = 122,

		Customized = 99
	}
}
