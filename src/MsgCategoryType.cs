namespace GameStruct
{
	/// <summary>
	/// Message box kind for the change-table question (OK / cancel).
	/// </summary>
	public enum MsgCategoryType
	{
		SHOW_POP_MSG = MessageEnum.TOTO1_OK_CANCEL,
	}
}
