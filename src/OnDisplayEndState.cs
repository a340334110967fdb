/// <summary>
/// Display-end codes of the five-card poker gamble: 2 = the gamble finished playing.
/// </summary>
public class OnDisplayEndState
{
	public const int InPlayingFinshState = DefFivePoker.GAMBLEEND;
}
