namespace blackjackData
{
	/// <summary>
	/// Available-action mask of the control panel; MASK_NONE opens nothing.
	/// </summary>
	public enum BlackjackMask
	{
		MASK_NONE = 0,
	}
}
