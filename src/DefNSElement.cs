/// <summary>
/// Nine-square symbols: 4 is bonus, 5 is scatter.
/// </summary>
public enum DefNSElement
{
	BONUS = 4,
	SCATTER = 5,
}
