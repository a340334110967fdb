/// <summary>
/// Client action that asks for the lucky-box state.
/// </summary>
public enum DefActBtnType
{
	LUCKYBAR_BROADCAST = 66,
}
