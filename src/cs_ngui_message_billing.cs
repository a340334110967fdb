/*
 * Shows a billing result panel that slides down from above, rolls three score counters up from
 * zero and then reveals the confirm and close buttons. V_Create binds the widgets, zeroes the
 * counters, hides both buttons and starts playBillingAni. That tween's start callback picks the
 * icon, and its completion runs scoreAni, whose zero-length tween with a 2 s delay calls hideCoin.
 * hideCoin captures the screen and shows the buttons. Every path out of the panel goes through
 * clearBilling, which resets the slot's UI numbers and clears the message.
 */
using UnityEngine;
using Holoville.HOTween;

//	Message 基本window 操作:
///<summary>
/// Message 基本window 操作。
/// </summary>
public sealed class cs_ngui_message_billing : cs_ngui_base
{
	private GameObject _btn_enter;
	private GameObject _btn_x;

	// 追分插圖
	private Transform _billing_target;

	private double _bonus;		// 總金額
	private double _sbonus;		// 超倍
	private double _total_money;

	private cs_pachislot_score_texture bonusAni;
	private cs_pachislot_score_texture sbonusAni;
	private cs_pachislot_score_texture totalmoneyAni;
	
	/// 變換圖騰
	private UISprite changeTexture;
	//	----------
	//	函式定義
	//	----------
	public cs_ngui_message_billing(double bonus, double sbonus, double total_money) : base (true, false, null)
	{
		_prefabName  	= "message/panel_message_billing";
		_pixelPerfect	= false;

		_bonus 			= bonus;
		_sbonus 		= sbonus;
		_total_money 	= total_money;
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{
		// 按鈕
		_btn_enter = bindGameObject( "button_enter" );		// 確定
		_btn_x = bindGameObject( "button_x" );				// X


		_billing_target = bindGameObject("Billing_Plane").GetComponent<Transform>();
		// The plane starts 600 units up so the tween in playBillingAni can slide it down to y =
		// -14.
		_billing_target.transform.localPosition = (new Vector3(0, 600, 0));

		bonusAni 	= _panelGameObj.transform.Find("Billing_Plane/Base/Bonus").		GetComponent<cs_pachislot_score_texture>();
		sbonusAni 	= _panelGameObj.transform.Find("Billing_Plane/Base/S_Bonus").	GetComponent<cs_pachislot_score_texture>();
		totalmoneyAni = _panelGameObj.transform.Find("Billing_Plane/Base/Money").	GetComponent<cs_pachislot_score_texture>();

		bonusAni.init();
		sbonusAni.init();
		totalmoneyAni.init();

		bonusAni.showNumTexture(0);
		sbonusAni.showNumTexture(0);
		totalmoneyAni.showNumTexture(0);

		changeTexture = bindSprite("Billing_Plane/Base/Icon");

		// Both buttons stay hidden until hideCoin, so the panel cannot be closed or shared while
		// the counters roll.
		_btn_enter.SetActive(false);
		_btn_x.SetActive(false);

		setOrder(DefNguiOrder.MESSAGE);

		// In FULL mode the whole panel is shifted 200 units right and scaled 1.22 times on x and
		// y.
		if (cs_pachiSlot_main.getInstance.FULL == true)
		{
			_panelGameObj.transform.localPosition = new Vector3(200, 0, 0);
			_panelGameObj.transform.localScale = new Vector3(1.22f, 1.22f, 1f);
		}

		playBillingAni();
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType==NguiEventType.onClick) 
		{  	// 點擊事件

			if (e.fromGameObj.Equals(_btn_enter))  // 確定
			{

				cs_game_social gs = cs_main.getInstance.getCsGs;

				if (gs.isFacebookLogin() == false)
				{
				 	clearBilling();
					return true;
				}		
				// Without publish permission the panel stays open after the login request, and the
				// player must press enter again to post.
				if (gs.checkPublishPermissions() == true)
				{
					gs.postImageToSN();		
					clearBilling();
				}
				else
				{
					gs.LogInWithPublishPermissions();
				}
			}
			else if (e.fromGameObj.Equals(_btn_x)) 	// x
			{
				clearBilling();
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

	
	private void playBillingAni()
	{
		TweenParms parms = new TweenParms().Prop("localPosition", new Vector3(0, -14, 0));
		parms.OnStart(initIcon);
		parms.Ease(EaseType.Linear);
		// A 0.5 s delay plus a 0.5 s slide means the counters start about one second after
		// creation.
		parms.Delay(0.5f);
		parms.OnComplete(scoreAni);
		HOTween.To (_billing_target, 0.5f, parms);
	}

	private void initIcon()
	{
		int bonusIconNum = cs_pachiSlot_main.getInstance.BillingIcon;
		int randomNum;

		// A BillingIcon of 0 picks a random sprite from p1 to p5, because the integer Random.Range
		// excludes 6; any other value is used as given.
		if (bonusIconNum == 0) {
			randomNum = Random.Range (1, 6);
		} else {
			randomNum = bonusIconNum;
		}

		changeTexture.spriteName = "p" + randomNum;
		changeTexture.MakePixelPerfect ();
	}

	private void scoreAni()
	{
		float bonusTime = 0;
		float sbonusTime = 0;
		float maxTime = 1;
		float minTime = Random.Range(1.2f, 1.5f);

		// The smaller amount rolls for a fixed 1 s and the larger one for a random 1.2 to 1.5 s.
		// For example, bonus 100 and sbonus 300 give a diff of -200, so bonus takes 1 s and sbonus
		// takes about 1.3 s; equal amounts give bonus the random time.
		double diffNum = _bonus - _sbonus;

		if (diffNum < 0) {
			bonusTime = maxTime;
			sbonusTime = minTime;
		} else {
			bonusTime = minTime;
			sbonusTime = maxTime;
		}

		bonusAni.playScrollTexture(_bonus, bonusTime, true);
		sbonusAni.playScrollTexture(_sbonus, sbonusTime, true);

		totalmoneyAni.playScrollTexture(_total_money, 2f, true);

		// A zero-length tween to the position the plane already holds acts only as a 2 s timer
		// that calls hideCoin.
		TweenParms parms = new TweenParms().Prop("localPosition", new Vector3(0, -14, 0));
		parms.Ease(EaseType.Linear);
		parms.Delay(2f);
		parms.OnComplete(hideCoin);
		HOTween.To (_billing_target, 0f, parms);
	}

	private void clearBilling()
	{
		cs_pachiSlot_main.getInstance.clearUINum();
		cs_main.getInstance.getCsMM.clearMessage();
	}

	public void hideCoin()
	{
		cs_main.getInstance.getCsGs.screenPostImage();
		_btn_enter.SetActive(true);
		_btn_x.SetActive(true);
	}

	// End of class
}
