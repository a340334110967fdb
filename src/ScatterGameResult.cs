using System;

/// <summary>
/// Outcome of a pick game: how many spins it grants and the multiplier applied.
/// </summary>
[Serializable]
public class ScatterGameResult
{
	/// <summary>
	/// The spin times.
	/// </summary>
	public int spinTimes = 0;

	/// <summary>
	/// The multiplier.
	/// </summary>
	public int multiplier = 0;
}
