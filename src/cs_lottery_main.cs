/*
 * Sets up the lottery scene and exposes it through a static instance. Awake finds the scene root
 * "lottery_main_game", builds each NGUI panel wrapper with create, loads the music patch and
 * paytable, and registers itself as the current proc. Start resets the daily reward flag,
 * publishes the player's level and money through PlayInfoSubject and requests the frequency chart.
 * Update and FixedUpdate forward per-frame ticks to the panels, and OnDestroy tears them down and
 * kills every tween. The Send and Require methods each build a FlashRequestWithStr with a fixed
 * request code and send it through cs_net_agent.
 */
using UnityEngine;
using System;
using System.Collections;
using TcpNet;

using Holoville.HOTween;

/// <summary>
/// 遊戲本體管理.
/// </summary>
public class cs_lottery_main : cs_proc_base
{
	/// <summary>
	/// Assigned at the end of Awake and cleared in OnDestroy, so getInstance returns null before
	/// all panels exist and after teardown.
	/// </summary>
	private static cs_lottery_main _instance = null;
	
	// lottery
	public cs_lottery_data _cs_lottery_data = null; 		// 遊戲資料;
	private cs_ngui_lottery_menu _cs_ngui_lottery_menu = null; // 控制區 menu
	
	// top_bar
	private cs_ngui_top_bar _cs_ngui_top_bar = null;
	
	// player_info.
	private cs_ngui_player_info _cs_ngui_player_info = null; 

	private cs_ngui_rename _cs_ngui_rename = null; 

	// in_app_purchase.
	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase = null;

	private cs_ngui_paytable_lottery _cs_ngui_paytable = null; 
	private cs_ngui_hint _cs_ngui_hint = null;		// 文字提示模塊
	
	// 玩家config
	private cs_ngui_club _cs_ngui_club = null;
	
	/// <summary>
	/// Awake needs this root and its "main_object" child to exist, because their transforms are
	/// read without a null check.
	/// </summary>
	private GameObject _main = null;				// 遊戲物件收集
	/// <summary>
	/// Captured in Awake so that isGoOutsideScene(true) can put the root back after it was pushed
	/// off screen.
	/// </summary>
	private Vector3 _mainPos = Vector3.zero;
	

	public cs_ngui_lottery_menu getNguilotteryMenu {
		get { return _cs_ngui_lottery_menu; }
	}
	
	public cs_ngui_top_bar getNguiTopBar {
		get { return _cs_ngui_top_bar; }
	}
	
	public cs_ngui_player_info getNguiPlayerInfo {
		get { return _cs_ngui_player_info; }
	}

	public cs_ngui_rename getNguiRename {
		get { return  _cs_ngui_rename; }
	}
	
	public cs_ngui_InAppPurchase getNguiInAppPurchase {
		get { return  _cs_ngui_InAppPurchase; }
	}

	public cs_ngui_paytable_lottery getNguiPayTable
	{
		get { return _cs_ngui_paytable;}
	}

	public cs_ngui_hint getNguiHint
	{
		get { return _cs_ngui_hint;}
	}

	// get nguiclub
	public cs_ngui_club getNguiClub
	{
		get { return _cs_ngui_club;}
	}

	//訪問者
	public static cs_lottery_main getInstance
	{
		get 
		{ 
			// The null is still returned to the caller; only the log depends on the DEBUG flag.
			if(_instance == null && GameConfig.DEBUG)
			{
				Debug.LogError("lottery main instance == null");
			}
			return _instance;
		}
	}
	
	//==========================================
	// 引擎內建.
	//==========================================
	private void Awake()
	{
		Holoville.HOTween.HOTween.Init(true, true, true);

		_main = GameObject.Find("lottery_main_game");
		// 抓所有界面物件
		if(cs_main.getInstance != null)
			_cs_lottery_data = cs_main.getInstance.getCsLo;

		_cs_ngui_lottery_menu = new cs_ngui_lottery_menu();
		_cs_ngui_lottery_menu.create(DefNguiNameID.LOTTERY_MENU, true);

		// 抓取另外的txt ngui
		if(cs_main.getInstance != null)
		{
			// Created only when cs_main exists, which is why Update and FixedUpdate null-check the
			// hint panel.
			_cs_ngui_hint = new cs_ngui_hint(cs_main.getInstance.getCsHm);
			_cs_ngui_hint.create(DefNguiNameID.HINT, true);
		}

		GameObject mobj = _main.transform.Find("main_object").gameObject;
		// Saved before any isGoOutsideScene call can move the root.
		_mainPos = _main.transform.localPosition;
		_cs_ngui_top_bar = new cs_ngui_top_bar(true);
		_cs_ngui_top_bar.create (DefNguiNameID.TOP_BAR, true);
		_cs_ngui_top_bar.setOrder(DefNguiOrder.LOTTERY_TOP_BAR);
		// Hides _jpGO and _jpTextGO and shows the _LOT_ variants in their place.
		_cs_ngui_top_bar._jpGO.SetActive(false);
		_cs_ngui_top_bar._jpTextGO.SetActive(false);
		_cs_ngui_top_bar._jp_LOT_GO.SetActive(true);
		_cs_ngui_top_bar._jpText_LOT_GO.SetActive(true);
				
		// player_info.(左上角)
		_cs_ngui_player_info = new cs_ngui_player_info();
		_cs_ngui_player_info.create (DefNguiNameID.PLAYER_INFO, true);

		_cs_ngui_rename = new cs_ngui_rename();
		_cs_ngui_rename.create (DefNguiNameID.RENAME, false);

		// InAppPurchase.(購買寶石))
		_cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		_cs_ngui_InAppPurchase.create (DefNguiNameID.IN_APP_PURCHASE, true);	

		//俱樂部
		_cs_ngui_club = new cs_ngui_club();
		_cs_ngui_club.create(DefNguiNameID.CLUB, true);

		// 抓patch相關資料
		loadPatchData();

		// 設定自己為當前要更新的proc
		if(cs_main.getInstance != null)
		   cs_main.getInstance.getPM.objProcNow = this;

		// Assigned last, so other code reaching the instance finds every panel already created.
		_instance = gameObject.GetComponent<cs_lottery_main>();
	}

