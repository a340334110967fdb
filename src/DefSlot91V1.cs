/// <summary>
/// Play modes of the slot-91 gamble sent with the gamble action: collect, big/small (as cs_ngui_gamble's gamble 1)
/// and the second pick (gamble 2).
/// </summary>
public class DefSlot91V1
{
	public static class PlayMode
	{
		public const int ChooseGet = 0;
		public const int ChooseBigOrSmall = 1;
		public const int ChooseCainOrStone = 2;
	}
}
