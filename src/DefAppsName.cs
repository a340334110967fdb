/*
 * Android package names for six chat and social apps, each under a short constant name.
 */
using UnityEngine;

internal class DefAppsName {

	public const string LINE = "jp.naver.line.android";
	public const string FBMessenger = "com.facebook.orca";
	public const string FB = "com.facebook.katana";
	public const string WhatsApp = "com.whatsapp";
	public const string Skype = "com.skype.raider";
	public const string WeChat = "com.tencent.mm";
}
