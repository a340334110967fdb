/// <summary>
/// Plain holder for tournament state: rank lists overall and within a club, the tournament type and
/// time, and lobby flags for the lucky-star strip and the message window. Every field is exposed
/// through a get/set property with no checks. init puts all fields back to their starting values.
/// </summary>
public class cs_tournament_data
{
    /// <summary>
    /// Null until assigned and again after init, so readers must handle a missing rank list.
    /// </summary>
    private cs_tournament_rank_data[] _tournamentRankInfo;
    private cs_tournament_rank_data[] _tournamentRankInfoInClub;
    private int _tournamentType = -1; //0:Coin , 1:Diamond, 2:immediately
    private int _tournamentTime = -1; //seconds
    private int _luckyStarState;              //大廳彩條狀態
    private bool _isMessageOpen;              //大廳訊息窗是否開啟
    private bool _isCallMessage;              //大廳訊息窗是否會彈出
    private bool _isGetInfoOnly;              //只需資訊不需彈出錦標賽

    public cs_tournament_rank_data[] tournamentRankInfo
    {
        get { return _tournamentRankInfo; }
        set { _tournamentRankInfo = value; }
    }
    public cs_tournament_rank_data[] tournamentRankInfoInClub
    {
        get { return _tournamentRankInfoInClub; }
        set { _tournamentRankInfoInClub = value; }
    }
    public int tournamentType
    {
        get { return _tournamentType; }
        set { _tournamentType = value; }
    }
    public int tournamentTime
    {
        get { return _tournamentTime; }
        set { _tournamentTime = value; }
    }
    public int LuckyStarState
    {
        get { return _luckyStarState; }
        set { _luckyStarState = value; }
    }
    public bool IsMessageOpen
    {
        get { return _isMessageOpen; }
        set { _isMessageOpen = value; }
    }
    public bool IsCallMessage
    {
        get { return _isCallMessage; }
        set { _isCallMessage = value; }
    }
    public bool IsGetInfoOnly
    {
        get { return _isGetInfoOnly; }
        set { _isGetInfoOnly = value; }
    }

    /// <summary>
    /// Restores every field to its starting value, including -1 for type and time, so a reused
    /// object shows no tournament set and no pending message.
    /// </summary>
    public void init()
    {
        _tournamentRankInfo = null;
        _tournamentRankInfoInClub = null;
        _tournamentType = -1;
        _tournamentTime = -1;
        _luckyStarState = 0;
        _isMessageOpen = false;
        _isCallMessage = false;
        _isGetInfoOnly = false;
    }
}
