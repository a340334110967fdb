/*
 * Drives a blackjack help panel with five sections, each pairing a tab button, a content page in a
 * scroll list and a title. V_Create binds the objects from the prefab and calls Init, which leaves
 * the objective section shown. Clicks on the second copy of a tab button reach one of five
 * open…Common methods. Each of these shows one highlight button, page and title, hides the others
 * and resets the scroll. open and close scale and slide the whole panel with HOTween and also set
 * the size of a shared label font.
 */
using System;
using System.Collections;
using UnityEngine;

using GameStateMachine;
using Holoville.HOTween;

public class cs_ngui_blackjack_description : cs_ngui_base {

	private GameObject _btn_close;
	private GameObject _List_description;
	private UIScrollView _list_Draggable;
	private UIScrollBar _list_ScrollBar;
  /// <summary>
  /// Two copies per tab: index 0 is the highlight shown while its section is selected, and index 1
  /// is the button whose click opens the section.
  /// </summary>
  private GameObject[] _btn_ad = new GameObject[2];
  private GameObject[] _btn_cardvalues = new GameObject[2];
  private GameObject[] _btn_objective = new GameObject[2];
  private GameObject[] _btn_rule = new GameObject[2];
  private GameObject[] _btn_scoring = new GameObject[2];
  /// <summary>
  /// Content pages by section: objective 0, card values 1, scoring 2, rule 3, ad 4; _Title uses the
  /// same indexes.
  /// </summary>
  private GameObject[] _listCommon = new GameObject[5];
	private GameObject[] _Title = new GameObject[5];

