/*
 * Background panel for the in-game bingo screen. On creation it shows either the normal layout or
 * the tournament layout, depending on the selected bet group's tournament setting. It takes every
 * click and reports each press's own value as handled, and it shows or hides its panel object to
 * match the base class's visibility.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_bingo_background : cs_ngui_base
{
    // member variable declare
    // --------------------------------------- 

    private GameObject _normalGame = null;
    private GameObject _tournamentGame = null;

    // event function declare
    // --------------------------------------- 
    public cs_ngui_bingo_background()
        : base(false, false)
    {
        _prefabName = "inGameBingo/panel_bingo_background";
        _pixelPerfect = false;

        // Registers this panel as an observer of the game-state subject.
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        _normalGame = bindGameObject("NormalGame");
        _tournamentGame = bindGameObject("TournamentGame");

        // The bet group is the one currently chosen in the bingo controller.
        cs_bingo_group_info_data_xml bingo_group_info_data_xml = cs_xml_data.getInstance.getBingoGroupInfoDataByGroupIndex(cs_main.getInstance.getCsBingo.BetSelection);

        int tournament_data = cs_xml_data.getInstance.getTournamentGame(bingo_group_info_data_xml.tournament_id, 1);
        // Only a tournament flag equal to 1 enables the tournament layout.
        bool isLobbyEnable = (tournament_data == 1);

        // The tournament layout needs both the global tournament switch and the group's flag.
        // Otherwise the normal layout is shown.
        if (cs_xml_data.getInstance.isTournamentOpen() && isLobbyEnable)
        {
            _normalGame.SetActive(false);
            _tournamentGame.SetActive(true);
        }
        else
        {
            _normalGame.SetActive(true);
            _tournamentGame.SetActive(false);
        }

        setOrder(DefNguiOrder.BASE);
    }

    //收到NGUI事件
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        //輸入事件
        if ((e.evnetType == NguiEventType.onClick) == true)
        {
            // Every click is reported as handled.
            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            // A press returns the event's own boolean value as its handled result.
            return (bool)e.value;
        }

        return false;
    }

    //---------------------------------------
    //observer buttom case
    //---------------------------------------
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
    }
}
