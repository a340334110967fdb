/// <summary>
/// 好友同步的旗標.
/// </summary>
public enum EnumSyncType
{
	ST_MASK_BE_FRIEND = 0x01,
}
