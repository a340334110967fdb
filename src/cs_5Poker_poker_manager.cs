/*
 * Builds and drives the row of five card views for one seat group of the poker panel. The
 * constructor clones a template card five times under the group's Parent_ object, places them on a
 * fixed row and leaves them hidden with the back showing. Callers then address cards by index 0 to
 * 4 to set face data, hold flags, positions and an open/close state kept on each card as an int,
 * or run the HOTween flip that swaps the face mid-turn and marks the card open when it finishes.
 */
using System;
using System.Security.Cryptography;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;


public class cs_5Poker_poker_manager
{
    #region params
    int m_group;
    cs_5Poker_pokercard[] cardPool = new cs_5Poker_pokercard[5];
    GroupPos myGroupPos;
    Transform m_parent;
    GameObject[] cardObj;
    /// <summary>
    /// Same order as the card class's own state enum (OPENING 0, OPEN 1, CLOSE 2), so the ints
    /// stored on a card mean the same in both classes.
    /// </summary>
    private enum CardState { OPENING, OPEN, CLOSE }

    /// <summary>
    /// Every group gets the same five local positions; the ID is only stored and returned. With x =
    /// -524 + 182·i the row is -524, -342, -160, 22, 204, all at y -52.
    /// </summary>
    private class GroupPos
    {
        int ID;
        Vector3[,] groupTmpPos = new Vector3[1, 5];
        public GroupPos(int _ID)
        {
            ID = _ID;
            for (int i = 0; i < 5; i++)
            {
                float tmpX = -524 + 182 * (float)i;
                groupTmpPos[0, i] = new Vector3(tmpX,-52,0);
            }
        }

        public Vector3 indGroupPos(int _idex)
        {
            return groupTmpPos[0, _idex];
        }
        public int getMyGroup()
        {
            return ID;
        }
    }
    #endregion

    #region function
    public cs_5Poker_poker_manager(int _group)
    {
        m_group = _group;
        // The parent is found by full hierarchy path with the group number appended, e.g.
        // Parent_0; a missing panel or parent throws here.
        m_parent = GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_5Poker_menu(Clone)/Parent_"+m_group).GetComponent<Transform>();;
        myGroupPos = new GroupPos(m_group);

        initMyCardObj();
        initMyCardPos();
        // closeAllCard activates each card with its back showing, then enableAllCard deactivates
        // them, so a new group starts hidden, closed and with no face data.
        closeAllCard();
        enableAllCard();

        if (_group == 0)
        {
            for (int i = 0; i < 5; ++i)
            {
                cardPool[i].cardAni.AddComponent<FenmeRel_ForwardEvents>();
                cardPool[i].cardAni.GetComponent<FenmeRel_ForwardEvents>().onClick = true;
            }
        }
    }

    public Transform cardObjTarget(int _index)
    {
        return cardPool[_index].cardAni.transform;
    }

    /// <summary>
    /// All five cards are clones of the PokerModel template under the panel; cardPool has to be
    /// filled here before initMyCardPos or any other method indexes it.
    /// </summary>
    void initMyCardObj()
    {
        string CARD_PATH = "UILayer_Root/UILayer_Camera/UILayer_Anchor/panel_5Poker_menu(Clone)/PokerModel";
        GameObject goTmpModel = GameObject.Find(string.Format(CARD_PATH));

        for (int i = 0; i < 5; i++)
        {
            // 首先實例化卡牌，score 指定花紋，uid 指定卡牌唯一編號（如果卡牌是翻開的話），plane 指定卡牌層數，cardBackName 指定卡牌背面
            cardPool[i] = new cs_5Poker_pokercard(0, 1, "poker_back");
            // 然後初始化實例，指定卡牌游戲物件與編號
            cardPool[i].init(bindGameObject(goTmpModel, m_parent, "Card_" + i), i);
        }
    }

    /// <summary>
    /// The parent is assigned before copying the template's rotation and scale into local space,
    /// and the local position is zeroed; initMyCardPos sets the real position afterwards.
    /// </summary>
    GameObject bindGameObject(GameObject _go, Transform parent, string name)
    {
        GameObject _temp = (GameObject)UnityEngine.Object.Instantiate(_go);
        _temp.transform.parent = parent;
        _temp.transform.localPosition = Vector3.zero;
        _temp.transform.localRotation = _go.transform.localRotation;
        _temp.transform.localScale = _go.transform.localScale;
        _temp.transform.name = name;

        return _temp;
    }

    void initMyCardPos()
    {
        for (int i = 0; i < 5; i++)
        {
            cardPool[i].pos = myGroupPos.indGroupPos(i);
        }
    }

    /// <summary>
    /// Shows the back, activates each card and marks it CLOSE; earlier suit and value stay on the
    /// card because id 0 does not change them.
    /// </summary>
    public void closeAllCard()
    {
        for (int i = 0; i < 5; i++)
        {
            cardPool[i].changeCardID(0);
            cardPool[i].revealCard();
            cardPool[i].cardState = (int)CardState.CLOSE;
        }
    }

    public void closeCard(int _index)
    {
        cardPool[_index].changeCardID(0);
        cardPool[_index].revealCard();
        cardPool[_index].cardState = (int)CardState.CLOSE;
    }

    public void enableAllCard()
    {
        for (int i = 0; i < 5; i++)
        {
            cardPool[i].enableCard();
        }
    }

    public void visibleCard(int cardNo)
    {
        cardPool[cardNo].revealCard();
    }

    public void setHoldState(int cardNo, bool bState)
    {
        cardPool[cardNo].hold = bState;
    }

    public bool getHoldState(int cardNo)
    {
        return cardPool[cardNo].hold;
    }

    public bool getNeedHoldState(int cardNo)
    {
        return cardPool[cardNo].needHold;
    }

