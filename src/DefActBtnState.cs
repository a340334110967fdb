/// <summary>
/// State of an activity button: 1 = open.
/// </summary>
public enum DefActBtnState
{
	OPEN = 1,
}
