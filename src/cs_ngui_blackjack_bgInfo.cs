/*
 * Handles the blackjack table background for five seats. Each seat has a "sit here" button, a bet
 * area and an any-pair area, and there are six spotlight sprites. Clicks are routed by object
 * identity or by the seat index parsed from the object's name, and forwarded to the blackjack main
 * controller. Any-pair areas start non-clickable, and a game-state notification or setAnyPair
 * enables them per seat. Other classes call the public methods to toggle seats, colliders and
 * spotlights by index.
 */
using System;
using System.Collections;
using UnityEngine;

public class cs_ngui_blackjack_bgInfo : cs_ngui_base
{
    private GameObject _btn_book;
    private GameObject _btn_emotion;
    private GameObject[] _bet = new GameObject[5];
    private BoxCollider[] _betColl = new BoxCollider[5];
    private GameObject[] _anyPair = new GameObject[5];
    private BoxCollider[] _anyPairColl = new BoxCollider[5];
    private GameObject[] _sitThere = new GameObject[5];
    /// <summary>
    /// One more spotlight than seats, so showSplot accepts indices 0 to 5.
    /// </summary>
    private UISprite[] _splotLight = new UISprite[6];

    public cs_ngui_blackjack_bgInfo() : base(false, false, null)
    {
        this._prefabName = "inGameBlackJack/panel_blackjack_bgInfo";
        this._pixelPerfect = false;
        base.attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        // The index range comes from the length of _sitThere. The bet and any-pair objects are
        // looked up with the same suffix, for example "bg_deco/bet_2".
        for (int i = 0; i < this._sitThere.Length; i++)
        {
            this._sitThere[i] = base.bindGameObject("btn_sithere/btn_sithere_" + i);
            this._anyPair[i] = base.bindGameObject("bg_deco/anypair_" + i);
            this._bet[i] = base.bindGameObject("bg_deco/bet_" + i);
            this._betColl[i] = this._bet[i].GetComponent<BoxCollider>();
            this._anyPairColl[i] = this._anyPair[i].GetComponent<BoxCollider>();
            // Disabling the collider keeps NGUI from sending clicks to the any-pair area until it
            // is enabled for that seat.
            this._anyPairColl[i].enabled = false;
        }
        for (int j = 0; j < this._splotLight.Length; j++)
        {
            this._splotLight[j] = base.bindGameObject("_SplotLight" + j).GetComponent<UISprite>();
            this._splotLight[j].enabled = false;
        }
        this._btn_emotion = base.bindGameObject("btn_emotion");
        this._btn_book = base.bindGameObject("btn_book");
        this.setLabelFontSize();
    }

    /// <summary>
    /// Non-click events return true. For a click, every check below runs in turn rather than
    /// stopping at the first match. The name-based bet and any-pair checks apply to any clicked
    /// object whose name starts with those prefixes.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType != NguiEventType.onClick)
        {
            return true;
        }
        if (((e.fromGameObj.Equals(this._sitThere[0]) || e.fromGameObj.Equals(this._sitThere[1])) || (e.fromGameObj.Equals(this._sitThere[2]) || e.fromGameObj.Equals(this._sitThere[3]))) || e.fromGameObj.Equals(this._sitThere[4]))
        {
            // The seat index is the third underscore-separated part of the name, so
            // "btn_sithere_3" gives 3.
            string[] strArray = e.fromGameObj.name.Split(new char[] { '_' });
            int index = int.Parse(strArray[2]);
            this.selectSeatTable(index);
        }
        if (e.fromGameObj.Equals(this._btn_book))
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
            cs_blackjack_main.getInstance.openBook();
        }
        if (e.fromGameObj.Equals(this._btn_emotion))
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
            // The emotion notification (kind 999, with 999 as its only argument) is sent only when
            // the player has a seat. Otherwise a warning message is queued.
            bool flag = cs_blackjack_main.getInstance.IsHaveSeat();
            if (flag)
            {
                ArrayList args = new ArrayList();
                args.Add(0x3e7);
                EmotionSubject.Instance.SubjectNotify(0x3e7, args);
            }
            else
            {
                this.sendWarmingMessage();
            }
        }
        // "bet_1" splits to ["bet","1"]. Clicking a bet area that is not the player's own seat
        // queues the warning. Clicking "anypair_N" forwards seat N to hitAnyPair.
        string[] strArray2 = e.fromGameObj.name.Split(new char[] { '_' });
        if (strArray2[0].Equals("bet"))
        {
            int index = int.Parse(strArray2[1]);
            if (!cs_blackjack_main.getInstance.getIsSelfSeat(index))
            {
                this.sendWarmingMessage();
            }
        }
        if (strArray2[0].Equals("anypair"))
        {
            int _index = int.Parse(strArray2[1]);
            cs_blackjack_main.getInstance.hitAnyPair(_index);
        }
        return true;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                // Game-state notification 1050 carries a seat index and makes that seat's any-pair
                // area clickable.
                case 0x41a:
                {
                    int index = (int) args[0];
                    this.setAnyPair(index, true);
                    break;
                }
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        this._panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// seatID must be from 0 to 4. resetAnyPair is equivalent to calling this with false.
    /// </summary>
    public void setAnyPair(int seatID, bool bShow)
    {
        this._anyPairColl[seatID].enabled = bShow;
    }

    public void setBankerVisible(bool bShow)
    {
    }

    public void setBetNoWord(int _index, bool _bShow)
    {
        this._betColl[_index].enabled = _bShow;
    }

    private void setLabelFontSize()
    {
        UIFont font = ResourcesBundleLoader.Load("_font/DSF_B_label", typeof(UIFont)) as UIFont;
        // Sets the default size on the loaded shared font asset, so it affects every label that
        // uses that font.
        font.defaultSize = 0x20;
    }

    public void showSitHere(int _index, bool bShow)
    {
        this._sitThere[_index].SetActive(bShow);
    }

    /// <summary>
    /// Turns off every other spotlight, then enables only the one for seatID.
    /// </summary>
    public void showSplot(int seatID)
    {
        for (int i = 0; i < this._splotLight.Length; i++)
        {
            if (i != seatID)
            {
                this._splotLight[i].enabled = false;
            }
        }
        this._splotLight[seatID].enabled = true;
    }

    private void selectSeatTable(int index)
    {
        int seatID = index;
        // A result of 0 means the seat is free. Action 1 is then sent to the server with that
        // seat, and an occupied seat only writes a log line.
        int num2 = cs_blackjack_main.getInstance.IsFreeSeatTable(seatID);
        if (num2 == 0)
        {
            cs_blackjack_main.getInstance.sendActivePacketToServer(1, seatID, 0);
        }
        else
        {
            Debug.Log("位子有人了!!!!!");
        }
    }

    /// <summary>
    /// Picks the Chinese text when the language is "Chinese" or "Simplified", and English
    /// otherwise. It then queues a message with arguments [2, text] as type 1.
    /// </summary>
    private void sendWarmingMessage()
    {
        string str = " ";
        if ((Localization.language == "Chinese") || (Localization.language == "Simplified"))
        {
            str = "請選擇你的座位!!";
        }
        else
        {
            str = "you should be select seat!!";
        }
        ArrayList list = new ArrayList();
        list.Add(2);
        list.Add(str);
        ArrayList list2 = list;
        cs_main.getInstance.getCsMM.addMessage(1, list2, MsgUniqueType.NORMAL);
    }

    public void resetAnyPair(int seatID)
    {
        this._anyPairColl[seatID].enabled = false;
    }
}
