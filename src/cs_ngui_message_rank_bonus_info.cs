/*
 * Shows a closable list of the rank bonus tiers. V_Create binds the close button, fills the scroll
 * view with thirteen rows from the list_rank_bonus_info prefab and sets the message order.
 */
using UnityEngine;

public sealed class cs_ngui_message_rank_bonus_info : cs_ngui_base
{
	GameObject _btn_x;

	public cs_ngui_message_rank_bonus_info()
		:base(true, false, null)
	{
		_prefabName = "message/panel_message_rank_bonus_info";
		_pixelPerfect = false;
	}

	#region implement of cs_ngui_base
	protected override void V_Create()
	{
		_btn_x		= bindGameObject("button_x");
		createBonusList();
		setOrder(DefNguiOrder.MESSAGE);
	}

	/// <summary>
	/// Only a click on the close button is handled; any other event returns false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			if (e.fromGameObj.Equals (_btn_x)) {
				cs_main.getInstance.getCsMM.clearMessage();
				return true;
			}
		}

		return false;
	}
		
	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
	}
	#endregion

	void createBonusList()
	{
		GameObject scroll = bindGameObject("content/scroll_view_rank_bonus_info/content");
		
		GameObject clone = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_info");
		
		UILocalize ok		= bindGameObject("label(content)").GetComponent<UILocalize>();
		ok.key				= "771";
		ok.value			= GMethod.getLocalizeString ("771");
		
		// If the row prefab fails to load, the list stays empty.
		if (clone != null) {
			int offset = 0;
			// The index i runs from 13 down to 1 while offset counts up, placing each row 50 units
			// below the last: i 13 sits at y 0 and i 1 at y -600.
			for(int i=13;i>0;--i)
			{
				GameObject item			= (GameObject) GameObject.Instantiate(clone);
				item.transform.parent				= scroll.transform;
				item.transform.localScale			= clone.transform.localScale;
				item.transform.localPosition		= new Vector3(0.0f, -50*offset, -5.0f);
				item.transform.localRotation		= clone.transform.localRotation;
				
				// Even offsets hide the light bar, so rows alternate plain and lit, starting with
				// a plain first row.
				if(offset % 2 == 0)
				{
					item.transform.Find("sprite(light_bar)").gameObject.SetActive (false);
				}
				cs_rank_def.setRankBonusInfo(i, item);			
				offset++;
			}
		}		
	}
}
