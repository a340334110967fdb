/*
 * Runs a tab group in which each Combo entry pairs selected and deselected tab buttons, extra
 * objects and a page. SetPage shows the chosen entry's selected set and puts every other entry in
 * its deselected look. Clicks arrive through OnFenmeRelForwardMessage, which finds the entry
 * owning the clicked button and makes it the current page, and SetActive hides or restores all
 * pages.
 */
using UnityEngine;
using System;


/// <summary>
/// combo box, avabile with ngui new version
/// </summary>
public class UITagsCombo : MonoBehaviour
{
	
	[Serializable]
	public class Combo
	{
		public GameObject SelectedBtn;
		public GameObject DeselectBtn;
		public GameObject[] OtherSelected;
		public GameObject[] OtherDeselect;
		public GameObject Page;
	}
	
	/// <summary>
	/// Index into combo of the page shown; a value outside the array leaves every entry in its
	/// deselected look.
	/// </summary>
	public int nowpage;
	
	
	//===================================================
	public Combo[] combo ;
	
	void Start()
	{
		SetPage (nowpage);
	}
	
	protected bool OnFenmeRelForwardMessage(aNguiEvent e)
	{
		// Non-click events return false, and every click returns true, even when the sender
		// matches no entry and the page stays as it was.
		if( e.evnetType != NguiEventType.onClick )
			return false;
		
		for (int i = 0; i < combo.Length; i++) {
			if (e.fromGameObj == combo [i].SelectedBtn
				|| e.fromGameObj == combo [i].DeselectBtn) {
				nowpage = i;
				SetPage (nowpage);
				break;
			}							
		}
		return true;
	}

	
	void SetPage(int page)
	{
		for (int i = 0; i < combo.Length; i++)
		{
			if (i == page)			
			{
				// When one object serves as both buttons, its state is left alone, because the
				// second SetActive call would override the first.
				if (combo [i].SelectedBtn != combo [i].DeselectBtn)
				{
					combo [i].SelectedBtn.SetActive (true);
					combo [i].DeselectBtn.SetActive (false);
				}					
				
				foreach (var obj in combo[i].OtherSelected )
				{
					obj.SetActive (true);	
				}				

				foreach (var obj in combo[i].OtherDeselect )
				{
					obj.SetActive (false);	
				}
				combo [i].Page.SetActive (true);
			}
			else
			{
				if (combo [i].SelectedBtn != combo [i].DeselectBtn)
				{
					combo [i].SelectedBtn.SetActive (false);
					combo [i].DeselectBtn.SetActive (true);
				}									
				
				foreach (var obj in combo[i].OtherSelected )
				{
					obj.SetActive (false);	
				}				
				
				foreach (var obj in combo[i].OtherDeselect )
				{
					obj.SetActive (true);	
				}				
				
				combo [i].Page.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Hiding deactivates only the pages and leaves buttons and extras as they are; showing
	/// reapplies nowpage so that they match again.
	/// </summary>
	public void SetActive(bool isActive)
	{
		for (int i = 0; i < combo.Length; i++)
		{
			combo [i].Page.SetActive (isActive);
		}		
		if (isActive) {
			SetPage(nowpage);
		}
	}
}
