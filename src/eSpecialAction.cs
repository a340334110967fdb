namespace FishExecManager
{
	/// <summary>
	/// Pachislot special actions.
	/// </summary>
	public enum eSpecialAction
	{
		SitDown = DefPachiSlot.PACHISLOT_ACT_TYPE_SITDOWN,
	}
}
