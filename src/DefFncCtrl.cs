/// <summary>
/// 大廳送給伺服器的 client action 種類.
/// </summary>
public static class DefFncCtrl
{
	/// <summary>
	/// The codes run from 80 to 88 with no 82; the tournament request uses 41 instead.
	/// </summary>
	public const uint CHECK_ACCUMULATED_COIN = 80;
	public const uint USER_REQURST_DAILUQUEDATA = 81;
	public const uint SERVER_FNC_TORUNAMENTINFO_GETDATA = 41;	// as cs_ngui_tournament_lobby sends it (41, 0, 0)
	public const uint SERVER_PLAYBONUS_GET = 83;
	public const uint SERVER_FNCCTRL_GET_OPENBANK_DATA = 84;
	public const uint PSG_UPDATE_CATEGORY_STATE = 85;
	public const uint SERVER_FNCCTRL_CHARGEACTIVE_COINS_GETDATA = 86;
	public const uint SERVER_FNCCTRL_CHARGEACTIVE_VIP_GETDATA = 87;
	public const uint COINBANKLIM_UPDATE_INFO = 88;
	/// <summary>
	/// Unlike the codes above, this is an int; its constant 1 still converts implicitly to uint.
	/// </summary>
	public const int PSG_UPDATE_TO_FRIEND = 1;
}
