/// <summary>
/// Loader coroutine that takes a game scene back to the lobby.
/// </summary>
public class DefSlotScene
{
	public const string LOAD_SCENE = "loadScene";
}
