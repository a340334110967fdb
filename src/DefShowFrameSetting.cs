/// <summary>
/// News ticker timing in fixed frames, as cs_ngui_news counts it: a news item shows for
/// 2 * NEWS_SHOW_FRAME frames (MAX_SHOW_FRAME), the next one waits NEWS_TIME_OUT (FADE_OUT_TIME).
/// </summary>
public class DefShowFrameSetting
{
	public const int NEWS_SHOW_FRAME = cs_ngui_news.MAX_SHOW_FRAME / 2;
	public const int NEWS_TIME_OUT = cs_ngui_news.FADE_OUT_TIME;
}
