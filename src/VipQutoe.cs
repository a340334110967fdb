/// <summary>
/// VIP 圖示的等級位移: icons up to VIP 10 are offset by 15, higher levels by 15 + 5.
/// </summary>
public enum VipQutoe
{
	lv5Pl = 5,
	lv10Ql = 10,
	lv15Ql = 15,
}