	// Use this for initialization
	void Start () {

		// 重置每日獎勵可領取
		cs_player_self_data.getInstance.canGetDayReward = false;

		// Set before the getCsHm start call.
		cs_player_self_data.getInstance.table_Info.game_id = 63;
		cs_main.getInstance.getCsHm.start(true);

		if (cs_main.getInstance == null)
			Debug.LogError("cs_main is null");

		cs_player_self_data _myPlayerDataself = cs_player_self_data.getInstance;

		// Payload for subject code 1000: net_id, main_level and a trailing 0.
		ArrayList level_array = new ArrayList();
		level_array.Add(_myPlayerDataself.net_id);

		level_array.Add(_myPlayerDataself.full_show_info.main_level);
		level_array.Add(0);
		PlayInfoSubject.Instance.SubjectNotify(1000, level_array);

		// Payload for subject code 1001: net_id and current money.
		ArrayList coin = new ArrayList();
		coin.Add(_myPlayerDataself.net_id);
		coin.Add(_myPlayerDataself.full_show_info.money);

		PlayInfoSubject.Instance.SubjectNotify(1001, coin);

		// Requests the chart for the timestamp held in the shared lottery data.
		getInstance.RequireFrequencyChart(cs_main.getInstance.getCsLo._lTimeStamp);
	}

	private void OnEnable()
	{
		int myID = cs_player_self_data.getInstance.SeatID;
	}
	
	void OnDestroy()
	{
		// Runs selfStandUp before the panel wrappers are destroyed.
		cs_main.getInstance.getCsRc.selfStandUp();

		// destroy manager.
		_cs_ngui_lottery_menu.destroy();
		_cs_ngui_top_bar.destroy();
		_cs_ngui_player_info.destroy();
		_cs_ngui_rename.destroy();
		_cs_ngui_InAppPurchase.destroy();
		_cs_ngui_hint.destroy();
		_cs_ngui_club.destroy();
		
		cs_main.getInstance.getCsMM.checkClearMessage();
		
		// 移除patch花紋
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		
		HOTween.Pause();
		// Pause and Kill act on every HOTween tween in the app, not only on this scene's tweens.
		HOTween.Kill();
		
		// manager clean up
		_instance = null;
		
		if(GameConfig.DEBUG == true)
			Debug.Log("in game was destroyed");
	}

	// Update is called once per frame
	void Update()
	{
		// 返回前一頁 
		if(Input.GetKeyDown(KeyCode.Escape) == true && 
		   cs_main.getInstance.getCsMM.isWorkMsg() == false &&
		   cs_net_sender.getInstance.isNetConnected() == true)
		{
			// Sent only when no message is being worked and the network is connected, so Escape
			// does nothing while a message is shown or while offline.
			cs_net_sender.getInstance.sendClientAction(9, 3, 0);
		}

		// 選單
		if(Input.GetKeyDown(KeyCode.Menu) == true)
		{
			_cs_ngui_top_bar.setMenuActive();
		}
		
		// 玩家config
		if (_cs_ngui_club != null)
			_cs_ngui_club.Update();

		if (_cs_ngui_player_info != null)             
			_cs_ngui_player_info.Update();               

	}

	/// <summary>
	/// Player info, hint and menu tick here on the fixed timestep; club and player info also tick
	/// in Update.
	/// </summary>
	void FixedUpdate()
	{
		_cs_ngui_player_info.FixedUpdate();
		
		// 文字提示
		if(_cs_ngui_hint != null)
			_cs_ngui_hint.FixedUpdate();	
		
		// 控制介面
		if(_cs_ngui_lottery_menu != null)
			_cs_ngui_lottery_menu.FixedUpdate();
	}
	
	// 回復處理網路
	public override void onSvrConnectSuccess()
	{
		if(GameConfig.DEBUG == true)
			Debug.Log("從遊戲聽切換server : LOGIN OK");
		// Sends login again after the reconnect, then leaves through "loadScene" only when the
		// pending scene is "_Lobby".
		cs_net_sender.getInstance.sendLogin();
		
		// 切換scene(脫離遊戲)
		if(cs_main.getInstance.getPM.next_scene.Equals("_Lobby") == true)
		{
			cs_main.getInstance.getPM.runScene("loadScene");
		}
	}
	
