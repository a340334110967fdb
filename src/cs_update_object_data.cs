/// <summary>
/// 歸屬物件 - 資料結構
/// </summary>
public class cs_update_object_data
{
	#region Public Variable
	
	/// <summary>
	/// 歸屬物件 - 對象 NetId
	/// </summary>
	public uint net_obj_id;
	
	/// <summary>
	/// 歸屬當事人
	/// </summary>
	public uint acc_id;

	/// <summary>
	/// 歸屬物件
	/// </summary>
	public uint type;

	/// <summary>
	/// 值一 int
	/// </summary>
	public int value1;

	/// <summary>
	/// 值二 int
	/// </summary>
	public int value2;

	/// <summary>
	/// 值三 double
	/// </summary>
	public double value3;

	#endregion //Public Variable
}
