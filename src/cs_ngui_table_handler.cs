/*
 * Configures one slot-table entry of an NGUI list from a TableState. SetInfo first sets the
 * button's Background icon and the VIP badge, then shows or hides the lock, unlock-level,
 * download, progress and coming-soon widgets according to the table state. The static helpers load
 * the atlas and sprite for slot icons and VIP badges and can be called without an instance.
 * createNumber draws the required unlock level as one instantiated digit sprite per digit under
 * sprite_unlock_info.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cs_ngui_table_handler : MonoBehaviour
{
	public int _betID = 0;
	public GameObject button;
	public GameObject btn_download;
	public UILabel progress;
	public GameObject obj_lock;
	public GameObject unlock_info;
	public GameObject sprite_unlock_info;
	
	public UISprite fill;

	[Header("標籤")]
	public GameObject sp_new;
	public GameObject sp_activies;   //活動
	public GameObject sp_comingsoon; //及將推出
	public GameObject sp_viplevel;
	
	protected int VIPROOM_SPACE = 999999;

	//設定資訊
	public void SetInfo(TableState info)
	{
		setBackgroundSprite(info);

		sp_new.SetActive(false);
		sp_activies.SetActive(false);
		// Whether the VIP badge is shown depends on the slot ID, but its sprite depends on the VIP
		// level of the bet ID. When that level is 0 or below, the badge keeps whatever sprite it
		// had before.
		int vipSlot=cs_xml_data.getInstance.isVipSlot(info.nSlotID);
		sp_viplevel.SetActive(vipSlot>0);

		int vipRoom= cs_xml_data.getInstance.getSlotsVipLevel(info.nBetID);
		if(vipRoom>0){
			setTopVipLabel(sp_viplevel.GetComponent<UISprite>(),vipRoom);
		}

		// Each case sets every state widget explicitly, so the entry can be reused when its state
		// changes. A state without a case leaves all of them as they were.
		switch (info.state)
		{
		case eTableState.open:
			obj_lock.SetActive(false);
			unlock_info.SetActive(false);
			btn_download.SetActive(false);
			sp_comingsoon.SetActive(false);
			progress.gameObject.SetActive(false);
			fill.gameObject.SetActive(false);
			button.GetComponent<UIButton>().isEnabled = true;
			break;
		case eTableState.lvlocked:
			obj_lock.SetActive(true);
			unlock_info.SetActive(true);
			createNumber("share_no_num",info.slotInfo.getLevel,-1,sprite_unlock_info,8);
			btn_download.SetActive(false);
			sp_comingsoon.SetActive(false);
			progress.gameObject.SetActive(false);
			fill.gameObject.SetActive(false);
			button.GetComponent<UIButton>().isEnabled = false;
			break;
		// A VIP-locked entry keeps its button enabled, while a level-locked entry disables it.
		case eTableState.viplocked:
			obj_lock.SetActive(true);
			unlock_info.SetActive(false);
			btn_download.SetActive(false);
			sp_comingsoon.SetActive(false);
			progress.gameObject.SetActive(false);
			fill.gameObject.SetActive(false);
			button.GetComponent<UIButton>().isEnabled = true;
			break;
		case eTableState.downloading:
			obj_lock.SetActive(false);
			unlock_info.SetActive(false);
			btn_download.SetActive(true);
			sp_comingsoon.SetActive(false);
			progress.gameObject.SetActive(true);
			// For example, a Progress of 45 shows "45%" and fills the bar to 0.45.
			progress.text = info.Progress + "%";
			fill.gameObject.SetActive(true);
			fill.fillAmount = info.Progress / 100f;
			button.GetComponent<UIButton>().isEnabled = false;
			break;
		case eTableState.canDownload:
			obj_lock.SetActive(false);
			unlock_info.SetActive(false);
			btn_download.SetActive(true);
			sp_comingsoon.SetActive(false);
			progress.gameObject.SetActive(false);
			fill.gameObject.SetActive(true);
			fill.fillAmount = 1;
			button.GetComponent<UIButton>().isEnabled = false;
			break;
		case eTableState.comingsoon:
			obj_lock.SetActive(false);
			unlock_info.SetActive(false);
			btn_download.SetActive(false);
			sp_comingsoon.SetActive(true);
			progress.gameObject.SetActive(false);
			fill.gameObject.SetActive(false);
			button.GetComponent<UIButton>().isEnabled = false;
			break;
		default:
			break;
		}

	}


	/// <summary>
	/// Requires the button to have a child named Background that carries a UISprite.
	/// </summary>
	void setBackgroundSprite(TableState info)
	{
		Transform b=button.transform.Find("Background");
		UISprite sp = b.GetComponent<UISprite>();
		setBackgroundSprite(sp, info.slotInfo);
	}


	/// <summary>
	/// 設定背景圖樣
	/// </summary>
	/// <param name="sp">Sp.</param>
	/// <param name="slotID">Slot I.</param>
	public static void setBackgroundSprite(UISprite sp,int slotID)
	{
		cs_slots_data_xml info = cs_xml_data.getInstance.getSlotData(slotID);
		setBackgroundSprite(sp, info);
	}

	public static void setTopVipLabel(UISprite sp,int vipLv){
		// A level of -1 is treated as level 1. Level 2, for example, selects the sprite
		// "vip_icon_17".
		if(vipLv==-1){
			vipLv=1;
		}
		if (sp == null)
			return;
		string atlasName = "_share_2dui";
		string spriteName = "vip_icon_"+(15+vipLv);
		UIAtlas atlas = ResourcesBundleLoader.Load("_atlas/"+atlasName, typeof(UIAtlas)) as UIAtlas;
		sp.atlas = atlas;
		sp.spriteName = spriteName;
	}


	public static void setBackgroundSprite(UISprite sp, cs_slots_data_xml info)
	{
		if (info == null)
			return;
		if (sp == null)
			return;

		string atlasName = "_icon_2dui";
		// Slot IDs above 64 use the second icon atlas. For example, ID 70 loads
		// "_atlas/_icon2_2dui".
		if (info.getID > 64)
			atlasName = "_icon2_2dui";

		string spriteName = "icon_" + info.getThemeName;

		UIAtlas atlas = ResourcesBundleLoader.Load("_atlas/"+atlasName, typeof(UIAtlas)) as UIAtlas;
		sp.atlas = atlas;
		sp.spriteName = spriteName;



		// If the theme sprite is not in the chosen atlas, the icon falls back to "icon_unknow"
		// from the first atlas.
		if (sp.GetAtlasSprite () == null) {
			atlasName = "_icon_2dui";
			atlas = ResourcesBundleLoader.Load("_atlas/"+atlasName, typeof(UIAtlas)) as UIAtlas;
			sp.atlas = atlas;
			sp.spriteName = "icon_unknow";
		}
	}
	/// <summary>
	/// 建立數字
	/// </summary>
	/// <param name="num_name">Number sprite perfix name.</param>
	/// <param name="num">那個數 填入欲顯示的數字</param>
	/// <param name="offset_x">offset_x數值間的間距</param>
	/// <param name="parent">Parent.</param>
	protected void createNumber(string num_name, int num, float offset_x, GameObject parent, int depth = 0)
	{
		GameObject prefab = null;
		string path = "_prefab/ngui/number/" + num_name;

		prefab = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

		if (prefab == null) {
			Debug.LogError(string.Format("missing prefab: {0}", path));
			return;
		}
		
		// A missing prefab is logged before the negative check, but negative numbers draw nothing.
		// Zero still yields one digit because the loop below runs at least once.
		if (num < 0)
			return;
		
		List<int> digits = new List<int>();
		int _num = num;
		int count = 0;
		
		//分解數字
		while(true){
			// Digits are stored least significant first, so 25 becomes [5, 2].
			digits.Add(_num % 10);
			_num /= 10;
			count++;
			
			if (_num == 0)
				break;
		}
		
		//正中央位置
		int center = count / 2;
		float px = prefab.GetComponent<UIWidget>().width;
		float pos_x;
		
		//確認個數
		if (count % 2 == 0) {
			pos_x = offset_x / 2 + px * (center - 1) + offset_x * (center - 1) + px / 2;
		}else {
			pos_x = px / 2 + px * (center - 1) + offset_x * center + px / 2;
		}      
		
		for(int i = 0; i < count; i++)
		{
			GameObject go = Instantiate(prefab) as GameObject;
			
			go.transform.parent = parent.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = new Vector3 (pos_x, prefab.transform.localPosition.y, prefab.transform.localPosition.z);
			go.transform.localRotation = prefab.transform.localRotation;
			
			go.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", num_name, digits[i]);
			go.GetComponent<UISprite>().depth = depth;
			// Each following digit is placed further left by px plus offset_x. The units digit is
			// therefore rightmost, and 25 puts 5 at 9.5 and 2 at -9.5.
			pos_x -= offset_x + px;
		}
	}
}
