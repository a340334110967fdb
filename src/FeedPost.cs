/// <summary>
/// Holds string constants for feed post pictures: a base URL, two folder names and picture file
/// names. The base and folder strings each end in a slash, so plain concatenation of base, folder
/// and file name forms a path without added separators.
/// </summary>
internal class FeedPost
{
	public const string PICTURE_DEFAULT_URL_PUBLISH = "https://assets.example/patch/";

	public const string PICTURE_URL_FEED_PICTURES = "FeedPictures/";

	public const string PICTURE_URL_ACHIEVEMENT = "achievement/";

	/// <summary>
	/// The ten numbered names, 0 to 9, share the pattern lvFeed_ plus a digit plus .jpg.
	/// </summary>
	public const string PICTURE_FILENAME_0 = "lvFeed_0.jpg";

	public const string PICTURE_FILENAME_1 = "lvFeed_1.jpg";

	public const string PICTURE_FILENAME_2 = "lvFeed_2.jpg";

	public const string PICTURE_FILENAME_3 = "lvFeed_3.jpg";

	public const string PICTURE_FILENAME_4 = "lvFeed_4.jpg";

	public const string PICTURE_FILENAME_5 = "lvFeed_5.jpg";

	public const string PICTURE_FILENAME_6 = "lvFeed_6.jpg";

	public const string PICTURE_FILENAME_7 = "lvFeed_7.jpg";

	public const string PICTURE_FILENAME_8 = "lvFeed_8.jpg";

	public const string PICTURE_FILENAME_9 = "lvFeed_9.jpg";

	public const string PICTURE_SLOTS_JACKPOT = "lvFeed_slots_jackpot.jpg";

	public const string PICTURE_SLOTS_BIG_WIN = "lvFeed_slots_bigwin.jpg";

	public FeedPost()
	{
	}
}
