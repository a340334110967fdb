/// <summary>
/// Simplified bonus-game flow. Init runs the base setup, hides the info panel and starts play
/// through the panel's delegate. A touch only stops skip playback. End restores the panel with a
/// full-screen or windowed position and scale, turns off its info animation and shows it again.
/// </summary>
public class cs_BonusGameSimplifyBase : cs_BonusGameBase
{
    #region implement BonusGameInstance

    public override void TouchAction(cs_TouchBoxParam param)
    {
        StopSkipPlay();
    }

    public override void Init(int gameLevel, int gamePlay, int[] rewardParams, int maxContainerNum)
    {
        base.Init(gameLevel, gamePlay, rewardParams, maxContainerNum);
        _bonusGame_info.visible = false;
        _bonusGame_info.delegatePlay();
    }

    public override void End()
    {
		base.End();
		if(cs_slot_main.getInstance.isFullScreen) {
			_bonusGame_info.setPosition(0, -60);
			_bonusGame_info.setScale(1.2f, 1.2f);
		} else {
			_bonusGame_info.setPosition(-163.5f, 7.5f);
			_bonusGame_info.setScale(1.0f, 1.0f);
		}
        _bonusGame_info.IsShowInfoAnim(false);
        _bonusGame_info.visible = true;
    }
    #endregion
}
