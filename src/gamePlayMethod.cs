/// <summary>
/// 大獎畫面的遊戲圖示.
/// </summary>
public enum gamePlayMethod
{
	ICON_SLOT,
	ICON_5POKER = 9,
}
