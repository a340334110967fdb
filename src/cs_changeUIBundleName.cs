/*
 * On Awake, looks up the slot for the player's current bet and, when that slot has a known atlas
 * name, points the attached UISprite_MultiLang at that atlas. Start then destroys this component,
 * so the swap runs once per object.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_changeUIBundleName : MonoBehaviour {
	
	#region Unity lifecycle
	
	private void Awake()
	{
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID (bet_id);
		string slot_name = string.Empty;
		
		
		UISprite_MultiLang ms = gameObject.GetComponent<UISprite_MultiLang>();
		
		// A slot ID of zero or less, or a missing sprite component, leaves the atlas untouched.
		if(slot_id > 0 && ms != null)
		{
			slot_name = whichUIBundleName(slot_id);
			if (!string.IsNullOrEmpty(slot_name))
				ms.atlas_name = slot_name;
		}
	}
	
	private void Start () {
		// Destroy(this) removes only this component; the game object stays.
		Destroy(this);
	}
	
	#endregion Unity lifecycle
	#region private method
	
	/// <summary>
	/// Slot IDs without a case return an empty string, which Awake treats as keeping the current
	/// atlas.
	/// </summary>
	private string whichUIBundleName(int _slotID)
	{
		string newname = string.Empty;
		switch (_slotID)
		{
		case 33:
			newname ="_nineSquare_2dui";
			break;
		case 45:
			newname ="_nineSquare_mahjong_2dui";
			break;
		case 57:
			newname ="_nineSquare_xiyouji_2dui";
			break;
		case 59:
			newname ="_nineSquare_pili_2dui";
			break;
		case 67:
			newname ="_nineSquare_luckydiner_2dui";
			break;
		case 85:
			newname ="_nineSquare_sherlock_2dui";
			break;
		case 97:
			newname =  "_nine_square_loykrathong_2dui";
			break;
		case 64:
			newname = "_pachislot_billing_atlas";
			break;
		case 73:
			newname = "_pachislot_billing_pili";
			break;
		}
		return newname;
	}
	
	#endregion
}
