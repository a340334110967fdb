/*
 * Shows the club-unlock notice at MESSAGE order; OK clears the message, and every other click is
 * reported as handled without closing.
 */
using UnityEngine;

public sealed class cs_ngui_message_club_unlock : cs_ngui_base
{
	private GameObject _btn_ok;

	public cs_ngui_message_club_unlock() : base( true, false, null )
	{
		_prefabName		= "message/panel_message_club_unlock";

		_pixelPerfect	= false;
	}

	/**
	 * Create
	 */
	override protected void V_Create()
	{
		_btn_ok = bindGameObject( "button_ok" );
		setOrder(DefNguiOrder.MESSAGE);
	} // V_Create

	override protected bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if (e.evnetType == NguiEventType.onClick) 
		{  	// 點擊事件
			if( e.fromGameObj.Equals( _btn_ok ) )
			{
				cs_main.getInstance.getCsMM.clearMessage();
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
	}
} // end class
