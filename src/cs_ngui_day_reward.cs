/*
 * Runs a daily reward panel with two screens: a pick game in which the player opens four of nine
 * boxes, then a summary of the reward parts with close, share and like buttons. A common-subject
 * notification builds the panel, fills the multiplier list through startGame and the summary
 * through setEndInfo, and shows it; a second notification destroys it. Box presses read the shared
 * _score list: the first four entries go to the player's picks in pick order, and later entries go
 * to the unpicked boxes when showAllItem reveals them. The state and frame fields record which
 * step, picked-finish or go-to-next, comes after a pick ends or a reveal ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public sealed class cs_ngui_day_reward : cs_ngui_base
{
	/// <summary>
	/// Registers with the common observer so that V_OnNguiBridge receives the notifications that
	/// open and close this panel.
	/// </summary>
	public cs_ngui_day_reward() : base(false, false) 
	{
		_prefabName = "lobby/panel_day_reward";
		_pixelPerfect = false;
		_life_count = LIFE;
		
		//註冊Observer
		attachObesrvCb(CommonObs.Instance);
	}

	/// <summary>
	/// Binds every widget by its path under the prefab, then hides the panel so that it shows only
	/// when the open notification arrives.
	/// </summary>
	protected override void V_Create ()
	{
		_level_1 = bindGameObject("level_1");
		_level_2 = bindGameObject("level_2");

		//level1
		_game_item = new gameItem[ITEM_NUM];
		for(int i=0; i<ITEM_NUM; i++)
		{
			gameItem Item = new gameItem();
			Item.init( bindGameObject("level_1/button_item_"+i) );
			_game_item[i] = Item;
		}
		_label_life = bindLabel("level_1/label_life");
		_label_life.text = "" + _life_count;

		// Each of the four level-one labels shows one fixed multiplier, in pick order: days,
		// friends, club, prestige.
		_label_score_Lv1 = new UILabel[4];
		_label_score_Lv1[0] = bindLabel("level_1/label_day");
		_label_score_Lv1[1] = bindLabel("level_1/label_friend");
		_label_score_Lv1[2] = bindLabel("level_1/label_club");
		_label_score_Lv1[3] = bindLabel("level_1/label_prestige");
		for(int i=0; i<4; i++)
			_label_score_Lv1[i].text = string.Empty;


		//level 2
		_btn_x     = bindGameObject("level_2/button_x");
		_btn_share = bindGameObject("level_2/button_share");
		_btn_like  = bindGameObject("level_2/button_like");
		
		_label_score_Lv2 = new UILabel[4];
		_label_score_Lv2[0] = bindLabel("level_2/object_days/label_score");
		_label_score_Lv2[1] = bindLabel("level_2/object_friends/label_score");
		_label_score_Lv2[2] = bindLabel("level_2/object_club/label_score");
		_label_score_Lv2[3] = bindLabel("level_2/object_prestige/label_score");

		_day_bar      = bindGameObject("level_2/object_days/sprite_bar");
		_friend_bar   = bindGameObject("level_2/object_friends/sprite_bar");
		_club_bar     = bindGameObject("level_2/object_club/sprite_bar");
		_prestige_bar = bindGameObject("level_2/object_prestige/sprite_bar");

		_label_day_info       = bindLabel("level_2/object_days/label_info");
		_label_friend_info    = bindLabel("level_2/object_friends/label_info");
		_label_club_info      = bindLabel("level_2/object_club/label_info");
		_label_prestige_info  = bindLabel("level_2/object_prestige/label_info");

		_label_day_text       = bindLabel("level_2/object_days/label_day");
		_label_friend_text    = bindLabel("level_2/object_friends/label_friends");
		_label_club_text      = bindLabel("level_2/object_club/label_club");
		_label_prestige_text  = bindLabel("level_2/object_prestige/label_prestige");

		_label_club_title     = bindLabel("level_2/object_club/label_title");
		_label_prestige_title = bindLabel("level_2/object_prestige/label_title");
		// The two titles come from the localized string table with " :" appended.
		String ddd = " :";
		_label_club_title.text = cs_xml_data.getInstance.getStr(7609) + ddd;
		_label_prestige_title.text = cs_xml_data.getInstance.getStr(7356) + ddd;

		//最後結算項目
		_label_today = bindLabel("level_2/Label_today_num");
		_label_like  = bindLabel("level_2/Label_like_num");
		_label_vip   = bindLabel("level_2/Label_vip_num");
		_label_total = bindLabel("level_2/Label_total_num");

		//初始化,層隱藏
		changeLevel(1);
		setOrder(DefNguiOrder.DAY_REWARD);
		visible = false;
	}

	/// <summary>
	/// Click events and press events both report as handled; any other event type returns false.
	/// </summary>
	protected override bool V_OnNguiWndEvent (aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
			// Closing collects the reward before the panel is destroyed.
			if((e.fromGameObj).Equals(_btn_x))
			{
				//送出收集
				cs_net_sender.getInstance.sendCollectDayReward();
				destroy();
			}
			else if((e.fromGameObj).Equals(_btn_share))
			{
				cs_game_social social = cs_main.getInstance.getCsGs;
				// A player who is not logged in to Facebook still gets the reward, with no share.
				if(!social.isFacebookLogin())
				{
					cs_net_sender.getInstance.sendCollectDayReward();
					destroy();
					return true;
				}
				//檢查權限
				if(social.checkPublishPermissions())
				{
					cs_player_self_data self_data = cs_player_self_data.getInstance;
					//抓地址
					string picUrl;
					if(GameConfig.IsFC())
						picUrl = "https://patch.example/patch/FeedPictures/lvFeed_winBackCoin_5.jpg";
					else
						picUrl = self_data.PatchURL + "FeedPictures/lvFeed_winBackCoin_5.jpg";

					//創建FEED
					Dictionary<string, string> param = new Dictionary<string, string>();
					param.Add ("link",    self_data.AppUrl);
					param.Add ("name",    string.Format(GMethod.getLocalizeString("8015"), self_data.UserName) );
					param.Add ("picture", picUrl);
					// The caption carries the displayed total text, so it matches the amount shown
					// on the summary.
					param.Add ("caption", string.Format(GMethod.getLocalizeString("8016"), self_data.UserName, _label_total.text) );
					social.createFeedNoDialog(param);

					//送出收集
					cs_net_sender.getInstance.sendCollectDayReward();
					destroy();
				}
				else
				{
					//沒有權限做詢問
					social.LogInWithPublishPermissions();
				}
			}
			return true;
		}	
		else if(e.evnetType == NguiEventType.onPress)
		{
			// Acts only on press-down (value true), and hides the button at once so that one press
			// sends one like.
			if((e.fromGameObj).Equals(_btn_like) && (bool)e.value)
			{
				//關閉按鈕
				_btn_like.SetActive(false);

				////Facebook
				GMethod.gotoFanPageForApp();
				cs_main.getInstance.CheckFBAppIsOpen();

				//送封包近資料庫記錄
				cs_net_sender.getInstance.sendFBlike();
				//系統文字訊息表示!
				string c_text = GMethod.getLocalizeString("8005");
				ArrayList arg = new ArrayList();
				arg.Add((int) MessageSystemType.WORD);
				arg.Add(c_text);
				cs_main.getInstance.getCsMM.addMessage( (int)MessageListType.SYSTEM_FBLIKE, arg, MsgUniqueType.NORMAL);
			}

			
			// Once all four picks are used, further box presses do nothing.
			if(_life_count > 0)
			{
				for(int i=0; i<ITEM_NUM; i++)
				{
					if((e.fromGameObj).Equals(_game_item[i].getBtn))
					{	
						//是否點中
						if(!_game_item[i].isPicked)
						{
							// The score is chosen by pick count and not by box. For example, the
							// first pick (life 4) gets index 0, the days multiplier, whichever box
							// was pressed.
							int score_Lv1_Index = LIFE-_life_count;
							_game_item[i].picked(true, _score[score_Lv1_Index]);
							_label_score_Lv1[score_Lv1_Index].text = "x " + _score[score_Lv1_Index];
							_life_count--;
							_label_life.text = "" + _life_count;

							// The fourth pick drops life to 0 and records the picked-finish step.
							if(_life_count <= 0)
								pickedFinish();

							if(GameConfig.DEBUG)
								Debug.Log(i);
							
						}
						return true;
					}
				}
			}
			return true;
		}

		return false;
	}

	protected override void V_postVisible (bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}


	protected override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch(notify_kind)
			{
			// Open notification: args[0] must be a cs_day_reward_data. The panel is created before
			// startGame, so the widgets bound in V_Create exist when they are filled.
			case 1013:

				create(DefNguiNameID.DAY_REWARD, true);
				startGame( (cs_day_reward_data) args[0]);
				visible = true;
				break;

			case 1014:
				destroy();
				break;
			}
		}
	}

	protected override void V_Destroy ()
	{

	}

	//-------Function-------
	private void startGame(cs_day_reward_data data)
	{
		// Builds _score as the four fixed multipliers at indices 0–3, followed by one filler value
		// for each unopened box.
		_score.Clear();
		_life_count = LIFE;
		_label_life.text = "" + _life_count;
		_score.Add( (int) data.days_multiply);
		_score.Add( (int) data.friend_multiply);
		_score.Add( (int) data.active_friend_multiply);
		_score.Add( (int) data.cClubBonusMultiply);

		int[] temp_score = data.extra_multiplications;
		int   temp_length = temp_score.Length;
		// Array.Sort reorders the data's own array in place, here in descending order.
		Array.Sort(temp_score, sortExtraMultiplications);

		// The upper half of the sorted values forms the large pool, leaving out values equal to
		// the first three fixed multipliers. The lower half, including the middle value when the
		// length is odd, forms the small pool. For example, {20,10,8,5,3,2} gives large {20,10,8}
		// and small {5,3,2}.
		int half = temp_length/2;
		List<int> large = new List<int>();
		List<int> small = new List<int> ();
		for(int i=0; i<half; i++)
		{
			if(temp_score[i] != (int) data.days_multiply && 
			   temp_score[i] != (int) data.friend_multiply &&
			   temp_score[i] != (int) data.active_friend_multiply)
				large.Add( (int) temp_score[i] );
		}
		for(int i=half; i<temp_length; i++)
		{
			small.Add( (int) temp_score[i]);
		}

		int rand = 0;

		int count = 0;
		int large_length = large.Count;
		int small_length = small.Count;
		for(int i=0; i<ITEM_NUM; i++)
		{
			if(_game_item[i].isPicked)
				continue;

			bool isLargeScore = false;
			// Each box has a coin-flip chance of a large value while fewer than three have been
			// given out. Large values are removed once drawn, so none repeats, but small values
			// can repeat.
			if(count < 3 && large_length > 0)
			{
				isLargeScore = UnityEngine.Random.Range(0f, 1f) > 0.5f ? true : false;
			}
			else
				isLargeScore = false;

			if(isLargeScore)
			{
				count++;
				rand = UnityEngine.Random.Range( 0, large_length );
				_score.Add(large[rand]);
				large.RemoveAt(rand);
				large_length = large.Count;
			}
			else
			{
				rand = UnityEngine.Random.Range(0, small_length);
				_score.Add(small[rand]);
			}
		}

		for(int i=0; i<_score.Count; i++)
		{
			if(GameConfig.DEBUG)
				Debug.LogWarning(_score[i]);
		}

		setEndInfo(data);
	}

	/// <summary>
	/// A reversed comparison, so the largest values sort first.
	/// </summary>
	private int sortExtraMultiplications(int x, int y)
	{
		if(x > y)
		{
			return -1;
		}
		else if(x < y)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	private void setEndInfo(cs_day_reward_data data)
	{
		// The friend bar uses friend_num as its step count when it is below 7; otherwise the step
		// count stays 0.
		int[] day_info = {0, 1, 5, 10, 20, 30, 50};
		int day_item  = 0;
		if(data.friend_num < day_info.Length)
			day_item = data.friend_num;

		//朋友
		cs_game_social temp_social = cs_main.getInstance.getCsGs;
		int friend_count = temp_social.getFriendRoster().Count;


		//社團
		int[] club_info  = {1, 3, 5, 7, 8, 9};
		int   club_item  = 0;
		// Finds the first threshold that is at least the club level, and uses its index as the bar
		// step. For example, level 6 passes 1, 3 and 5 and stops at 7, giving step 3. Level 0
		// gives 0, and a level above 9 runs past every threshold and gives 6.
		for(int i=0; i<club_info.Length; i++)
		{
			if(data.cClubLevel <= club_info[i])
			{
				if(data.cClubLevel == 0)
				{
					club_item = 0;
				}
				else
				{
					club_item = i;
				}
				break;
			}
			club_item++;
		}



		//名聲
		int[] press_info = {1, 250, 800, 3000, 10000, 30000};
		int   press_item = 0;
		// Same search for reputation: 900 stops at 3000, giving step 3, and reputation above 30000
		// gives 6.
		for(int i=0; i<press_info.Length; i++)
		{
			if(data.dwReputation <= press_info[i])
			{
				if(data.dwReputation == 0)
				{
					press_item = 0;
				}
				else
				{
					press_item = i;
				}
				break;
			}
			press_item++;
		}

		//背景
		_day_bar.GetComponent<UIWidget>().height      = (int)( data.running_days * 66.3333f );
		_friend_bar.GetComponent<UIWidget>().height   = (int)(     day_item * 66.3333f );
		_club_bar.GetComponent<UIWidget>().height     = (int)(    club_item * 66.3333f );
		_prestige_bar.GetComponent<UIWidget>().height = (int)(   press_item * 66.3333f );

		_label_day_text.text      = data.running_days + " / " + 6 ;
		_label_friend_text.text   = friend_count      + " / " + DELAY_PickedFinish;

		_label_club_text.text     = data.cClubLevel   + " / " + 9  ;
		_label_prestige_text.text = data.dwReputation + " / " + 30000;
		
		//右邊數字
		_label_score_Lv2[0].text = "x" + data.days_multiply;
		_label_score_Lv2[1].text = "x" + data.friend_multiply;
		_label_score_Lv2[2].text = "x" + data.active_friend_multiply;
		_label_score_Lv2[3].text = "x" + data.cClubBonusMultiply;

		// Shown in thousands with a K suffix; for example, 25000 shows as 25K.
		_label_day_info.text      = (data.days_bonus_base/1000) + "K";
		_label_friend_info.text   = (data.friend_bonus_base/1000) + "K";
		_label_club_info.text     = (data.dwClubLevelReward/1000) + "K";
		_label_prestige_info.text = (data.dwReputaionReward/1000) + "K";

		//最後結算
		_label_today.text = "$ " + GMethod.conversionCashPoint(data.total_coins, 3, ",");

		////Facebook
		double shareValue = (data.total_coins_with_fan_bonus - data.total_coins);
		if(shareValue == 0)
		{
			_btn_like.SetActive(true);
		}
		else
		{
			_btn_like.SetActive(false);
		}

		_label_like.text  = "$ " + GMethod.conversionCashPoint(shareValue, 3, ",");

		//Vip
		cs_vip_factor_data_xml vipinfo = cs_xml_data.getInstance.getVipData( cs_player_self_data.getInstance.vip_level );
		// DailyRewardScale is a percentage added to 100. For example, scale 20 gives 1.2, so a
		// 100000 fan total shows a VIP part of 20000 and a total of 120000.
		double vipValue = (((double)vipinfo.DailyRewardScale + 100d)/100d);
		_label_vip.text   = "$ " + GMethod.conversionCashPoint((data.total_coins_with_fan_bonus*vipValue) - data.total_coins_with_fan_bonus, 3, ",");
		_label_total.text = "$ " + GMethod.conversionCashPoint((data.total_coins_with_fan_bonus*vipValue), 3, ",");
	}

	/// <summary>
	/// Shows the other values on the unopened boxes in box order, reading _score from index 4, then
	/// records the go-to-next step.
	/// </summary>
	public  void showAllItem()
	{
		int start = LIFE;
		for(int i=0; i<ITEM_NUM; i++)
		{
			if(_game_item[i].isPicked)
				continue;
						
			// Stops with a log if the reveal would read index ITEM_NUM or beyond.
			if(start >= ITEM_NUM)
			{
				Debug.LogError("超過範圍 " + start);
				return;
			}
			_game_item[i].picked(false, _score[start]);
			start++;
		}

		
		gotoNext();
	}

	/// <summary>
	/// Hides both screens first, so any value other than 1 or 2 leaves neither screen visible.
	/// </summary>
	public  void changeLevel(int level)
	{
		_level_1.SetActive(false);
		_level_2.SetActive(false);
		switch(level)
		{
		case 1:
			_level_1.SetActive(true);
			break;
		case 2:
			_level_2.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Resets frame to 0 so that the delay for the new state counts from this moment.
	/// </summary>
	private void pickedFinish()
	{
		state = STATE_PickedFinish;
		frame = 0;
	}

	private void gotoNext()
	{
		state = STATE_GotoNext;
		frame = 0;
	}
	//=====end#函式區=====
	
	
	//=======================
	//===========參數區======
	//=======================

	public class gameItem
	{
		private GameObject _btn;
		private GameObject _bg;
		private GameObject _frame;
		private UISprite   _box;
		private GameObject _bubble;
		private UILabel    _label;

		private bool _is_picked;

		public gameItem()
		{}

		public GameObject getBtn
		{get{ return _btn;}}

		public GameObject getBg
		{get{ return _bg;}}

		public GameObject getFrame
		{get{ return _frame;}}

		public bool isPicked
		{get{return _is_picked;}set{_is_picked = value;}}

		/// <summary>
		/// The named child objects must exist under the button. The frame and bubble start hidden,
		/// and the box starts unpicked.
		/// </summary>
		public void init(GameObject btn)
		{
			_btn = btn;
			_bg = _btn.transform.Find("background").gameObject;
			_frame = _btn.transform.Find("sprite_frame").gameObject;
			_frame.SetActive(false);

			_box = _btn.transform.Find("sprite_box").GetComponent<UISprite>();
			

			_bubble = _btn.transform.Find("sprite_bubble").gameObject;
			_label = _btn.transform.Find("sprite_bubble/label").GetComponent<UILabel>();
			_bubble.SetActive(false);

			_is_picked = false;
		}

		/// <summary>
		/// Every opened box turns grey; a box the player picked is turned back to white and gets
		/// the frame. Either way it is marked picked, so it can't be chosen again.
		/// </summary>
		public void picked(bool player_pick, int score)
		{
			_bubble.SetActive(true);
			_label.text = "x" + score;
			_bg.GetComponent<UISprite>().color = Color.grey;
			_bubble.GetComponent<UISprite>().color = Color.grey;
			_box.color = Color.grey;
			
			if(player_pick)
			{
				_frame.SetActive(true);
				_bubble.GetComponent<UISprite>().color = Color.white;
				_bg.GetComponent<UISprite>().color = Color.white;
				_box.color = Color.white;
			}
		
			_is_picked = true;
		}
	}

	//狀態機
	public int state = STATE_Nothing;
	public const int STATE_Nothing       = 1;
	public const int STATE_PickedFinish  = 2;
	public const int STATE_GotoNext      = 3;

	public int frame = 0;

	//幀數
	public const int DELAY_PickedFinish = 50;
	public const int DELAY_GotoNext     = 75;


	private cs_day_reward_data _day_reward_data;
	private int _life_count;
	private const int ITEM_NUM = 9;
	/// <summary>
	/// The number of picks allowed, which is also the number of fixed multipliers at the front of
	/// _score.
	/// </summary>
	private const int LIFE     = 4;

	private List<int>  _score = new List<int>();

	//==========level 1===========
	private GameObject    _level_1;
	private GameObject    _level_2;
	private gameItem[]    _game_item;
	private UILabel       _label_life;
	private UILabel[]     _label_score_Lv1;

	//==========level 2===========
	private GameObject    _btn_x;
	private GameObject    _btn_share;
	private GameObject    _btn_like;

	private UILabel[]     _label_score_Lv2;

	private GameObject    _day_bar;
	private GameObject    _friend_bar;
	private GameObject    _club_bar;
	private GameObject    _prestige_bar;
	
	private UILabel       _label_day_info;
	private UILabel       _label_friend_info;
	private UILabel       _label_club_info;
	private UILabel       _label_prestige_info;

	private UILabel       _label_day_text;
	private UILabel       _label_friend_text;
	private UILabel       _label_club_text;
	private UILabel       _label_prestige_text;

	private UILabel       _label_club_title;
	private UILabel       _label_prestige_title;

	//最後結算
	private UILabel       _label_today;
	private UILabel       _label_like;
	private UILabel       _label_vip;
	private UILabel       _label_total;

	//==========Tween==========
	private TweenPosition[] _tps;
}