	public override void onSvrConnectClose(bool is_client_drive)
	{
		
	}
	
	//
	// 設定玩家資訊.
	//
	public override void initDisplayInfo(int seat_id)
	{
	}

	// 遊戲大廳切換到遊戲
	public override void isGoOutsideScene(bool display)
	{
		// 開啟所有功能
		if(display == true)
		{
			// Shown state: both panels go back to (0, 0) and the root goes back to the position
			// saved in Awake.
			_cs_ngui_top_bar.setPosition(0, 0);
			_cs_ngui_lottery_menu.setPosition(0, 0);
			_main.transform.localPosition = _mainPos;
		}
		// 關閉所有功能(給大廳當前使用)
		else
		{
			// Hidden by moving everything to y = -1000 rather than deactivating it, so the objects
			// keep running; the root goes to (-162, -1000, 0).
			_cs_ngui_top_bar.setPosition(0, -1000);
			_cs_ngui_lottery_menu.setPosition(0, -1000);
			_main.transform.localPosition = new Vector3(-162f, -1000, 0);

		}
	}

	//==========================================
	// 一般函式.
	//==========================================

	// 檢查patch花紋.

	private void loadPatchData()
	{
		// Stays null without cs_main; the music patch and the buffer clear are then skipped, but
		// the paytable is still built.
		cs_g_assetbundle_manager res_bundle = null;
		if(cs_main.getInstance != null)
			res_bundle = cs_main.getInstance.getCsAM;
		
		// 
		// 載入遊戲loading頁面音樂花紋.
		// 
		if(res_bundle != null)
		{
			cs_main.getInstance.getCsAudioM.loadPatchData(res_bundle.data_buffer.getMusicPatch);
		}


		// paytable
		_cs_ngui_paytable = new cs_ngui_paytable_lottery ("paytable/panel_paytable_lottery");
		// create must come before creatContent, which fills the panel it made.
		_cs_ngui_paytable.create (DefNguiNameID.PAYTABLE, true);
		_cs_ngui_paytable.creatContent();


		if(res_bundle != null)
		{
			// Cleared only after the music patch was taken from data_buffer.
			res_bundle.clearBuffer();
		}
	}

	/// <summary>顯示賠率表
	/// </summary>
	public void showPaytable()
	{
		_cs_ngui_paytable.Show ();
	}


	public void SendNumber(long timeStamp, int count, int[] number)
	{
		Debug.Log("SendNumber");

		// Layout: timestamp truncated to a uint dword, count as a byte, then count bytes; for
		// example count 3 with {5, 12, 30} writes dword, 3, 5, 12, 30. count must not exceed
		// number.Length, or the loop throws IndexOutOfRangeException.
		FlashRequestWithStr send = new FlashRequestWithStr(50);
		send.writeDword((uint)timeStamp);
		send.writeByte(count);
		for(int i = 0 ; i < count ; i++)
			send.writeByte(number[i]);
		
		cs_net_agent.getInstance.send(send);
	}

	public void SendManyNumber(long timeStamp, int count)
	{
		Debug.Log("SendManyNumber");
		
		// Unlike SendNumber, count is written as an int and no numbers follow.
		FlashRequestWithStr send = new FlashRequestWithStr(57);
		send.writeDword((uint)timeStamp);
		send.writeInt(count);
		cs_net_agent.getInstance.send(send);
	}
	
	public void RequireHistory(int page, int items)
	{
		Debug.Log("RequireHistory");

		// Page goes out as an int and items as a byte.
		FlashRequestWithStr send = new FlashRequestWithStr(52);
		
		send.writeInt((int)page);
		send.writeByte(items);

		cs_net_agent.getInstance.send(send);
	}
	
	public void RequireResults(int year, int month, int page, int items)
	{
		Debug.Log("RequireResults");

		// Year goes out as an int and month, page and items as bytes; here page is one byte,
		// unlike in RequireHistory.
		FlashRequestWithStr send = new FlashRequestWithStr(51);
		
		send.writeInt((int)year);
		send.writeByte((int)month);
		send.writeByte((int)page);
		send.writeByte(items);
		
		cs_net_agent.getInstance.send(send);
	}	

	public void RequireFrequencyChart(long timeStamp)
	{
		FlashRequestWithStr send = new FlashRequestWithStr(54);
		
		send.writeDword((uint)timeStamp);
		cs_net_agent.getInstance.send(send);
	} 

	public void ShowLottery()
	{
		// Reactivates the root, reinitialises the paytable, shows the panels, then starts
		// background track 3 and turns its volume back on.
		_main.SetActive(true);
		_cs_ngui_paytable.Init();
		_cs_ngui_hint.visible = true;
		_cs_ngui_lottery_menu.visible = true;
		_cs_ngui_top_bar.visible = true;
		cs_main.getInstance.getCsAudioM.playBGMusic(3);
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
	}
}
