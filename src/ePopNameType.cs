/// <summary>
/// 共用彈出視窗的 id.
/// </summary>
public static class ePopNameType
{
	public const int COMMON_POP_DIALOG_MSG = MessageEnum.TOTO1_OK;
}
