/*
 * Shows a jackpot reward popup whose coin label is refreshed by game-state notification 1083. The
 * close button hides the popup through cs_bingo_main.ShowJPreward(false). The share button calls
 * screenPostImage while the popup is still shown and then hides it. After that, only when a
 * Facebook login exists, it either posts the image or asks for publish permissions.
 */
using UnityEngine;
using System.Collections;
using System;

public class cs_ngui_bingo_jpreward : cs_ngui_base
{
    GameObject _btnCloseJPreward;
    GameObject _btnShareJPreward;

    UILabel _labelCoin;

    public cs_ngui_bingo_jpreward()
        : base(
        false
    ,
        false
     ,
        null
        )
    {
        //- 初始化設定
        _prefabName = "inGameBingo/panel_bingo_JPreward";
        _pixelPerfect = false;

        //- 觀察者設定
        attachObesrvCb(GameStateObs.Instance);
    }

    override protected void V_Create()
    {

        _btnCloseJPreward = bindGameObject("content/button_close");
        _btnShareJPreward = bindGameObject("content/button_share");

        // Assumes content/label_coin carries a UILabel, since the GetComponent result is used
        // without a null check.
        _labelCoin = bindGameObject("content/label_coin").GetComponent<UILabel>();    

        setOrder(DefNguiOrder.BINGO_JP_REWARD);
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //- 事件類型
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnCloseJPreward))
            {
                cs_bingo_main.getInstance.ShowJPreward(false);
            }
            else if (e.fromGameObj.Equals(_btnShareJPreward))
            {

                cs_main.getInstance.getCsGs.screenPostImage();
                cs_bingo_main.getInstance.ShowJPreward(false);
                cs_game_social gs = cs_main.getInstance.getCsGs;

                // Without a Facebook login, the share click only hides the popup and nothing is
                // posted.
                if (gs.isFacebookLogin())
                {
                    //判斷是否已具有發佈權限
                    if (gs.checkPublishPermissions())
                    {
                        gs.postImageToSN();
                    }
                    else
                    {
                        // When publish permission is missing, this click requests it instead of
                        // posting.
                        gs.LogInWithPublishPermissions();
                    }
                }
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
                case 1083://獎池金額需要隨時刷新
                    // args[0] is unboxed as int and args[1] as double, so the sender must box
                    // exactly those types or the casts throw; only money type 1 updates the label.
                    int moneyType = (int)args[0];
                    double moneyNum = (double)args[1];
                    if (moneyType==1)
                    {
                        setJPNum(moneyNum);
                    }
                    
                    break;
            }
        }
    }

    //- 當元件面版被設定可見性時
    override protected void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    override protected void V_Destroy()
    {

    }

    public void Update()
    {
    }

    private void setJPNum(double num)
    {
        // Concatenating with an empty string formats the double with its default ToString, with no
        // thousands separators and no rounding.
        _labelCoin.text = string.Empty + num;
    }
}
