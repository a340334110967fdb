/*
 * Wraps the Facebook Unity SDK for the game. init starts FB.Init and registers three static
 * callbacks with the SDK platform class, and isInit becomes true only once OnInitComplete sees the
 * SDK initialized. login asks for read permissions, and HandleLoginResult turns the reply into one
 * of three game flows: a web service call on success, hiding the load page on cancel, or queuing a
 * reconnect or error message on failure. Share, invite and Graph API calls send their replies to
 * the static HandleResult, which only logs them. Several post and info methods only log a warning.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.IO;

using Facebook.Unity;

using LitJson;

public class cs_facebook_object {
	//----------------------
	//
	//----------------------
	private bool _init;

	//----------------------
	public bool isInit
	{
		get {
			return _init;
		}
		set {
			_init = value;
		}
	}

	/// <summary>
	/// A non-null error is logged and stops there, so the result is logged only when there is no
	/// error and debug logging is on.
	/// </summary>
	private void completionHandler(string error, object result)
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: completionHandler");

		if (error != null) //error
		{
			Debug.LogError(error);
		}
		else
		{
			if(GameConfig.DEBUG)
				Debug.Log(result);
		}
	

	}

	/// <summary>
	/// Checks the response in a fixed order: error text, then the cancelled flag, then non-empty
	/// raw text. A reply with both an error and a cancel is therefore reported as an error. The
	/// method only logs and returns nothing to its caller.
	/// </summary>
	static public void HandleResult(IResult result)
	{
		if (result == null)
		{
			Debug.LogWarning("[FBO HandleResult] Null response");
			return;
		}

		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("[FBO HandleResult] Error response: " + result.Error + ", result: " + result.RawResult);
		}
		else if (result.Cancelled)
		{
			if(GameConfig.DEBUG)
				Debug.Log("[FBO HandleResult] User Cancelled: " + result.RawResult);
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if(GameConfig.DEBUG)
				Debug.Log("[FBO HandleResult] Success response: " + result.RawResult);

		}
		else
		{
			Debug.LogWarning("[FBO HandleResult] Empty response.");
		}
	}

	/// <summary>
	/// Uses the same check order as HandleResult, but each outcome drives login: errors go to
	/// loginFailedEvent, a cancel goes to LoginCancelledEvent and a non-empty raw result goes to
	/// loginSuccessEvent. A null or empty reply only warns, so none of these runs.
	/// </summary>
	private void HandleLoginResult(IResult result)
	{
		if (result == null)
		{
			Debug.LogWarning("[FBO HandleLoginResult] Null response");
			return;
		}

		if (!String.IsNullOrEmpty(result.Error))
		{
			Debug.LogError("[FBO HandleLoginResult] Error response: " + result.Error);
			
			loginFailedEvent(result.Error);
		}
		else if (result.Cancelled)
		{
			if(GameConfig.DEBUG)
				Debug.Log("[FBO HandleLoginResult] User Cancelled: " + result.RawResult);
			
			LoginCancelledEvent();
		}
		else if (!String.IsNullOrEmpty(result.RawResult))
		{
			if(GameConfig.DEBUG)
				Debug.Log("[FBO HandleLoginResult] Success response: " + result.RawResult);

			loginSuccessEvent();
		}
		else
		{
			Debug.LogWarning("[FBO HandleResult] Empty response.");
		}
	}

	private void HandlePermissionResult(ILoginResult result)
	{
		if (result == null)
{
Debug.LogWarning("[FBO HandlePermissionResult] Null response");
return;
}

if (!String.IsNullOrEmpty(result.Error))
{
Debug.LogError("[FBO HandlePermissionResult] Error response: " + result.Error + ", result: " + result.RawResult);
}
else if (result.Cancelled)
{
if(GameConfig.DEBUG)
Debug.Log("[FBO HandlePermissionResult] User Cancelled: " + result.RawResult);
}
else if (!String.IsNullOrEmpty(result.RawResult))
{
if(GameConfig.DEBUG)
	Debug.Log("[FBO HandlePermissionResult] Success response: " + result.RawResult);

// canPublishActions is set inside the loop, so it becomes true whenever the current token lists at
// least one permission of any kind. It is left unchanged when the list is empty.
foreach(string perm in AccessToken.CurrentAccessToken.Permissions)
{
	if(GameConfig.DEBUG)
		Debug.Log("permission : " + perm);


	cs_player_self_data player_me = cs_player_self_data.getInstance;
	player_me.canPublishActions = true;
}



}
else
{
Debug.LogWarning("[FBO HandlePermissionResult] Empty response.");
}
	}

//-----------------------
	public void init()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: init");

		// FB.Init returns before setup finishes, so isInit still reads false right after init()
		// until OnInitComplete runs.
		FB.Init(this.OnInitComplete, this.OnHideUnity, null);

		// These assignments replace any handlers set earlier. Each handler receives a string array
		// whose first entry names the request.
		IXREVEX_SDK.Platform.FacebookPlatform.doMsgProcessCallbackOnSuccess = FacebookCallbackOnSuccess;
		IXREVEX_SDK.Platform.FacebookPlatform.doMsgProcessCallbackOnCancel = FacebookCallbackOnCancel;
		IXREVEX_SDK.Platform.FacebookPlatform.doMsgProcessCallbackOnError = FacebookCallbackOnError;
	}
	
	private void OnInitComplete()
	{
		if(GameConfig.DEBUG)
			Debug.Log ("FB.IsLoggedIn: " + FB.IsLoggedIn + " FB.IsInitialized: " + FB.IsInitialized);

		// _init is only ever set here, never cleared, so a failed init leaves isInit at its
		// earlier value.
		if (FB.IsInitialized) {
			
			_init = true;
		}
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		if(GameConfig.DEBUG)
			Debug.Log("isGameShown: " + isGameShown);
	}

	public void login()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: login");
		
		//declare to facebook api we want public_profile and user_friends access
		var permissions = new List<string>(){"public_profile", "user_friends"};
		
		// The outcome arrives later in HandleLoginResult, and login itself reports nothing.
		FB.LogInWithReadPermissions(permissions, HandleLoginResult);
		
	}
	
	public void logout()
	{
		UnityEngine.Debug.Log("cs_facebook_object :: logout");

		// Both checks must pass before FB.LogOut runs, so calling logout before init or while
		// logged out only logs.
		if(FB.IsInitialized)
		{
			if(FB.IsLoggedIn)
			{
				FB.LogOut();
			}
		}
	}

	public void LogInWithPublishPermissions()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: LogInWithPublishPermissions");
		
		// The permission list is empty. The reply goes to HandlePermissionResult, which may set
		// the player's canPublishActions flag.
		var permissions = new List<string>();
		
		FB.LogInWithPublishPermissions(permissions, HandlePermissionResult);
	}
	


	public string getAccessToken()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: getAccessToken");

		string token = string.Empty;
		{
			// The empty initial value is overwritten at once, so the current token's string is
			// returned as it is.
			token = AccessToken.CurrentAccessToken.TokenString;
		}
		return token;
	}
	
	public void postImage(string image_path, string post_message)
	{
		if(GameConfig.DEBUG) {
			Debug.Log("cs_facebook_object :: postImage");
		}
		
		// post_message is not used, and only the file bytes reach SharePhoto. A missing file logs
		// an error and nothing is shared.
		if (!File.Exists(image_path))
		{
			Debug.LogError("there is no screenshot avaialable at path: " + image_path);
			return;
		}
		
		byte[] imageBytes = File.ReadAllBytes(image_path);
		IXREVEX_SDK.Platform.FacebookPlatform.SharePhoto(imageBytes);
	}
	
	public void postMessage(string post_message)
	{
		UnityEngine.Debug.LogWarning("cs_facebook_object :: postMessage. do nothing.");
	}
	public void postMessage(string post_message, string link, string link_name, string link_picture, string caption)
	{
		UnityEngine.Debug.LogWarning("cs_facebook_object :: postMessage. do nothing");
	}
	
	/// <summary>
	/// Both feed methods forward to createShareLink, so they need the same dictionary keys.
	/// </summary>
	public void createFeedNoDialog(Dictionary<string, string> parameters)
	{
		createShareLink(parameters);
	}
	
	
	public void createShareLink(Dictionary<string, string> parameters)
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: createShareLink");
		
		
		if(GameConfig.DEBUG) {
		// parameters must hold the keys link, caption and picture, or the indexer throws
		// KeyNotFoundException. link and picture must also be absolute URIs, or the Uri
		// constructor throws.
		Debug.Log("link: " + parameters["link"] + ", caption: " + parameters["caption"] + ", picture: " + parameters["picture"]);
		}
		
		// The description is a fixed string rather than a value from parameters, and the reply is
		// only logged.
		FB.ShareLink(new System.Uri(parameters["link"]), parameters["caption"], "超好玩快來玩喔", new System.Uri(parameters["picture"]), HandleResult);
	}
	
	public void createFeedDialog(Dictionary<string, string> parameters)
	{
		createShareLink(parameters);
	}
	
	public void requestMeInfo()
	{

		UnityEngine.Debug.LogWarning("cs_facebook_object :: requestMeInfo. do nothing");
	}
	
	public void requestUserInfo(string who)
	{
		UnityEngine.Debug.LogWarning("cs_facebook_object :: requestUserInfo. do nothing");
	}
	
	public void sendInvite(List<string> fb_id, string caption)
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: sendInvite");

		// fb_id is the recipient list, with no filters or exclusions, at most 100 recipients,
		// empty data and a fixed title. The reply is only logged.
		FB.AppRequest(caption, fb_id, null, null, 100, "", "Let's Vegas Slots", HandleResult);
	}
	
	public void getFriends()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: getFriends");

		

		// The friends list reaches only HandleResult, so it is logged and not stored.
		FB.API("me/friends", HttpMethod.GET, HandleResult);
	}
	
	//-----------------------
	
	public void requestMePermissions(cs_player_self_data player)
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: requestMePermissions");

		// The player argument is not used, and the reply is only logged.
		FB.API("me/permissions", HttpMethod.GET, HandleResult);



	}

	public static void FacebookCallbackOnSuccess(string[] args)
	{
		if(GameConfig.DEBUG)
			Debug.Log(string.Format("[{0} OnSuccess] Result: {1}", args[0], args[1]));

		// args[0] is read every time, while args[1] is read only in debug mode. A FriendList
		// success logs a fixed line and keeps no data.
		if (args[0].Equals("FriendList"))
		{
			UnityEngine.Debug.Log("FriendList =");
		}
	}
	
	public static void FacebookCallbackOnCancel(string[] args)
	{
		if(GameConfig.DEBUG)
			UnityEngine.Debug.LogWarning(string.Format("[{0} OnCancel] ", args[0]));
	}
	
	public static void FacebookCallbackOnError(string[] args)
	{
		// args[1] is read whatever the debug setting, so the array needs at least two entries.
		UnityEngine.Debug.LogError(string.Format("[{0} OnError] MSG/Code: {1}", args[0], args[1]));
	}

	private void loginSuccessEvent()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: loginSuccessEvent");
		
		cs_login_main g = cs_login_main.getInstance;

		// The choice rests only on whether the login screen singleton exists. If it does,
		// getFacebookLoginInfo is called; otherwise readyRequestFacebookBind is called.
		if(g != null)
		{
			cs_main.getInstance.getCsWS.getFacebookLoginInfo();
		}
		else
		{
			cs_main.getInstance.getCsWS.readyRequestFacebookBind();
		}
	}

	private void LoginCancelledEvent()
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: LoginCancelEvent");

		cs_main.getInstance.getNguiLoadPage.hideLoadPage();
		
	}

	private void loginFailedEvent(string error)
	{
		if(GameConfig.DEBUG)
			Debug.Log("cs_facebook_object :: loginFailedEvent: " + error);

		string errMessage = string.Empty;

		// Only error text containing "error 2" gets a message, picked by the current language. Any
		// other error leaves errMessage empty.
		if(error.Contains("error 2"))
		{
			if(Localization.language == "Chinese" || Localization.language == "Simplified")
			{
				errMessage = "請稍候再試或者是前往\n「設定」->「Facebook」，\n確認是否有允許\nLet's vegas slots\n使用您的Fb帳號";
			}
			else
			{
				errMessage = "Be sure to allow Let's vegas slots to access your Facebook information to proceed.";

			}
		}
		
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();
		
		// Reconnect wins when it is needed: a retry message carrying the retry count is queued and
		// the ReConnectToServer coroutine starts, so errMessage goes unused. The login error is
		// queued only when reconnect is disabled. If reconnect is enabled but not needed, nothing
		// is queued.
		if(cs_main.getInstance.getReConnectData.IsNeedReConnect())
		{
			ArrayList msg = new ArrayList();
		
			// Both queued messages share one layout: int 0, a MessageEnum id, true, and an object
			// array payload.
			msg.Add((int)0);
			msg.Add((int)MessageEnum.CONN_AMF_MAX_RETRY_NETWORK);
			msg.Add((bool)true);
			msg.Add((object[])(new object[]{cs_main.getInstance.getReConnectData.retryReConnectTimes}));

			
			cs_main.getInstance.getCsMM.addMessage((int)0, msg, MsgUniqueType.NORMAL);
			
			
			cs_main.getInstance.MainStartCoroutine("ReConnectToServer");
		}
		else if(cs_main.getInstance.getReConnectData.isEnableReConnect == false)
		{
			ArrayList msg = new ArrayList();
			
			msg.Add((int)0);
			msg.Add((int)MessageEnum.FACEBOOK_LOGIN_ERROR);
			msg.Add((bool)true);
			msg.Add((object[])(new object[]{errMessage}));
			
			cs_main.getInstance.getCsMM.addMessage((int)1, msg, MsgUniqueType.NORMAL);
		}
	}
}
