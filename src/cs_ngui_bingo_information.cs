/*
 * Shows the bingo rules as eight pages bound to the children content/rule_0 through
 * content/rule_7, with exactly one page active at a time. Making the panel visible resets it to
 * the first page, and the right and left buttons step through the pages, wrapping at both ends.
 * The close button records the FirstBingo preference and asks cs_bingo_main to close the page.
 */
using UnityEngine;
using System.Collections;
using System;

public class cs_ngui_bingo_information : cs_ngui_base
{
    /// <summary>
    /// Must match the number of rule_N children in the prefab and the array size below, because
    /// V_Create binds this many pages and SwitchPage walks this many.
    /// </summary>
    const int _pageAmount = 8;

    int _curPage;

    GameObject _btnCloseInfo;
    GameObject _btnGoNextPage;
    GameObject _btnGoPreviousPage;

    GameObject[] _goInformationPage =new GameObject[8];

    public cs_ngui_bingo_information()
        : base(
        false
    ,
        false
     ,
        null
        )
    {
        //- 初始化設定
        _prefabName = "inGameBingo/panel_bingo_information";
        _pixelPerfect = false;

        //- 觀察者設定
        attachObesrvCb(GameStateObs.Instance);
    }

    override protected void V_Create()
    {

        _btnCloseInfo = bindGameObject("content/button_info_close");
        _btnGoNextPage = bindGameObject("content/button_right");
        _btnGoPreviousPage = bindGameObject("content/button_left");

        for (int i = 0; i < _pageAmount; i++)
        {
            string pathName = string.Format("content/rule_{0}", i);
            _goInformationPage[i] = bindGameObject(pathName);
        }

        setOrder(DefNguiOrder.BINGO_SHOP);
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //- 事件類型
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnCloseInfo))
            {
                // GetInt returns 0 for a missing key, so the preference is written and saved only
                // on the first close; later closes skip the save.
                if (PlayerPrefs.GetInt("FirstBingo")==0)
                {
                    PlayerPrefs.SetInt("FirstBingo", 1);
                    PlayerPrefs.Save();
                }

                cs_bingo_main.getInstance.CloseBingoInformationPage();
            }
            else if (e.fromGameObj.Equals(_btnGoNextPage))
            {
                GotoNextPage();
            }
            else if (e.fromGameObj.Equals(_btnGoPreviousPage))
            {
                GotoPreviousPage();
            }
            return true;
        }

        if (e.evnetType == NguiEventType.onPress)
        {
            bool isPressed = (bool)e.value;

            return isPressed;
        }

        return false;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case DefGameStateObsSenderNotifyKind.VIP_LEVEL_UP:
                    break;
            }
        }
    }



    //- 當元件面版被設定可見性時
    override protected void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            // Reopening always starts at the first page, whatever page was shown when the panel
            // was last closed.
            _curPage = 0;
            SwitchPage();
        }

        _panelGameObj.SetActive(isVisible);
    }

    override protected void V_Destroy()
    {
        
    }
    private void GotoNextPage()
    {
        _curPage++;
        // Wraps past the last page to the first: from page 7 the increment gives 8, which is above
        // 7, so the page becomes 0.
        if (_curPage > _goInformationPage.Length - 1)
        {
            _curPage = 0;
        }
        SwitchPage();
    }

    private void GotoPreviousPage()
    {
        _curPage--;
        // Wraps before the first page to the last: from page 0 the decrement gives -1, so the page
        // becomes 7.
        if (_curPage < 0)
        {
            _curPage = _goInformationPage.Length - 1;
        }
        SwitchPage();
    }

    private void SwitchPage()
    {
        for (int i = 0; i < _pageAmount; i++)
        {
            _goInformationPage[i].SetActive(false);
        }
        _goInformationPage[_curPage].SetActive(true);
    }
}
