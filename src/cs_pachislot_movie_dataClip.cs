/// <summary>
/// One clip of a pachislot movie step made of several clips: the movie (NAME), how it plays (MODE),
/// how long it waits (ISWAIT) and whether the next clip follows on its own (ISNEXT).
/// </summary>
public class cs_pachislot_movie_dataClip
{
	public string NAME = string.Empty;
	public int MODE;
	public int ISWAIT;
	public bool ISNEXT;
}
