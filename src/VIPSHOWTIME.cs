/// <summary>
/// Which VIP show parameter (cs_vipShow_base.GetRegistedVipShowParam) holds a show time, in seconds.
/// </summary>
public enum VIPSHOWTIME
{
	VIPSHOW_MAINSHOWTIME = 1,
	VIPSHOW_PLATESHOWTIME = 2,
}
