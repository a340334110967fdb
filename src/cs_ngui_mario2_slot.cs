/*
 * Hosts the slot views for each seat. The constructor sets the prefab and subscribes to
 * GameStateObs, V_Create binds the "main" anchor, and bindFromSeatID maps other seats to
 * "other/user_N" anchors. On the matching game-state notification, V_OnNguiBridge reparents the
 * supplied object under the local player's anchor or the anchor bound for its seat, then resets
 * its local position and scale. changeMode moves and scales the main and other containers between
 * the full and normal layouts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class cs_ngui_mario2_slot : cs_ngui_base
{
    /// <summary>
    /// Maps seat ID to anchor for players other than the local one; only bindFromSeatID fills it.
    /// </summary>
    private Dictionary<int, GameObject> _slotOtherAnchor = new Dictionary<int, GameObject>();
    /// <summary>
    /// V_Create replaces this with the bound "main" anchor, which reparenting for the local seat
    /// relies on.
    /// </summary>
    private GameObject _slotMainAnchor = new GameObject();

    public cs_ngui_mario2_slot()
        : base(false, false, null)
    {
        this._prefabName = "inGameMario/panel_mario2_slot_anchor";
        this._pixelPerfect = false;
        base.attachObesrvCb(GameStateObs.Instance);
    }

    public void bindFromSeatID(int seat_id, int ui_index)
    {
        // Dictionary.Add throws on a seat ID that is already bound, so each seat can be bound only
        // once.
        this._slotOtherAnchor.Add(seat_id, base.bindGameObject("other/user_" + ui_index));
    }

    public void changeMode(bool isFull)
    {
        if (isFull)
        {
            base.bindGameObject("main").transform.localPosition = new Vector3(-252f, 50f, 0f);
            base.bindGameObject("main").transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            // The full layout enlarges main by 1.3 and moves the other players' container to y
            // -1000.
            base.bindGameObject("other").transform.localPosition = new Vector3(0f, -1000f, 0f);
        }
        else
        {
            base.bindGameObject("main").transform.localPosition = new Vector3(-354f, 101f, 0f);
            base.bindGameObject("main").transform.localScale = Vector3.one;
            base.bindGameObject("other").transform.localPosition = new Vector3(536f, 0f, 0f);
        }
    }

    private bool isContainsKey(int seat_id)
    {
        if (this._slotOtherAnchor.ContainsKey(seat_id))
        {
            return true;
        }
        UnityEngine.Debug.LogError("_slotOtherAnchor overflow : " + seat_id);
        return false;
    }

    protected override void V_Create()
    {
        this._slotMainAnchor = base.bindGameObject("main");
        this.setOrder(DefNguiOrder.MARIO2_SLOT);
    }

    protected override void V_Destroy()
    {
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            if (notify_kind == 0x3fe)
            {
                // args[0] is the seat ID and args[1] is the object to place. For a seat of -1 or
                // one never bound, the object keeps its current parent (unbound seats are logged),
                // but its position and scale are still reset.
                int num = (int) args[0];
                GameObject obj2 = (GameObject) args[1];
                if (num == cs_player_self_data.getInstance.SeatID)
                {
                    obj2.transform.parent = this._slotMainAnchor.transform;
                }
                else if ((num != -1) && this.isContainsKey(num))
                {
                    obj2.transform.parent = this._slotOtherAnchor[num].transform;
                }
                obj2.transform.localPosition = Vector3.zero;
                obj2.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Reports every window event as handled without acting on it.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        return true;
    }

    protected override void V_postVisible(bool isVisible)
    {
        base._panelGameObj.SetActive(isVisible);
    }
}
