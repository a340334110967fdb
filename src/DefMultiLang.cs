/*
 * Language names used as keys, and two static tables from those names to short codes. FILE_NAME
 * gives the code used in file names, and LANGUAGE_LOCALE gives a locale code. Lookups use the
 * exact, case-sensitive name strings.
 */
using System.Collections.Generic;

internal class DefMultiLang
{	
	public const string CHINESE = "Chinese";
	public const string ENGLISH = "English";
	public const string JAPAN = "Japan";
	public const string INDONESIA = "Indonesia";
	public const string FRENCH = "French";
	public const string SIMPLIFIED = "Simplified";
	public const string GERMAN = "German";
	public const string ITALIAN = "Italian";
	public const string PORTUGUESE = "Portuguese";
	public const string SPANISH = "Spanish";
	public const string TURKISH = "Turkish";
	public const string RUSSIAN = "Russian";
	public const string POLISH = "Polish";
	public const string DUTCH = "Dutch";
	public const string THAILAND = "Thailand";
	public const string VIETNAM = "Vietnam";

	/// <summary>
	/// Has sixteen entries, one for every language name. Chinese maps to "tw" and Simplified to
	/// "cn", and Japan and Vietnam use "jp" and "vn" here.
	/// </summary>
	public static readonly Dictionary<string, string> FILE_NAME = new Dictionary<string, string>{
		{ DefMultiLang.CHINESE, "tw" },
		{ DefMultiLang.ENGLISH, "us" },
		{ DefMultiLang.JAPAN, "jp" },
		{ DefMultiLang.INDONESIA, "id" },
		{ DefMultiLang.FRENCH, "fr" },
		{ DefMultiLang.SIMPLIFIED, "cn" },
		{ DefMultiLang.GERMAN, "de" },
		{ DefMultiLang.ITALIAN, "it" },
		{ DefMultiLang.PORTUGUESE, "pt" },
		{ DefMultiLang.SPANISH, "es" },
		{ DefMultiLang.TURKISH, "tr" },
		{ DefMultiLang.RUSSIAN, "ru" },
		{ DefMultiLang.POLISH, "pl" },
		{ DefMultiLang.DUTCH, "nl" },
		{ DefMultiLang.THAILAND, "th" },
		{ DefMultiLang.VIETNAM, "vn" },
	};

	/// <summary>
	/// Has fourteen entries. Chinese and Simplified are absent, so the indexer throws
	/// KeyNotFoundException for them while TryGetValue returns false. Japan and Vietnam map to "ja"
	/// and "vi", unlike in FILE_NAME.
	/// </summary>
	public static readonly Dictionary<string, string> LANGUAGE_LOCALE = new Dictionary<string, string>
	{
		{ DefMultiLang.ENGLISH   , "en" },
		{ DefMultiLang.JAPAN     , "ja" },
		{ DefMultiLang.INDONESIA , "id" },
		{ DefMultiLang.FRENCH    , "fr" },
		{ DefMultiLang.GERMAN    , "de" },
		{ DefMultiLang.ITALIAN   , "it" },
		{ DefMultiLang.PORTUGUESE, "pt" },
		{ DefMultiLang.SPANISH   , "es" },
		{ DefMultiLang.TURKISH   , "tr" },
		{ DefMultiLang.RUSSIAN   , "ru" },
		{ DefMultiLang.POLISH    , "pl" },
		{ DefMultiLang.DUTCH     , "nl" },
		{ DefMultiLang.THAILAND  , "th" },
		{ DefMultiLang.VIETNAM   , "vi" }
	};


}