	public cs_ngui_blackjack_description():base(false,false,null){
		_prefabName = "inGameBlackJack/panel_blackjack_description";
		_pixelPerfect = false;
		
		// Subscribes to the game-state subject; its notifications reach V_OnNguiBridge, which does
		// nothing with them.
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create(){
		// Prefab objects carry one-based suffixes, so index 0 binds ..._type1 and index 1 binds
		// ..._type2.
		for (int i = 0; i < 2; ++i) {
			_btn_ad[i]		= bindGameObject("btn_ad_type" + (i +1));
			_btn_cardvalues[i] =bindGameObject("btn_cardvalues_type"+ (i +1));
			_btn_objective[i]	= bindGameObject("btn_objective_type" + (i +1));
			_btn_rule[i] = bindGameObject("btn_rule_type"+ (i +1));
			_btn_scoring[i] = bindGameObject("btn_scoring_type"+ (i +1));
		}
			
		_btn_close = bindGameObject ("Btn_close");

		_List_description = bindGameObject("List_description");
		_list_Draggable = _List_description.GetComponent<UIScrollView>();
		_list_ScrollBar = bindGameObject("Scroll_btn_bar").GetComponent<UIScrollBar>();
		
		for (int i = 0; i < _listCommon.Length; ++i) {
			// Pages are found under the list's own transform, e.g. index 0 reads
			// content/Content_1.
			_listCommon[i] = _List_description.transform.Find("content/Content_" + (i+1)).gameObject;
			_Title[i] = bindGameObject("Title/Title_"+ (i+1));
		}
		// Init reads the arrays filled above, so it must run after the bindings.
		Init();
	}
	
	protected override Boolean V_OnNguiWndEvent(aNguiEvent e){
		if(e.evnetType == NguiEventType.onClick){
			// The click sound plays for every click on this panel, even one that matches none of
			// the buttons below.
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format("bonus_{0}",1), false);
			if(e.fromGameObj.Equals(_btn_close)){
				close();
			}
			if(e.fromGameObj.Equals(_btn_ad[1])){
				openAdCommon();
			}
			if(e.fromGameObj.Equals(_btn_cardvalues[1])){
				openCardvaluesCommon();
			}
			if(e.fromGameObj.Equals(_btn_objective[1])){
				openObjectiveCommon();
			}
			if(e.fromGameObj.Equals(_btn_rule[1])){
				openRuleCommon();
			}
			if(e.fromGameObj.Equals(_btn_scoring[1])){
				openScoringCommon();
			}
		}
		return true;
	}
	
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args){
	}
	
	protected override void V_postVisible(bool isVisible){
		_panelGameObj.SetActive(isVisible);
	}
	
	protected override void V_Destroy(){
	
	}

	/// <summary>
	/// Makes objective the default section by leaving its highlight, page 0 and title 0 untouched
	/// while hiding the other four of each.
	/// </summary>
	private void Init(){
    _btn_ad[0].SetActive(false);
    _btn_cardvalues[0].SetActive(false);
    _btn_rule[0].SetActive(false);
    _btn_scoring[0].SetActive(false);

    _listCommon[1].SetActive(false);
    _listCommon[2].SetActive(false);
    _listCommon[3].SetActive(false);
    _listCommon[4].SetActive(false);
		
		_Title[1].SetActive(false);
		_Title[2].SetActive(false);
		_Title[3].SetActive(false);
		_Title[4].SetActive(false);
  }

	public void open()
	{
		setLabelFontSize();
		// Both tweens run together for 0.3 seconds, growing the panel to scale 1 and moving it to
		// the centre at z -510.
		HOTween.To(_panelGameObj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f)));
		HOTween.To(_panelGameObj.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(0f, 0f, -510f)));
	}
	
	private void close()
	{
		reSetLabelFontSize();
		HOTween.To(_panelGameObj.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(0f, 0f, 0f)));
		// Shrinks to scale 0 while moving to (-581, -223). The scroll reset runs when the position
		// tween starts, so the list is at its top on the next open.
		HOTween.To(_panelGameObj.transform, 0.3f, new TweenParms().Prop("localPosition", new Vector3(-581, -223, -510f)).OnStart(resetListDescription));
	}
	#region btn
	/// <summary>
	/// Each open…Common method sets all five highlights, pages and titles explicitly, so only the
	/// chosen section stays visible whatever was shown before. Here that is the ad section, index
	/// 4.
	/// </summary>
	private void openAdCommon()
	{
    _btn_ad[0].SetActive(true);
    _btn_cardvalues[0].SetActive(false);
    _btn_objective[0].SetActive(false);
    _btn_rule[0].SetActive(false);
    _btn_scoring[0].SetActive(false);

    _listCommon[0].SetActive(false);
    _listCommon[1].SetActive(false);
    _listCommon[2].SetActive(false);
    _listCommon[3].SetActive(false);
    _listCommon[4].SetActive(true);
		
		// A newly shown page would otherwise keep the previous page's scroll offset.
		resetListDescription();
		
		_Title[0].SetActive(false);
		_Title[1].SetActive(false);
		_Title[2].SetActive(false);
		_Title[3].SetActive(false);
		_Title[4].SetActive(true);
	}
	
	private void openCardvaluesCommon()
	{
    _btn_ad[0].SetActive(false);
    _btn_cardvalues[0].SetActive(true);
    _btn_objective[0].SetActive(false);
    _btn_rule[0].SetActive(false);
    _btn_scoring[0].SetActive(false);

    _listCommon[0].SetActive(false);
    _listCommon[1].SetActive(true);
    _listCommon[2].SetActive(false);
    _listCommon[3].SetActive(false);
    _listCommon[4].SetActive(false);

    resetListDescription();
		
		_Title[0].SetActive(false);
		_Title[1].SetActive(true);
		_Title[2].SetActive(false);
		_Title[3].SetActive(false);
		_Title[4].SetActive(false);
	}
	
	private void openObjectiveCommon()
	{
    _btn_ad[0].SetActive(false);
    _btn_cardvalues[0].SetActive(false);
    _btn_objective[0].SetActive(true);
    _btn_rule[0].SetActive(false);
    _btn_scoring[0].SetActive(false);

    _listCommon[0].SetActive(true);
    _listCommon[1].SetActive(false);
    _listCommon[2].SetActive(false);
    _listCommon[3].SetActive(false);
    _listCommon[4].SetActive(false);

    resetListDescription();
		
		_Title[0].SetActive(true);
		_Title[1].SetActive(false);
		_Title[2].SetActive(false);
		_Title[3].SetActive(false);
		_Title[4].SetActive(false);
	}
	
	private void openRuleCommon()
	{
    _btn_ad[0].SetActive(false);
    _btn_cardvalues[0].SetActive(false);
    _btn_objective[0].SetActive(false);
    _btn_rule[0].SetActive(true);
    _btn_scoring[0].SetActive(false);

    _listCommon[0].SetActive(false);
    _listCommon[1].SetActive(false);
    _listCommon[2].SetActive(false);
    _listCommon[3].SetActive(true);
    _listCommon[4].SetActive(false);
		
		resetListDescription();
		
		_Title[0].SetActive(false);
		_Title[1].SetActive(false);
		_Title[2].SetActive(false);
		_Title[3].SetActive(true);
		_Title[4].SetActive(false);
	}
	
	private void openScoringCommon()
	{
    _btn_ad[0].SetActive(false);
    _btn_cardvalues[0].SetActive(false);
    _btn_objective[0].SetActive(false);
    _btn_rule[0].SetActive(false);
    _btn_scoring[0].SetActive(true);

    _listCommon[0].SetActive(false);
    _listCommon[1].SetActive(false);
    _listCommon[2].SetActive(true);
    _listCommon[3].SetActive(false);
    _listCommon[4].SetActive(false);
		
		resetListDescription();
		
		_Title[0].SetActive(false);
		_Title[1].SetActive(false);
		_Title[2].SetActive(true);
		_Title[3].SetActive(false);
		_Title[4].SetActive(false);
	}
	
	private void resetListDescription(){
		// ResetPosition returns the scroll view content to its start, and the bar value is set to
		// 0 to match.
		_list_Draggable.ResetPosition();
		_list_ScrollBar.value = 0;
	}
	#endregion btn
	
	private void setLabelFontSize(){
		UIFont myfont = ResourcesBundleLoader.Load("_font/DSF_B_label",typeof(UIFont)) as UIFont;
		// The font is a shared asset, so for Chinese or Simplified the new default size of 32
		// applies to every label using it. Other languages leave the size as the asset has it.
		if(Localization.language == "Chinese" || Localization.language == "Simplified"){
			myfont.defaultSize = 32;
		}
	}
	
	private void reSetLabelFontSize(){
		// Sets the shared font to size 32 whatever the language.
		UIFont myfont = ResourcesBundleLoader.Load("_font/DSF_B_label",typeof(UIFont)) as UIFont;
		myfont.defaultSize = 32;
	}
}
