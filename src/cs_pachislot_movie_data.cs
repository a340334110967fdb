/// <summary>
/// One step of a pachislot movie flow: the movie to play (NAME), the movie played when it is called
/// back (CALLBACKNAME), how the step plays (MODE: 0 normal, 1 pressed, 2 normal with a callback) and
/// how long it waits (ISWAIT: 0 and 1 loop, more is a count) and the light colour it sends (LIGHT).
/// </summary>
public class cs_pachislot_movie_data
{
	public string NAME = string.Empty;
	public string CALLBACKNAME = string.Empty;
	public int MODE;
	public int ISWAIT;
	public int LIGHT;
}