    public void setNeedHoldState(int cardNo, bool isHold)
    {
        cardPool[cardNo].needHold = isHold;
    }

    public Vector3 getCardTarget(int cardNo)
    {
        return myGroupPos.indGroupPos(cardNo);
    }

    /// <summary>
    /// Turning is allowed only from CLOSE, while changing is allowed from CLOSE or OPEN and blocked
    /// only while OPENING.
    /// </summary>
    public bool checkCanTurnNow(int cardNo)
    {
        if (cardPool[cardNo].cardState == (int)CardState.CLOSE)
        {
            return true;
        }
        return false;
    }

    public bool checkCanChangeNow(int cardNo)
    {
        if (cardPool[cardNo].cardState != (int)CardState.OPENING)
            return true;

        return false;
    }

    public bool checkIsOpen(int cardNo)
    {
        if (cardPool[cardNo].cardState == (int)CardState.OPEN)
            return true;

        return false;
    }

    public bool checkAllIsOpen()
    {
        for (int i = 0; i < 5; i++)
        {
            if (cardPool[i].cardState != (int)CardState.OPEN)
                return false;
        }
        return true;
    }

    public void resetAllState()
    {
        for (int i = 0; i < 5; i++)
        {
            cardPool[i].cardState = (int)CardState.CLOSE;
        }
    }

    public void setCardOpeningState(int cardNo)
    {
        cardPool[cardNo].cardState = (int)CardState.OPENING;
    }

    public void addCardPos(int cardNo, Vector3 pos)
    {
        cardPool[cardNo].cardAni.transform.localPosition = pos;
    }

    /// <summary>
    /// A value of 0 or less shows the back but leaves the state unchanged; only a positive value
    /// marks the card OPEN.
    /// </summary>
    public void addCardData(int cardNo, int card)
    {
        cardPool[cardNo].changeCardID(card);
        cardPool[cardNo].revealCard();

        if (card > 0)
        {
            cardPool[cardNo].cardState = (int)CardState.OPEN;
        }
    }
    #endregion

    #region hotween (old)
    /// <summary>
    /// changeCardID(num) first decodes suit and value into the card, then changeCardID(0) puts the
    /// back up without clearing them, so the half-turn and final face are later drawn from those
    /// decoded fields. The card is not set to OPENING here; it becomes OPEN only when the last
    /// tween completes, about 0.42 s later.
    /// </summary>
    public void turnCard(int id, int num)
    {
        //取得物件
        GameObject o = cardPool[id].cardAni;
        int[] data = { id, num };
        //要翻成的牌面
        cardPool[id].changeCardID(num);
        cardPool[id].changeCardID(0);

        //翻牌動作
        turnCardStep1(id);
        turnCardStep2(o);
        turnCardStep4(o, data);
    }

    void turnCardStep1(int id)
    {
        cardPool[id].turnCardIcon(0);
    }

    /// <summary>
    /// First half of the flip: squeezes the width linearly from 1 to 0.1 over 0.3 s, keeping the
    /// height at 1.05.
    /// </summary>
    void turnCardStep2(GameObject _go)
    {

        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        _go.transform.localScale = new Vector3(1, 1.05f, 1);
        param.Prop("localScale", new Vector3(0.1f, 1.05f, 1));
        param.Ease(Holoville.HOTween.EaseType.Linear);
        Holoville.HOTween.HOTween.To(_go.transform, 0.3f, param);
    }

    void turnCardStep3(TweenEvent data)
    {
        object[] _data = (object[])data.parms;
        int _id = (int)_data[0];
        int num = (int)_data[1];
        cardPool[_id].turnCardIcon(num);
    }

    /// <summary>
    /// Second half starts after 0.32 s, just after the first ends, and widens to 0.6 over 0.1 s;
    /// OnStart swaps in the half-turned face and OnComplete finishes the flip. Id and value travel
    /// as HOTween callback parameters and are read back as object[] in steps 3 and 5.
    /// </summary>
    void turnCardStep4(GameObject _go, int[] _data)
    {
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        param.Prop("localScale", new Vector3(0.6f, 1.05f, 1));
        param.Ease(Holoville.HOTween.EaseType.Linear);
        param.Delay(0.32f);
        param.OnStart(turnCardStep3, _data[0], _data[1]);
        param.OnComplete(turnCardStep5, _data[0], _data[1]);
        Holoville.HOTween.HOTween.To(_go.transform, 0.1f, param);

    }

    /// <summary>
    /// Snaps the scale back to 1, draws the full face and marks the card OPEN.
    /// </summary>
    void turnCardStep5(TweenEvent data)
    {
        object[] _data = (object[])data.parms;
        int _id = (int)_data[0];
        int num = (int)_data[1];
        cardPool[_id].cardAni.transform.localScale = new Vector3(1, 1, 1);
        cardPool[_id].changeCardID(num);
        cardPool[_id].cardState = (int)CardState.OPEN;
    }
    #endregion

    #region old move
    /// <summary>
    /// Negative ids are ignored; otherwise the card slides linearly to pos over 0.4 s.
    /// </summary>
    public void moveCard(int id, Vector3 pos)
    {
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        if (id < 0)
        {
            return;
        }

        param.Prop("localPosition", (Vector3)pos);
        param.Ease(Holoville.HOTween.EaseType.Linear);
        Holoville.HOTween.HOTween.To(cardPool[id].cardAni.transform, 0.4f, param);
    }

    private void finishProcess()
    {
        cs_5Poker_main.getInstance.IsPrecess = true;
    }

    /// <summary>
    /// Only changes the face; unlike addCardData it neither activates the card nor touches its
    /// state.
    /// </summary>
    public void dealCard(int id, int num)
    {
        cardPool[id].changeCardID(num);
    }
    #endregion
}
