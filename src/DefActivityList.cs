
/// <summary>
/// Index codes 0 through 8 for the activity features, with one distinct value for each activity.
/// </summary>
internal class DefActivityList
{
	public const int DAILYQUEST = 0;
	public const int DAILYLOGIN = 1;
	public const int DAILYBANK = 2;
	public const int LEVELBANK = 3;
	public const int GATHERINFORMATION = 4;
    public const int DAILYRANK = 5;
    public const int MONEYREBOUND = 6;
    public const int BONUSWHEEL = 7;
	public const int LUCKYBOX = 8;

}
