/*
 * Shows the winnings at the end of a fever round in a panel that drops in from above and bounces
 * into place. Machine ID 85 uses another prefab and also shows a count. Clicks are ignored until
 * the drop finishes; onAnimFinish then captures the screen and reports to the nine-square main,
 * when one exists. Every close path, whether enter, share or an auto-spin skip, goes through
 * clearFreeSpinEnd, which sends action 9 and clears the message. checkAutoSpinSkip closes the
 * panel unless rejectAutoSpinSkip was called first.
 */
using UnityEngine;
using Holoville.HOTween;

//	Message 基本window 操作:
///<summary>
/// Message 基本window 操作。
/// </summary>
public sealed class cs_ngui_message_feverEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
	private GameObject	_btn_enter;
	private GameObject	_btn_share;
	private UILabel		_label_win;
	private UILabel		_label_count;
	private double		_win;
	private int			_count;
	private bool		isAnimFinish;

	private bool            _can_autospin_skip = true;
	/// <summary>
	/// Read once, at construction, from the current machine; it picks the prefab and decides
	/// whether label_count is bound.
	/// </summary>
	private int             _id = cs_main.getInstance.getCsNSc.MachineID;
	//	----------
	//	函式定義
	//	----------
	public cs_ngui_message_feverEnd(double win, int count = 0) : base (true, false, null)
	{
		if(_id==85){
			_prefabName		= "message/panel_message_sherlockFreeSpinEnd";
			
			_pixelPerfect	= false;
		}else{
			_prefabName		= "message/panel_message_feverEnd";
			
			_pixelPerfect	= false;
		}
		_win			= win;
		_count			= count;
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{ 
		// 按鈕
		_btn_enter	= bindGameObject( "button_enter" );		// 確定按鈕
		_btn_share	= bindGameObject( "button_share" );		// 分享按鈕
		_label_win	= bindLabel("label_win");				// 得獎數
		_label_win.text = GMethod.conversionCashPoint(_win, 3, ",");

		if(_id==85){
			_label_count= bindLabel("label_count");			// 得獎數
			_label_count.text = GMethod.conversionCashPoint((double)_count, 3, ",");
		}

		// Y座標變更為由上往下彈出
		float localPosX = _panelGameObj.transform.localPosition.x;
		float localPosZ = _panelGameObj.transform.localPosition.z;
		// The drop runs from y = 1000 to -40 in 0.4 s, bounces up to 50 in 0.15 s and settles at 0
		// in 0.2 s, 0.75 s in all, keeping x and z.
		_panelGameObj.transform.localPosition = new Vector3(localPosX, 1000, localPosZ);
		
		// 跳出動畫
		Sequence messageShot = new Sequence(new SequenceParms());
		messageShot.Append(HOTween.To(_panelGameObj.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(localPosX, -40, localPosZ)).Ease(EaseType.Linear)));
		messageShot.Append(HOTween.To(_panelGameObj.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(localPosX, 50, localPosZ)).Ease(EaseType.Linear)));
		messageShot.Append(HOTween.To(_panelGameObj.transform, 0.2f, new TweenParms().Prop("localPosition", new Vector3(localPosX, 0, localPosZ)).Ease(EaseType.Linear).OnComplete(onAnimFinish)));
		messageShot.Play();
		
		// Clicks stay blocked until onAnimFinish sets this flag to true.
		isAnimFinish = false;

		int betId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotId = cs_xml_data.getInstance.getSlotID( betId );
		// The title icon is the child under Fever named by the slot ID; a missing icon is only
		// logged, and only when GameConfig.DEBUG is set.
		GameObject feverIcon = bindGameObject( "Fever/" + slotId );
		if( feverIcon != null )
		{
			feverIcon.SetActive( true );
		}
		else if( GameConfig.DEBUG )
		{
			UnityEngine.Debug.LogWarning( "3x3 fever結束訊息，沒有title icon, slotID = " + slotId );
		}

		setOrder(DefNguiOrder.MESSAGE);
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType==NguiEventType.onClick)
		{
			// Early clicks return false rather than being consumed, so buttons cannot close the
			// panel during the drop.
			if (!isAnimFinish) {
				return false;
			}

			if( e.fromGameObj.Equals( _btn_enter ) )
			{
				clearFreeSpinEnd();
			}
			else if( e.fromGameObj.Equals(_btn_share) )
			{
				cs_game_social gs = cs_main.getInstance.getCsGs;
				
				if (gs.isFacebookLogin() == false)
				{
					clearFreeSpinEnd();
					return true;
				}		
				// Without publish permission the panel stays open after the login request, and
				// share must be pressed again.
				if (gs.checkPublishPermissions() == true)
				{
					gs.postImageToSN();		
					clearFreeSpinEnd();
				}
				else
				{
					gs.LogInWithPublishPermissions();
				}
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

	private void onAnimFinish()
	{
		Debug.LogWarning("動畫完成");
		cs_main.getInstance.getCsGs.screenPostImage();
		isAnimFinish = true;

        // Passes the same id 5 with true that rejectAutoSpinSkip passes with false.
        if (cs_nineSquare_main.getInstance != null) {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5,true);
        }
	}

	private void clearFreeSpinEnd()
	{
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		cs_main.getInstance.getCsMM.clearMessage();
	}

    #region cs_ngui_message_autospinskip_interface
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(5, false);
        }
    }

    public void checkAutoSpinSkip()
    {
        // Once rejected, an auto-spin skip no longer closes the panel; only the buttons do.
        if (!_can_autospin_skip)
            return;
        
        clearFreeSpinEnd();
    }
    #endregion
} // end class
