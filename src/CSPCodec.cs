/// <summary>
/// 分享送給伺服器的 client action 種類.
/// </summary>
public static class CSPCodec
{
	public const uint ACTION_FACEBOOK_TEXT_ = 95;		// Facebook 分享 (2 = 貼文)
}
