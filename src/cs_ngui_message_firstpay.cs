/*
 * Shows a first-purchase offer with three products, a countdown and a buy button. V_Create fills
 * the prices, loads the background image, starts a one-second timer and selects product 0. Each
 * timer tick goes through onDecSec, which decrements the remaining seconds and redraws the time
 * label through setRemainSec. Selecting a product updates the highlight, the discount sprite and
 * the coin and cash labels. Buy closes the panel and starts a purchase of the selected product
 * only while time remains. A payment notification of kind 1000 also closes the panel, and
 * V_Destroy stops and closes the timer.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public sealed class cs_ngui_message_firstpay : cs_ngui_base
{
	private const int PRODUCT_1 = 0;
	private const int PRODUCT_2 = 1;
	private const int PRODUCT_3 = 2;

	GameObject _btn_cancel;
	GameObject _btn_buy;

	GameObject _btn_item_1;
	GameObject _btn_item_2;
	GameObject _btn_item_3;

	UILabel _label_coin;
	UILabel _label_cash;
	UILabel _label_time;

	GameObject _sprite_off;

	PELMEVOTimer _timer = new PELMEVOTimer();

	int _current_product;

	/// <summary>
	/// Indexed by the PRODUCT constants, so it needs at least three entries.
	/// </summary>
	string[] _prices;		// 價格字串（含幣別符號）

	int _remainSec;			

	//	----------
	//	函式定義
	//	----------
	public cs_ngui_message_firstpay(int[] coins, string[] prices, int remainSec) : base (true, false, null)
	{
		_prefabName  	= "message/panel_message_firstpay";
		
		_pixelPerfect	= false;

		_prices		 	= prices;
		_remainSec		= remainSec;

		// Registers with PayMentObs so that V_OnNguiBridge receives payment notifications.
		attachObesrvCb(PayMentObs.Instance);
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{ 
		GameObject download = bindGameObject( "content/download" );
		GameObject download1 = bindGameObject ("remove");

		GameObject reserveSp = bindGameObject ("content/reserve");
		reserveSp.SetActive (false);

		// 按鈕
		_btn_cancel		= bindGameObject( "content/button_cancal" );
		_btn_buy		= bindGameObject( "content/button_buy" );

		_btn_item_1		= bindGameObject( "content/button_item_1");
		setProductInfo(_btn_item_1, PRODUCT_1);

		_btn_item_2		= bindGameObject( "content/button_item_2");
		setProductInfo(_btn_item_2, PRODUCT_2);

		_btn_item_3		= bindGameObject( "content/button_item_3");
		setProductInfo(_btn_item_3, PRODUCT_3);

		_label_coin		= bindLabel( "content/label_coin" );
		_label_cash		= bindLabel( "content/label_cash" );
		_label_time		= bindLabel( "content/label_time" );

		_sprite_off		= bindGameObject( "content/Sprite_off" );
		
		//	設定各控制項
		createBunnyGirlInCircle(download1,29);
		// The object is renamed first, so showActivitiesBG receives it carrying the
		// language-specific file name.
		download.name = string.Format("first_buycoins_{0}.jpg", GMethod.getLanguageFileNameWithSpecialCase());
		cs_main.getInstance.getCsWS.showActivitiesBG(download);
		
		_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.onDecSec);
		_timer.Interval = 1000;
		_timer.Enabled = true;
		
		setRemainSec(_remainSec);
		selectProduct(0);

		setOrder(DefNguiOrder.MESSAGE);
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType==NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_cancel)) 
			{
				// Cancel plays hideMsg first and clears in its callback, while buy clears at once.
				GMethod.hideMsg(_panelGameObj, delegate(HOTweenAnimEvent e2) {
						clearFirstPayMenu();
					}, null);
			}
			else if (e.fromGameObj.Equals(_btn_buy))
			{
				clearFirstPayMenu();

				// When the offer has run out, buy only closes the panel without starting a
				// purchase.
				if( _remainSec > 0 )
				{
					cs_main.getInstance.getCsIAP.readyPurchaseProduct( cs_main.getInstance.getCsIAP.getPurchaseID( getFirstProductID() ), -1 );
				}
			}
			else if( e.fromGameObj.Equals( _btn_item_1 ) )
			{
				selectProduct( 0 );
			}
			else if( e.fromGameObj.Equals( _btn_item_2 ) )
			{
				selectProduct( 1 );
			}
			else if( e.fromGameObj.Equals( _btn_item_3 ) )
			{
				selectProduct( 2 );
			}
			return true;
		}
		return false;
	} // V_OnNguiWndEvent

	override protected void V_OnNguiBridge( Subject suject, int notify_kind, ArrayList args )
	{
		if( suject.getSubjectKind() == SubjectKind.PAY_MENT )
		{
			// Only notification kind 1000 from the payment subject closes the panel; other kinds
			// are ignored.
			if( notify_kind == 1000 )
			{
				clearFirstPayMenu();
			}
		}
	} // V_OnNguiBridge

	override protected void V_postVisible( bool isVisible )
	{
	}

	override protected void V_Destroy()
	{
		_timer.Stop();
		_timer.Close();
	} // V_Destroy

	//	私有函式
	private void selectProduct( int product )
	{
		_current_product = product;

		// An index outside 0 to 2 hits default and returns before the sprite and labels change,
		// though _current_product is already set.
		string offStr = "ad_buycoins_67off";

		switch( _current_product )
		{
		case PRODUCT_1:
			offStr = "ad_buycoins_67off";
			setSelectProduct( _btn_item_1 );
			break;
		case PRODUCT_2:
			offStr = "ad_buycoins_75off";
			setSelectProduct( _btn_item_2 );
			break;
		case PRODUCT_3:
			offStr = "ad_buycoins_80off";
			setSelectProduct( _btn_item_3 );
			break;
		default:
			return;
		}

		_sprite_off.GetComponent<UISprite>().spriteName = offStr;
		// The coin and cash tables are indexed by the same 0 to 2 product number as the buttons.
		_label_coin.text = GMethod.conversionCashPoint( (double)cs_purchase_def.FIRST_TOTAL_COINS[ _current_product ], 3, "," );
		_label_cash.text = "" + cs_purchase_def.FIRST_TOTAL_CASH[ _current_product ];
	}

	private int getFirstProductID()
	{
		// Stays 0 when _current_product matches none of the three products.
		int product_id = 0;
		
		switch( _current_product )
		{
		case PRODUCT_1:
			product_id = 1000003;
			break;
		case PRODUCT_2:
			product_id = 1000020;
			break;
		case PRODUCT_3:
			product_id = 1000090;
			break;
		}

		return product_id;
	}

	private void setProductInfo(GameObject obj, int product)
	{
		obj.transform.Find("Price").GetComponent<UILabel>().text = _prices[product];
	}

	private void setSelectProduct(GameObject obj)
	{
		// All three buttons are reset first, so only the chosen one shows ad_buycoins_btn_2.
		_btn_item_1.transform.Find( "Background" ).GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";
		_btn_item_2.transform.Find( "Background" ).GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";
		_btn_item_3.transform.Find( "Background" ).GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";

		obj.transform.Find( "Background" ).GetComponent<UISprite>().spriteName = "ad_buycoins_btn_2";
	}

	/// <summary>
	/// The timer is restarted on every update, so each tick comes a full second after the last
	/// redraw. Starting at 3, the label shows 3, then 2, 1 and 0. At 0 or below, onDecSec takes its
	/// else branch and stops the timer that was just started.
	/// </summary>
	private void setRemainSec(int sec)
	{
		_timer.Stop();
		_timer.Interval = 1000; 
		_timer.Start();
		
		_remainSec = sec;
		if (_remainSec <= 0) {
			onDecSec(null, null);
		}
		_label_time.text = GMethod.getTimeFromSec(_remainSec);
	}

	void onDecSec(System.Object source, System.Timers.ElapsedEventArgs e)
	{
		// Decrementing calls setRemainSec, which redraws the label and restarts the one-second
		// interval.
		if(_remainSec > 0) 
		{
			_remainSec -= 1;
			setRemainSec(_remainSec);
		}
		else
		{
			_timer.Stop();
		}
	}
	
	private void clearFirstPayMenu()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}

	// End of class
} // end class
