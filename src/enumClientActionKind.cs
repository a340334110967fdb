/// <summary>
/// Client action types of the bingo scene.
/// </summary>
public enum enumClientActionKind
{
	/// <summary>
	/// The tournament client action (the type the other scenes send as 41).
	/// </summary>
	TOURNAMENT_DATA_REQUEST = 41,
}
