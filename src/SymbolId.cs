/// <summary>
/// Sherlock symbol forced on the rabbit-spin cell (the next id after the plate's 0-11).
/// </summary>
public enum SymbolId
{
	RABBIT = 12,
}
