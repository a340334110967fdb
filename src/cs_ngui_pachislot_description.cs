using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pay table of a pachislot theme (the prefab named by the theme). Each reward of the theme's reward
/// data has a row "content/reward_{n}" (n from 1, in reward order) with the three symbols of the
/// combination and the normal, regular and super pays; the pays are shown for the current bet.
/// </summary>
public class cs_ngui_pachislot_description : cs_ngui_base
{
	GameObject _btn_close;

	// Reward number -> labels of its normal, regular and super pay.
	private Dictionary<int, UILabel[]> _pay_labels = new Dictionary<int, UILabel[]>();

	public cs_ngui_pachislot_description(string prefabName) : base(false, false)
	{
		_prefabName = "inGame/paytable/" + prefabName;
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_close = bindGameObject("Btn_close");
		visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType.Equals(NguiEventType.onClick) && e.fromGameObj.Equals(_btn_close))
		{
			visible = false;
		}
		return true;
	}

	/// <summary>
	/// Fills the rows with the symbols of each reward of the theme.
	/// </summary>
	public void createPachiSlotContent()
	{
		Dictionary<int, int[]> rewards = cs_xml_data.getInstance.getAllPachiSlotRewardData();
		if (rewards == null)
		{
			return;
		}
		List<int> keys = new List<int>(rewards.Keys);
		keys.Sort();
		_pay_labels.Clear();
		for (int i = 0; i < keys.Count; i++)
		{
			string row = string.Format("content/reward_{0}", i + 1);
			int[] icons = rewards[keys[i]];
			for (int j = 0; j < icons.Length && j < 3; j++)
			{
				bindSprite(row + "/icon_" + (j + 1)).spriteName = icons[j].ToString();
			}
			_pay_labels[keys[i]] = new UILabel[] {
				bindLabel(row + "/label_normal"),
				bindLabel(row + "/label_regular"),
				bindLabel(row + "/label_super")
			};
		}
	}

	/// <summary>
	/// Shows each reward's pays for the current bet (pay multiple x bet).
	/// </summary>
	public void setPayTableNumber()
	{
		Dictionary<int, int[]> pays = cs_xml_data.getInstance.getAllPachiSlotPayData();
		if (pays == null)
		{
			return;
		}
		double bet = cs_main.getInstance.getCsPachiSlot.BetData.BetNow;
		foreach (KeyValuePair<int, UILabel[]> item in _pay_labels)
		{
			if (!pays.ContainsKey(item.Key))
			{
				continue;
			}
			int[] pay = pays[item.Key];
			for (int i = 0; i < item.Value.Length && i < pay.Length; i++)
			{
				item.Value[i].text = GMethod.conversionCashPoint(pay[i] * bet, 3, ",");
			}
		}
	}
}
