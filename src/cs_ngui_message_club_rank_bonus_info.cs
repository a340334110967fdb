/*
 * Lists every club rank reward tier in a scrolling table under a localized note, and closes when X
 * is clicked. Rows are copies of a template prefab; if the prefab fails to load, the table stays
 * empty but the note is still set.
 */
using UnityEngine;

public sealed class cs_ngui_message_club_rank_bonus_info : cs_ngui_base
{
	private GameObject _btn_x;

	public cs_ngui_message_club_rank_bonus_info() : base( true, false, null )
	{
		_prefabName  	= "message/panel_message_rank_bonus_info";
		_pixelPerfect	= false;
	}

	protected override void V_Create()
	{
		_btn_x = bindGameObject( "button_x" );

		createBonusList();
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent( aNguiEvent e )
	{
		// Clicks other than X return false, whereas most other message panels report every click
		// as handled.
		if( e.evnetType == NguiEventType.onClick && e.fromGameObj.Equals( _btn_x ) )
		{
			cs_main.getInstance.getCsMM.clearMessage();

			return true;
		}

		return false;
	} // V_OnNguiWndEvent


	protected override void V_postVisible( bool isVisible )
	{
	}

	protected override void V_Destroy()
	{
	} // V_Destroy

	private void createBonusList()
	{
		GameObject content = bindGameObject( "content/scroll_view_rank_bonus_info/content" );

		GameObject templatePrefabObj = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_info");
		
		UILocalize explanation = bindGameObject ("label(content)").GetComponent<UILocalize> ();
		explanation.key = "24055";		// 請盡速兌換你的排名獎勵 V1.7
		explanation.value = GMethod.getLocalizeString ( "24055");		// 請盡速兌換你的排名獎勵 V1.7

		if (templatePrefabObj != null)			// 讀取成功
		{
			int rewardSize = cs_rank_def.getRewardListCount();
			
			for (int i = 0;i<rewardSize;i++)
			{
				GameObject uiObj = GameObject.Instantiate(templatePrefabObj) as GameObject;
				
				uiObj.transform.parent 		 = content.transform;
				uiObj.transform.localScale 	 = templatePrefabObj.transform.localScale;
				// Rows keep the template's scale and sit 50 units apart from y = 0, at z = -5.
				uiObj.transform.localPosition= new Vector3(0, -50 * i, -5);
				uiObj.transform.localRotation= templatePrefabObj.transform.localRotation;

				// Hiding the light bar on even rows makes the table alternate between plain and
				// lit rows.
				if( i % 2 == 0 )
				{
					uiObj.transform.Find( "sprite(light_bar)" ).gameObject.SetActive( false );
				}

				cs_rank_def.setClubRankBonusInfo( i, uiObj );
			}
		}
	}
}
