// Stand-in for the AppsFlyer analytics plugin (AppsFlyer, AFInAppEvents): events are accepted and dropped.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
	}
}

public static class AFInAppEvents
{
	public const string COMPLETE_REGISTRATION = "af_complete_registration";
}
