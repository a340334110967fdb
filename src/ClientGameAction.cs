namespace blackjackData
{
	/// <summary>
	/// Client action id that shows an emotion item at the seat (the next id after the client actions the code sends, which end at 72).
	/// </summary>
	public enum ClientGameAction
	{
		PlayEmotion = 73,
	}
}
