using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Paytable window of the slot, classic, nine-square, Mario and scratch games. It is hidden after
/// creation and shown by the game's paytable button. The content pages are the "page_" children of
/// "content", in their order, flipped with the arrow buttons; the machine's symbols are copied from
/// its plate into content/symbol_1 .. symbol_N, and a machine's own rule page from its asset bundle
/// is added as the last page.
/// </summary>
public class cs_ngui_paytable : cs_ngui_base
{
	private GameObject _btn_close;
	private GameObject _btn_prev;
	private GameObject _btn_next;
	private GameObject _content;
	private UILabel _label_title;
	private UILabel _label_page;

	private int _cur_pageID;

	public cs_ngui_paytable(string prefab_name) : base(false, false)
	{
		_prefabName = "inGame/paytable/" + prefab_name;
		_pixelPerfect = false;
	}

	protected override void V_Create()
	{
		_btn_close = bindGameObject("button_close");
		_btn_prev = bindGameObject("button_prev");
		_btn_next = bindGameObject("button_next");
		_content = bindGameObject("content");
		_label_title = bindLabel("label_title");
		_label_page = bindLabel("label_page");

		setOrder(DefNguiOrder.PAYTABLE);

		ToPage(0);
		visible = false;
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_close))
			{
				visible = false;
			}
			else if (e.fromGameObj.Equals(_btn_prev))
			{
				ToPage(_cur_pageID - 1);
			}
			else if (e.fromGameObj.Equals(_btn_next))
			{
				ToPage(_cur_pageID + 1);
			}
			// Every click inside the window is consumed, so it does not reach the game behind.
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		// Every opening starts on the first page.
		if (isVisible)
		{
			ToPage(0);
		}
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_Destroy()
	{
	}

	#region 內容
	/// <summary>
	/// Slot and classic paytable: the machine's name and its symbols.
	/// </summary>
	public void creatContent(int slot_id, GameObject plate)
	{
		setTitle(slot_id);
		createSymbols(slot_id, plate);
		ToPage(0);
	}

	/// <summary>
	/// Mario paytable; the prefab chosen by Mario type already holds its pages.
	/// </summary>
	public void creatContent(int mario_type)
	{
		ToPage(0);
	}

	public void creatSlotScatterContent(int slot_id, GameObject plate, GameObject paytable)
	{
		creatContent(slot_id, plate);
		addRulePage(paytable);
	}

	public void creatSlotScatterContent2(int slot_id, GameObject plate, GameObject paytable)
	{
		creatSlotScatterContent(slot_id, plate, paytable);
	}

	public void creatSlotScatterContent3(int slot_id, GameObject plate, GameObject paytable)
	{
		creatSlotScatterContent(slot_id, plate, paytable);
	}

	/// <summary>
	/// Medusa machines; one of them has no rule page of its own (paytable null).
	/// </summary>
	public void creatContentMedusa(int slot_id, GameObject plate, GameObject paytable)
	{
		creatContent(slot_id, plate);
		if (paytable != null)
		{
			addRulePage(paytable);
		}
	}

	public void creatItalianContent(int slot_id, GameObject plate, GameObject paytable)
	{
		creatSlotScatterContent(slot_id, plate, paytable);
	}

	public void createNineSquareContent(int slot_id, GameObject prize, GameObject plate)
	{
		creatContent(slot_id, plate);
	}

	/// <summary>
	/// Classic machines: called again after the machine's data is loaded, so the name is set anew.
	/// </summary>
	public void updateClassicInfo(int slot_id)
	{
		setTitle(slot_id);
	}

	public void createScratchContent(int scratch_id, scratchInGameData data, uint bet)
	{
		updateScratchContent(scratch_id, data, bet);
		ToPage(0);
	}

	/// <summary>
	/// The prizes of the card at the current stake: content/label_prize_1 .. N.
	/// </summary>
	public void updateScratchContent(int scratch_id, scratchInGameData data, uint bet)
	{
		ScratchBetData betData = data.getBetData(bet);
		if (betData == null)
		{
			return;
		}
		for (int i = 0; i < betData.scratchPrize.Length; i++)
		{
			_content.transform.Find("label_prize_" + (i + 1)).GetComponent<UILabel>().text = GMethod.conversionCashPoint(betData.scratchPrize[i], 3, ",");
		}
	}

	private void setTitle(int slot_id)
	{
		_label_title.text = cs_xml_data.getInstance.getSlotsFullGameNameBySlotsDataID(slot_id);
	}

	/// <summary>
	/// One copy of the plate for each symbol, showing that symbol (frame symbol - 1 of "slot", as
	/// the reels show it).
	/// </summary>
	private void createSymbols(int slot_id, GameObject plate)
	{
		cs_slots_data_xml slotData = cs_xml_data.getInstance.getSlotData(slot_id);
		if (slotData == null)
		{
			return;
		}
		for (int symbol = 1; symbol <= slotData.getSymbolTypeNum; symbol++)
		{
			Transform anchor = _content.transform.Find("symbol_" + symbol);
			GameObject icon = GameObject.Instantiate(plate) as GameObject;
			icon.transform.parent = anchor;
			icon.transform.localScale = plate.transform.localScale;
			icon.transform.localPosition = Vector3.zero;
			icon.GetComponent<PackedSprite>().SetFrame("slot", symbol - 1);
		}
	}

	/// <summary>
	/// The machine's rule page from its asset bundle becomes the last page.
	/// </summary>
	private void addRulePage(GameObject paytable)
	{
		GameObject page = GameObject.Instantiate(paytable) as GameObject;
		page.name = "page_rule";
		page.transform.parent = _content.transform;
		page.transform.localScale = paytable.transform.localScale;
		page.transform.localPosition = Vector3.zero;
		page.SetActive(false);
	}
	#endregion

	#region 翻頁
	/// <summary>
	/// The pages in their order under "content".
	/// </summary>
	private List<GameObject> getPages()
	{
		List<GameObject> pages = new List<GameObject>();
		foreach (Transform child in _content.transform)
		{
			if (child.name.StartsWith("page_"))
			{
				pages.Add(child.gameObject);
			}
		}
		return pages;
	}

	/// <summary>
	/// Shows one page, the first or last when the number is out of range.
	/// </summary>
	private void ToPage(int page)
	{
		List<GameObject> pages = getPages();
		_cur_pageID = Mathf.Clamp(page, 0, Mathf.Max(pages.Count - 1, 0));
		for (int i = 0; i < pages.Count; i++)
		{
			pages[i].SetActive(i == _cur_pageID);
		}
		_btn_prev.SetActive(_cur_pageID > 0);
		_btn_next.SetActive(_cur_pageID < pages.Count - 1);
		_label_page.text = string.Format("{0}/{1}", _cur_pageID + 1, Mathf.Max(pages.Count, 1));
	}
	#endregion
}
