// Stand-in for the company SDK's IXREVEX_SDK.Platform.FacebookPlatform (native Facebook sharing): no share sheet exists here, so a share reports cancelled through the callbacks the game set.
namespace IXREVEX_SDK.Platform
{
	public static class FacebookPlatform
	{
		public delegate void MsgProcessCallback(string[] args);

		// Each callback gets the call's name first, then its message.
		public static MsgProcessCallback doMsgProcessCallbackOnSuccess;
		public static MsgProcessCallback doMsgProcessCallbackOnCancel;
		public static MsgProcessCallback doMsgProcessCallbackOnError;

		public static void SharePhoto(byte[] imageBytes)
		{
			if (doMsgProcessCallbackOnCancel != null) doMsgProcessCallbackOnCancel(new string[] { "SharePhoto", "" });
		}
	}
}
