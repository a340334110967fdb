/*
 * Shows a check panel with the player's name, an amount and a timestamp, and captures the screen
 * as soon as it is built. Whether whichNum is 6 decides the corner sprites and the draw order.
 * Share posts the captured image when the player is logged in with publish permission; otherwise
 * it asks for permission and stays open. Not being logged in, or pressing X, calls clearCheck,
 * which calls the activity manager's check and then clears the message.
 */
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_message_check : cs_ngui_base
{
	private GameObject _btn_share;
	private GameObject _btn_x;

	private long lTime;
	private long lMoney;
	private int _whichNum;

#region fix sth over sprite scale
	private UILabel LBMoney;
	private UILabel LBTime;
	private UILabel LBName;

	private cs_scroll_value _label_coin;
	private double _coin;
	private double _total_bet;
	private int _slot_id;
	private int _type_for_mario;

	private UISprite[] _spBox = new UISprite[4];
#endregion

	public cs_ngui_message_check(long time, long money, int whichNum) : base (true, false, null)
	{
		_prefabName		= "message/panel_message_check";
		_pixelPerfect	= false;
		lTime = time;
		lMoney = money;
		_whichNum = whichNum;
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{ 
		// 按鈕
		_btn_share = bindGameObject( "obj_panel/button_share" );		// 確定
		_btn_x = bindGameObject( "obj_panel/button_cancal" );				// X

		LBMoney = bindLabel ("obj_panel/Label(Money)");
		LBTime = bindLabel ("obj_panel/Label(Date)");
		LBName = bindLabel ("obj_panel/Label(Name)");
		_spBox[0] = bindSprite ("obj_panel/Sprite(UL)");
		_spBox[1] = bindSprite ("obj_panel/Sprite(UR)");
		_spBox[2] = bindSprite ("obj_panel/Sprite(DR)");
		_spBox[3] = bindSprite ("obj_panel/Sprite(DL)");

		LBMoney.text = "$   " + GMethod.conversionCashPoint (lMoney.ToString (), 3, ",");
		// new DateTime() is year 1, and adding 1969 years reaches the Unix epoch, so lTime is read
		// as seconds since the epoch plus a fixed 8 hours; lTime 3600 shows as 9:00 on the epoch
		// day.
		LBTime.text = string.Format ("{0:yyyy\\/MM\\/dd H:mm}", (new System.DateTime ()).AddYears (1969).AddHours (8).AddSeconds (lTime));
		LBName.text = cs_player_self_data.getInstance.UserName;

		// whichNum 6 selects the Lottery_Check_01 corners and an order one above MESSAGE; any
		// other value uses Lottery_Check_2 at MESSAGE.
		if (_whichNum == 6) {
			for (int i = 0; i < _spBox.Length; i++)
			{
				_spBox[i].spriteName= "Lottery_Check_01";
			}
		} else {
			for (int i = 0; i < _spBox.Length; i++)
			{
				_spBox[i].spriteName= "Lottery_Check_2";
			}
				
		}

		if (_whichNum == 6) {
			setOrder(DefNguiOrder.MESSAGE + 1);
		} else {
			setOrder(DefNguiOrder.MESSAGE);
		}
		// The screen is captured once, here at creation, not when share is pressed.
		takePhoto ();
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType==NguiEventType.onClick)
		{  	// 點擊事件

			if (e.fromGameObj.Equals(_btn_share))  // 確定
			{

				cs_game_social gs = cs_main.getInstance.getCsGs;

				if (gs.isFacebookLogin() == false)
				{
					clearCheck();
					return true;
				}		
				// Without publish permission the panel stays open after the login request, so
				// sharing needs a second press.
				if (gs.checkPublishPermissions() == true)
				{
					gs.postImageToSN();		
					clearCheck();
				}
				else
				{
					gs.LogInWithPublishPermissions();
				}
			}
			else if (e.fromGameObj.Equals(_btn_x)) 	// x
			{
				clearCheck();
			}

			return true;
		}

		return false;
	} // V_OnNguiWndEvent


	override protected void V_postVisible( bool isVisible )
	{
	}

	override protected void V_Destroy()
	{
	} // V_Destroy

	private void clearCheck()
	{
		cs_main.getInstance.getCsActivityManager.check ();
		cs_main.getInstance.getCsMM.clearMessage ();
	}

	public void takePhoto()
	{
		cs_main.getInstance.getCsGs.screenPostImage ();
	}
} // end class
