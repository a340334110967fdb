/// <summary>
/// Result of one seat in a round: per pile tag (0 main, 1 and 2 split hands) the result hint
/// (BlackJackState, 0 = none) and the amount won (positive), pushed (0) or lost (negative).
/// </summary>
public class cs_blackjack_result
{
	private const int PILE_NUM = 3;

	private int[] _result = new int[PILE_NUM];
	private double[] _reward = new double[PILE_NUM];

	public cs_blackjack_result(int seatID)
	{
	}

	public void reset()
	{
		for (int i = 0; i < PILE_NUM; i++)
		{
			_result[i] = 0;
			_reward[i] = 0;
		}
	}

	public void setReward(int pileTagID, int state, double reward)
	{
		if (pileTagID < 0 || pileTagID >= PILE_NUM)
		{
			return;
		}
		_result[pileTagID] = state;
		_reward[pileTagID] = reward;
	}

	public int getResult(int pileTagID)
	{
		return _result[pileTagID];
	}

	public double getReward(int pileTagID)
	{
		return _reward[pileTagID];
	}

	public double getTotal()
	{
		double total = 0;
		for (int i = 0; i < PILE_NUM; i++)
		{
			total += _reward[i];
		}
		return total;
	}
}
