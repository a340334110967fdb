/// <summary>
/// Activity button ids of the activity list (id 6 opens the money-rebound panel in every game scene).
/// </summary>
public class cs_client_app
{
	public enum Act_ID
	{
		MONEY_RAIN_REWARDS = 6,
	}
}
