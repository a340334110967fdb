/*
 * A five-seat blackjack menu panel. V_Create binds the buttons button_0 to button_4 and each one's
 * child label. A click on a seat button parses the seat index from the button's name and sends a
 * packet to cs_blackjack_main. The packet's first argument depends on whether that seat's label
 * holds a single space, which leaveSeat writes and setEnable replaces with the seat number.
 * Showing or hiding the menu only toggles the panel object.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;

public class cs_ngui_blackjack_menu : cs_ngui_base
{
    GameObject[] testSeatTex;
    UILabel[] _lbl;

    public cs_ngui_blackjack_menu()
        : base()
    {
        _prefabName = ("inGameBlackJack/panel_Bj_menu");
        _pixelPerfect = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        // Both arrays have five slots and line up by seat index, which the click handler and
        // setEnable/leaveSeat use directly.
        testSeatTex = new GameObject[5];
        _lbl = new UILabel[5];
        for (int i = 0; i < 5; i++)
        {
            testSeatTex[i] = bindGameObject("button_" + i);
            _lbl[i] = testSeatTex[i].transform.Find("Label").GetComponent<UILabel>();
        }
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.name.Equals("button_0") || e.fromGameObj.name.Equals("button_1") || e.fromGameObj.name.Equals("button_2") || e.fromGameObj.name.Equals("button_3") || e.fromGameObj.name.Equals("button_4"))
            {
                // Splitting "button_3" on '_' gives "3", so int_seat is 3 and indexes the matching
                // label.
                string seat_num = e.fromGameObj.name.Split('_')[1];
                int int_seat = int.Parse(seat_num);
                // A label of exactly " " is the empty mark written by leaveSeat, which sends code
                // 1; any other text, such as the number from setEnable, sends code 2.
                if(_lbl[int_seat].text == " ")
                {
                    cs_blackjack_main.getInstance.sendActivePacketToServer(1, int_seat, 0);
                }
                else
                {
                    cs_blackjack_main.getInstance.sendActivePacketToServer(2, int_seat, 0);
                }
            }
            Debug.Log(e.fromGameObj.name);
            if (e.fromGameObj.name.Equals("button_spin"))
            {
            }
        }
        return true;
    }

    protected override void V_OnNguiBridge(
              Subject suject,
              int notify_kind,
              System.Collections.ArrayList args)
    {
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    public void setBankerVisible(bool bShow) {
    }

    public void setEnable(int id){
        // id must be 0 to 4, or the array access throws; setEnable(2) writes "2", so the next
        // click on button_2 sends code 2.
        _lbl[id].text = id.ToString();
    }

    public void leaveSeat(int id){
        _lbl[id].text = " ";
    }
}
