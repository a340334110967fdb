namespace blackjackData
{
	/// <summary>
	/// Scene names a blackjack table goes to after switching servers.
	/// </summary>
	public class DefGameSceneString
	{
		public const string LOBBY = "_Lobby";
		public const string SCENE_BLACKJACK = "_InGameBlackjack";
	}
}
