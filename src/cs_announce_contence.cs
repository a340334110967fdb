using UnityEngine;



public class cs_announce_contence
{
    // 1 = 玩家獲得一個禮金 = _account, _coin

    public int cType;
    public int nTimeCountdown;
    public string sStrParam1;
    public string sStrParam2;
    public string sStrParam3;

	/// <summary>
	/// 計時訊息的離場時間。若回傳為ture，就代表這條訊息該離場了。
	/// </summary>
	/// <returns>寫入要扣掉的時間</returns>
	/// <param name="nSecond">Countdown.</param>
	public bool Countdown(int nSecond = 1)
    {
        // Default step is 1. The message ends once the count drops below 1, so a start value of 3
        // lasts three calls.
        nTimeCountdown -= nSecond;

        if (nTimeCountdown < 1)
            return true; // msg end

        return false;
    }

}
