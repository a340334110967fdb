using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using LitJson;

/// <summary>
/// Client of the login web service (URL "login_web_service" of the settings file). For each login
/// route it asks the service for the game server's address and port, the auth code and the patch
/// URL, sets the patch URL, and connects through cs_net_sender.
/// The answer is a JSON object: result (0 = ok), ip, port, uid, auth, patch_url.
/// </summary>
public class cs_web_service : MonoBehaviour
{
	public const string ROUTE_FACEBOOK = "facebook";
	public const string ROUTE_CONSOLE = "console";
	public const string ROUTE_EXTERNAL = "external";
	public const string ROUTE_FACEBOOK_BIND = "bind";
	public const string ROUTE_REPORT = "report";
	public const string ROUTE_GATHER_INFORMATION = "gather";

	/// <summary>
	/// 以主機帳號登入 (guest / console route, DefLoginType.LOGIN_WEB_TYPE_CONSOLE)
	/// </summary>
	public void getConsoleLoginInfo()
	{
		string account = cs_setting_file.getString("console_account");
		StartCoroutine(requestLoginInfo(ROUTE_CONSOLE, "account=" + WWW_escape(account), DefLoginType.LOGIN_WEB_TYPE_CONSOLE));
	}

	/// <summary>
	/// 以外部帳號登入 (DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC)
	/// </summary>
	public void getExternalLoginInfo()
	{
		string account = cs_setting_file.getString("external_account");
		StartCoroutine(requestLoginInfo(ROUTE_EXTERNAL, "account=" + WWW_escape(account), DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC));
	}

	/// <summary>
	/// Facebook 登入成功後, 以 Facebook 的 user id 與 token 取得登入資訊
	/// </summary>
	public void getFacebookLoginInfo()
	{
		StartCoroutine(requestLoginInfo(ROUTE_FACEBOOK, facebookQuery(), DefLoginType.LOGIN_WEB_TYPE_FACEBOOK));
	}

	/// <summary>
	/// 遊戲中 Facebook 登入成功: 將目前的帳號綁定到這個 Facebook 帳號
	/// </summary>
	public void readyRequestFacebookBind()
	{
		StartCoroutine(requestFacebookBind());
	}

	/// <summary>
	/// Shows the member page of the report kind in args (args: 0, UTC time, kind; 5 = report a
	/// problem, 6 = item exchange) for the current player.
	/// </summary>
	public void UjReportMP(ArrayList args)
	{
		string query = string.Format("uid={0}&time={1}&kind={2}", WWW_escape(cs_player_self_data.getInstance.UID),
			System.Convert.ToInt64(args[1]), args[2]);
		showWebView(webServiceUrl(ROUTE_REPORT, query));
	}

	/// <summary>
	/// Shows the questionnaire (gather information) page for the current player.
	/// </summary>
	public void UjGetGatherInformation()
	{
		showWebView(webServiceUrl(ROUTE_GATHER_INFORMATION, "uid=" + WWW_escape(cs_player_self_data.getInstance.UID)));
	}

	private string facebookQuery()
	{
		Facebook.Unity.AccessToken token = Facebook.Unity.AccessToken.CurrentAccessToken;
		return "uid=" + WWW_escape(token.UserId) + "&token=" + WWW_escape(token.TokenString);
	}

	private static string webServiceUrl(string route, string query)
	{
		return cs_setting_file.getString("login_web_service") + "?route=" + route + "&" + query;
	}

	private static string WWW_escape(string s)
	{
		return System.Uri.EscapeDataString(s == null ? string.Empty : s);
	}

	/// <summary>
	/// Asks the web service for the login of one route; on an answer with result 0 the patch URL and
	/// the app URL are set and the game server connected, otherwise the load page is taken down.
	/// </summary>
	private IEnumerator requestLoginInfo(string route, string query, int web_type)
	{
		JsonData answer = null;
		using (UnityWebRequest www = UnityWebRequest.Get(webServiceUrl(route, query)))
		{
			www.Send();
			while (!www.isDone) { yield return null; }

			if (www.isError || www.responseCode >= 400)
				Debug.LogError(string.Format("login web service failed, error: {0}, response code: {1}", www.error, www.responseCode));
			else
				answer = JsonMapper.ToObject(www.downloadHandler.text);
		}

		if (answer == null || (int)answer["result"] != 0)
		{
			if (answer != null)
				Debug.LogError("login web service refused the login, result: " + (int)answer["result"]);
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			yield break;
		}

		string ip = (string)answer["ip"];
		int port = (int)answer["port"];
		string uid = (string)answer["uid"];
		string auth = (string)answer["auth"];
		setPatchUrl((string)answer["patch_url"]);
		cs_player_self_data.getInstance.AppUrl = (string)answer["app_url"];

		cs_player_self_data.getInstance.WebType = web_type;
		cs_player_self_data.getInstance.UID = uid;

		if (web_type == DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC)
			cs_net_sender.getInstance.connectToServerByExternalAcc(ip, port, uid, auth);
		else
			cs_net_sender.getInstance.connectToServer(ip, port, web_type, uid, auth);
	}

