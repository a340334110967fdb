/// <summary>
/// Local string ids.
/// </summary>
public static class GStringTable
{
	/// <summary>
	/// Error message ids.
	/// </summary>
	public enum ECID
	{
		DOWNLOAD_FILE_ERROR_IN_SCENE = 2012,
		DOWNLOAD_FILE_ERROR_IN_GAME = 2013,
	}
}
