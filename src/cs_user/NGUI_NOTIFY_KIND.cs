namespace cs_user
{
	/// <summary>
	/// The kinds the daily login window handles: the CommonSubject and DailyLoginSubject kinds by name.
	/// </summary>
	public enum NGUI_NOTIFY_KIND
	{
		DAILYLOGIN_OPEN = CommonSubject.NotifyKind_ShowDailyLogin,			// 開啟 (bool 點擊開啟)
		DAILYLOGIN_10 = CommonSubject.NotifyKind_CloseActivitySub,			// 關閉
		DAILYLOGIN_REMAIN = DailyLoginSubject.NotifyKind_SetTimer,			// 剩餘秒數
		DAILYLOGIN_REMAIN_DEC_EVENT = DailyLoginSubject.NotifyKind_FreshTime,	// 每秒更新
		DAILYLOGIN_INFO_FIX_TYPE_N_VALUE = DailyLoginSubject.NotifyKind_SetInfo,	// 獎勵資訊
		DAILYLOGIN_LIGHT_ON = DailyLoginSubject.NotifyKind_Reward_id,		// 轉盤結果
		DAILYLOGIN_GET_REWARD = DailyLoginSubject.NotifyKind_GetReward,		// 領取獎勵
		DAILYLOGIN_PURCHASE_COIN = DailyLoginSubject.NotifyKind_PayMoney,	// 付費轉盤價格
		DAILYLOGIN_PAYCHECK = DailyLoginSubject.NotifyKind_IsGuest,			// 付款確認
		DAILYLOGIN_ISOPEN = DailyLoginSubject.NotifyKind_IsOpen,			// 是否開啟
	}
}
