/*
 * Roulette paytable popup with three tabbed description pages. V_Create binds a tab button, a
 * content list and a title for each page, plus a shared scrollbar. ToPage switches which set is
 * active and resets the scroll. Show always returns to page 0 before zooming the panel to the
 * centre, and Hide shrinks it back to StartPos. creatContent calls Init, which selects page 0 and
 * snaps the panel to its hidden pose; V_postVisible and button clicks then drive Show, Hide and
 * ToPage.
 */
using UnityEngine;


public sealed class cs_ngui_paytable_roulette : cs_ngui_base
{
	/// <summary>
	/// Sizes the three parallel arrays below and bounds every page loop, so valid page indices are
	/// 0 to 2.
	/// </summary>
	const int	PAGE_COUNT_NO_ROULETTE_PAGE		= 3;
    const int PAGE_COUNT_NO_BLACKJACK_PAGE = 5;
	
	const float	SHOW_TIME		= 0.3f;
	const float	HIDE_TIME		= 0.3f;

    private GameObject _btn_close;

    private GameObject[] _btn_page;
    private GameObject[] _inner_page;
	private GameObject[] _title;
    private UIScrollBar scrollbar;
    private int _cur_pageID;

	#region 生命周期
    public cs_ngui_paytable_roulette(string prefab_name )
        : base(false, false, null)
    {
        Debug.Log("cs_ngui_paytable_roulette(" + prefab_name + ")");
        _prefabName = "inGame/" + prefab_name;
		_pixelPerfect = false;
    }
    protected override void V_Create()
    {
      
        _btn_close = bindGameObject("button_close");
        _btn_page = new GameObject[PAGE_COUNT_NO_ROULETTE_PAGE];
        _inner_page = new GameObject[PAGE_COUNT_NO_ROULETTE_PAGE];
        _title = new GameObject[PAGE_COUNT_NO_ROULETTE_PAGE];
        for (int i = 0; i < PAGE_COUNT_NO_ROULETTE_PAGE; i++)
        {
            // The three arrays stay aligned by index: for example, i = 2 binds Btn2,
            // List_description/content/Roulette_Content_2 and Title/Title2.
            _btn_page[i] = bindGameObject("Btn" + i);
            _inner_page[i] = bindGameObject("List_description/content/Roulette_Content_" + i);
            _title[i] = bindGameObject("Title/Title" + i);
        }
        // The scrollbar is looked up directly under the panel rather than through bindGameObject,
        // and ToPage writes to it on every page change.
        scrollbar = _panelGameObj.transform.Find("scrollbar").GetComponent<UIScrollBar>();
        _cur_pageID = 0;


        setOrder(DefNguiOrder.PAYTABLE);
    }

    Vector2 StartPos = new Vector2(-600.0f, -171.0f);

    
    /// <summary>
    ///  事件处理。
    /// </summary>
    /// <param name="e"></param>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {

        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                Hide();
                return true;
            }
            for (int i = 0; i < PAGE_COUNT_NO_ROULETTE_PAGE; i++)
            {
                // A click on the tab already shown skips ToPage, so its scroll position is kept;
                // it then falls through to return true like any other click.
                if (e.fromGameObj.Equals(_btn_page[i]) && i != _cur_pageID)
                {
                    ToPage(i);
                    return true;
                }
            }
                return true;
        }
        return false;
    }
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            Show();
        }
        else
        {          
            Hide();
        }
    }

   
   
    #endregion

    public void creatContent()
    {
        Init();
       
    }
    
    public void Init()
    {

        // ToPage needs the arrays bound in V_Create, so Init must not run before V_Create.
        ToPage(0);
       
        _panelGameObj.transform.localScale = new Vector3(0, 0, 0);
        // Same pose Hide tweens to, at zero scale at (-600, -171), so the first Show grows the
        // panel from there.
        _panelGameObj.transform.localPosition = new Vector3(StartPos.x, StartPos.y, _panelGameObj.transform.localPosition.z);

      
    }
    public void Show()
    {
        // Reopening always starts on the first page with its scroll reset, whatever page was open
        // when the panel was hidden.
        ToPage(0);
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(1, 1, 1)));
        // Runs alongside the scale tween for 0.3 seconds; z is copied so only x and y move.
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(0f, 0f, _panelGameObj.transform.localPosition.z))); 
    }
    public void Hide()
    {
        Debug.Log("!");
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
           .Prop("localScale", new Vector3(0, 0, 0)));
        Holoville.HOTween.HOTween.To(_panelGameObj.transform, SHOW_TIME, new Holoville.HOTween.TweenParms()
            .Prop("localPosition", new Vector3(StartPos.x, StartPos.y, _panelGameObj.transform.localPosition.z)));
     }
    

    #region 一般事件
    /// <summary>
    /// 前往指定頁面
    /// </summary>
    /// <param name="page"></param>
    public void ToPage(int page)
    {
        // Stored before the loop, even for a value outside 0 to 2, in which case the loop below
        // leaves every page, title and Choose marker off.
        _cur_pageID = page;
        
        for (int i = 0; i < PAGE_COUNT_NO_ROULETTE_PAGE; ++i)
        {
            // Only the chosen index shows its Choose marker, content and title; each other tab
            // shows NoChoose and hides its content and title.
            if (i == page)
            {
                _btn_page[i].transform.Find("Choose").gameObject.SetActive(true);
                _btn_page[i].transform.Find("NoChoose").gameObject.SetActive(false);
                _inner_page[i].gameObject.SetActive(true);
                _title[i].SetActive(true);
            }
            else
            {

                _btn_page[i].transform.Find("Choose").gameObject.SetActive(false);
                _btn_page[i].transform.Find("NoChoose").gameObject.SetActive(true);
                _inner_page[i].gameObject.SetActive(false);
                _title[i].SetActive(false);
            }
        }

      
        // All pages share this one scrollbar, so it is set to 0 after every switch, and a new page
        // never opens at the previous page's scroll offset.
        scrollbar.value = 0;
    }
    #endregion

}
