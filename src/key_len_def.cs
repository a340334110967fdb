/// <summary>
/// 固定長度字串欄位的長度 (without the ending zero), as the other fixed fields read them:
/// nickname UTF8(33), web UID UTF8(129).
/// </summary>
public static class key_len_def
{
	public const int KEY_LEN_NAME = 32;
	public const int KEY_LEN_LOGIN_WEB_UID = 128;
}
