/// <summary>
/// A single bank constant, stateMaxNum, which is set to 7.
/// </summary>
internal class DefBank
{
	public const int stateMaxNum = 7;
}
