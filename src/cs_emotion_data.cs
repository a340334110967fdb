/// <summary>
/// Emotion items offered by the emotion buttons: button index n (0-7) sends item id ItemID[n] (1-8),
/// the ids that the seats' emotion animations motion1..motion8 show.
/// </summary>
public class cs_emotion_data
{
	private int[] _item_id = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };

	public int[] ItemID
	{
		get { return _item_id; }
	}
}
