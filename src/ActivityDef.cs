/// <summary>
/// 活動定義
/// </summary>
public class ActivityDef
{
	// 活動種類 (cs_activity_data.Type, the first item of an activity notice)
	public const int ACT_KIND_770SCRATCH = (int)cs_activity_data.Type.SCRATCH;		// 刮刮樂累積活動
	public const int ACT_KIND_SEVEN_DAYS = (int)cs_activity_data.Type.WEEK_ICONS;	// 七日累積活動

	/// <summary>
	/// 活動送給伺服器的 client action 種類 (the literal 35 the lobby and the weekly icon send).
	/// </summary>
	public enum CLIENT_ACTION_KIND : uint
	{
		SCRATCH = 35,
	}

	/// <summary>
	/// 活動 client action 的內容
	/// </summary>
	public enum CLIENT_ACTION_CONTENT_KIND
	{
		SCRATCH_GET = 1,		// 領取獎勵
		SCRATCH_SUPPLY = 2,		// 補領
	}

	/// <summary>
	/// 累積獎勵的領取狀態
	/// </summary>
	public enum ACT_ACCU_REWARD
	{
		NOTGET = 0,
		GETTEN = 1,
	}

	/// <summary>
	/// 累積組別 (cs_ngui_activity.GroupNo)
	/// </summary>
	public enum ACT_ACCU_GROUP
	{
		ACCUGROUP_0 = 0,
	}

	/// <summary>
	/// 累積項目: the default id and the item count of the weekly icons.
	/// </summary>
	public enum ACT_ACCU_ID
	{
		DEFAULT = 0,
		WEEKIICON_TOTAL = 8,
	}

	/// <summary>
	/// 未收到的累積項目的預設數量
	/// </summary>
	public enum ACT_ACCU_DEFAULT_COUNT
	{
		CUR = 0,
		MAX = 1,
	}
}
