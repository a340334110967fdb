/*
 * Shows the free-spin count and total win in a dialog that drops in from above with a three-step
 * bounce tween. Buttons respond only after the bounce completes. When the bounce ends,
 * onAnimFinish triggers screenPostImage and reports checkAutoSpinSkipMsg(4, true) to whichever
 * slot or classic main instance exists. Any button press calls rejectAutoSpinSkip, which reports
 * false instead and turns checkAutoSpinSkip into a no-op. Closing, whether from a button or from
 * checkAutoSpinSkip, sends action 9 and then clears the message.
 */
using UnityEngine;
using System;

public sealed class cs_ngui_message_FreeSpinEnd : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
	GameObject _btn_enter;
	GameObject _btn_share;

	UILabel _label_num;
	UILabel _label_win;


	int _num;
	double _win;

	private int _count = 0;
	private bool isAnimFinish = false;
	/// <summary>
	/// Two groups of 9 sprites: indexes 0 to 8 come from Group1Light and 9 to 17 from Group2Light,
	/// both numbered 0 to 8 by child name.
	/// </summary>
	private UISprite[] _onOffLight    = new UISprite[ 18 ];
	private UISprite[] _offOnLight    = new UISprite[ 18 ];

	private bool _can_autospin_skip = true;

	public cs_ngui_message_FreeSpinEnd( int num, double win, bool isBundlePrefab = false, GameObject panelPrefab = null ) : base(  true, isBundlePrefab, panelPrefab )
	{
		_prefabName = "message/panel_message_FreeSpinEnd";
		_pixelPerfect = false;
		_num = num;
		_win = win;
	}
	
	protected override void V_Create()
	{
		_btn_enter =  bindGameObject("button_enter");
		_btn_share =  bindGameObject("button_share");
		
		_label_num = bindLabel("label_num");
		_label_num.text = _num.ToString();
		
		_label_win = bindLabel("label_win");
		_label_win.text = GMethod.conversionCashPoint(_win, 3, ",");
		
		// The light sprites are bound only when cs_main's PanelFreeSpinEnd is null; otherwise both
		// arrays keep null entries.
		if (cs_main.getInstance.PanelFreeSpinEnd == null) {
			// Length / 2 is 9, so i runs from 0 to 8 and i + 9 fills the second half. The OnOff
			// lights start at alpha 0.
			for( int i=0 ; i<(_onOffLight.Length/2) ; ++i )
			{
				_onOffLight[i] = bindSprite("Group1Light/OnOffLight"+ i.ToString());
				_onOffLight[i].alpha = 0;
				_onOffLight[i+9] = bindSprite("Group2Light/OnOffLight"+ i.ToString());
				_onOffLight[i+9].alpha = 0;
			}	
			
			for( int i=0 ; i<(_offOnLight.Length/2) ; ++i )
			{
				_offOnLight[i] = bindSprite("Group1Light/OffOnLight"+ i.ToString());
				_offOnLight[i+9] = bindSprite("Group2Light/OffOnLight"+ i.ToString());
			}
		}
		float pos_x = _panelGameObj.transform.localPosition.x;
		float pos_z = _panelGameObj.transform.localPosition.z;
		// The panel starts at y = 1000 and keeps its x and z. It then tweens to -40 over 0.4 s,
		// overshoots to 50 over 0.15 s and settles at 0 over 0.2 s, for 0.75 s in total.
		_panelGameObj.transform.localPosition = new Vector3 ( pos_x, 1000, pos_z );

		Holoville.HOTween.Sequence sequence0 = new Holoville.HOTween.Sequence (new Holoville.HOTween.SequenceParms ());
		sequence0.Append( Holoville.HOTween.HOTween.To (
			_panelGameObj.transform, 
			0.4f, 
			new Holoville.HOTween.TweenParms()
				.Prop ("localPosition", new Vector3 ( pos_x, -40f, pos_z ))
				.Ease( Holoville.HOTween.EaseType.Linear )
			)
		);

		sequence0.Append( Holoville.HOTween.HOTween.To (
			_panelGameObj.transform, 
			0.15f, 
			new Holoville.HOTween.TweenParms()
			.Prop ("localPosition", new Vector3 ( pos_x, 50f, pos_z ))
			.Ease( Holoville.HOTween.EaseType.Linear )
			)
		);

		sequence0.Append( Holoville.HOTween.HOTween.To (
			_panelGameObj.transform, 
			0.2f, 
			new Holoville.HOTween.TweenParms()
			.Prop ("localPosition", new Vector3 ( pos_x, 0, pos_z ))
			.Ease( Holoville.HOTween.EaseType.Linear )
			.OnComplete( onAnimFinish )
			)
		);

		sequence0.Play();



		// Clicks stay locked until onAnimFinish sets this flag at the end of the last tween step.
		isAnimFinish = false;
		
		setOrder(DefNguiOrder.MESSAGE);
	}
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if( e.evnetType == NguiEventType.onClick)
		{
			// Returns false while the bounce is running, so early clicks are not consumed by this
			// dialog.
			if( isAnimFinish == false )
				return false;
			
			if( e.fromGameObj.Equals(_btn_enter))
			{
				rejectAutoSpinSkip();
				clearFreeSpinEnd();
			}
			else if( e.fromGameObj.Equals(_btn_share))
			{
				rejectAutoSpinSkip();
				// Without a Facebook login, the dialog just closes. With publish permission, it
				// posts the image and closes. Otherwise it asks to log in with publish permissions
				// and stays open.
				cs_game_social _csgs = cs_main.getInstance.getCsGs;
				
				if( _csgs.isFacebookLogin() == false ){
					clearFreeSpinEnd();
					return true;
				}
				
				if( _csgs.checkPublishPermissions() == true ){
					_csgs.postImageToSN();
					clearFreeSpinEnd();
				}
				else{
					_csgs.LogInWithPublishPermissions();
				}
			}
			return true;
		}
		return false;
	}
	
	protected override void V_postVisible(bool isVisible)
	{
	}
	
	
	void onAnimFinish()
	{
		cs_main.getInstance.getCsGs.screenPostImage();

		isAnimFinish = true;
		
		if( cs_slot_main.getInstance != null )
			cs_slot_main.getInstance.checkAutoSpinSkipMsg( 4, true );
		
		if( cs_classic_main.getInstance != null )
			cs_classic_main.getInstance.checkAutoSpinSkipMsg( 4, true );
	}

	void clearFreeSpinEnd()
	{
		cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		cs_main.getInstance.getCsMM.clearMessage();
	}

	public void rejectAutoSpinSkip() {
		_can_autospin_skip = false;

		if( cs_slot_main.getInstance != null )
			cs_slot_main.getInstance.checkAutoSpinSkipMsg( 4, false );
		
		if( cs_classic_main.getInstance != null )
			cs_classic_main.getInstance.checkAutoSpinSkipMsg( 4, false );
		
	}

	/// <summary>
	/// Closes the dialog only if no button has been pressed yet; after rejectAutoSpinSkip this does
	/// nothing.
	/// </summary>
	public void checkAutoSpinSkip() {
		if( !_can_autospin_skip ) 
			return;

		clearFreeSpinEnd();
	}
}
