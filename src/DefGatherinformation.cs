/// <summary>
/// Two mutable static flags rather than constants. Both start false, and ISOPEN does so by default.
/// </summary>
internal class DefGatherinformation
{
	public static  bool ISACTIVE = false;
	public static bool ISOPEN;
}