	/// <summary>
	/// Sets the patch URL that the XML loader (cs_load_main) and the asset bundle manager read.
	/// </summary>
	private void setPatchUrl(string patch_url)
	{
		cs_player_self_data.getInstance.PatchURL = patch_url;
		cs_main.getInstance.getCsAM.setPatchUrl(patch_url);
	}

	private IEnumerator requestFacebookBind()
	{
		string query = facebookQuery() + "&account=" + WWW_escape(cs_player_self_data.getInstance.UID)
			+ "&bind_token=" + cs_player_self_data.getInstance.BindToken;
		JsonData answer = null;
		using (UnityWebRequest www = UnityWebRequest.Get(webServiceUrl(ROUTE_FACEBOOK_BIND, query)))
		{
			www.Send();
			while (!www.isDone) { yield return null; }

			if (www.isError || www.responseCode >= 400)
				Debug.LogError(string.Format("facebook bind failed, error: {0}, response code: {1}", www.error, www.responseCode));
			else
				answer = JsonMapper.ToObject(www.downloadHandler.text);
		}
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		if (answer == null || (int)answer["result"] != 0)
			yield break;

		// The account now logs in through Facebook.
		cs_player_self_data.getInstance.WebType = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
		cs_player_self_data.getInstance.UID = (string)answer["uid"];
		cs_main.getInstance.getReConnectData.lastLoginMode = DefLoginType.LOGIN_WEB_TYPE_FACEBOOK;
	}

	#region 活動與頭像圖片
	// The pictures named below (activity pages, backgrounds, Facebook profile pictures) are art
	// this build doesn't ship, and profile pictures would come from Facebook, which no run dials:
	// the objects keep their placeholder pictures, and the windows waiting on a download go on.

	private cs_ngui_webview _cs_ngui_webview = null;

	/// <summary>
	/// The face object is named by the player's Facebook UID; its picture stays the default one.
	/// </summary>
	public void showProfileImage(GameObject face, int type = 0)
	{
		if (GameConfig.DEBUG)
			Debug.Log(string.Format("profile image of {0} (type {1}) not loaded", face.name, type));
	}

	public void showActivitiesBG(GameObject bg)
	{
		if (GameConfig.DEBUG)
			Debug.Log("activity picture " + bg.name + " not loaded");
	}

	public void showCoinBankActivityBG(GameObject bg)
	{
		if (GameConfig.DEBUG)
			Debug.Log("coin bank picture " + bg.name + " not loaded");
	}

	public void showLuckyboxActivityBG(GameObject panel, string bg_name, cs_luckybox_manager luckybox_manager, int box_level)
	{
		if (GameConfig.DEBUG)
			Debug.Log("lucky box picture " + bg_name + " not loaded");
	}

	public void downloadActivityOnePage(GameObject panel, string page1_name)
	{
		finishActivityDownload(panel);
	}

	public void downloadActivityTwoPage(GameObject panel, string page1_name, string page2_name)
	{
		finishActivityDownload(panel);
	}

	public void downloadActivityThreePage(GameObject panel, string page1_name, string page2_name, string page3_name)
	{
		finishActivityDownload(panel);
	}

	/// <summary>
	/// The window hid its content and showed its load page for the download: the content comes
	/// back and the load page goes.
	/// </summary>
	private void finishActivityDownload(GameObject panel)
	{
		Transform content = panel.transform.Find("content_panel");
		if (content != null)
			content.gameObject.SetActive(true);
		Transform load_page = panel.transform.Find("load_page");
		if (load_page != null)
			load_page.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the web view window (closed by its button through destroyWebView) on url.
	/// </summary>
	private void showWebView(string url)
	{
		destroyWebView();
		_cs_ngui_webview = new cs_ngui_webview();
		_cs_ngui_webview.create("panel_webview", true);
		Application.OpenURL(url);
	}

	public void destroyWebView()
	{
		if (_cs_ngui_webview != null)
		{
			_cs_ngui_webview.clearWebView();
			_cs_ngui_webview = null;
		}
	}
	#endregion
}
