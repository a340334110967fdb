/// <summary>
/// Table settings of a blackjack table sent with the banker info (tempo, bet and buy-in limits), the
/// chip value picked for the next bet, and the income thresholds that play an automatic emotion.
/// </summary>
public class cs_blackjack_gameInfo
{
	public int tempo;
	public int tempoSec;
	public double minBet;
	public double maxBet;
	public double minBuyin;
	public double maxBuyin;
	public double addBetValue;

	// Slot n plays emoType[n] when a seat's income passes autoEmotion[n] (above a positive threshold,
	// below a negative one); a zero threshold is skipped.
	private double[] _auto_emotion = new double[3];
	private int[] _emo_type = new int[] { 1, 2, 3 };

	public double[] getAutoEmotion
	{
		get { return _auto_emotion; }
	}

	public int[] emoType
	{
		get { return _emo_type; }
	}

	public void setAutoEmotion(int index, double threshold)
	{
		_auto_emotion[index] = threshold;
	}
}
