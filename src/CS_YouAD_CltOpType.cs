/// <summary>
/// 觀看廣告影片的動作.
/// </summary>
public enum CS_YouAD_CltOpType
{
	Request = 0,
	Do = 1,
}
