/*
 * Message with no buttons of its own, opened for an announcement entry. On creation it opens a
 * view chosen by rule param 0: 5 opens the daily board, 1 sends common notification 1041 with
 * false, 8 sends 1058, and any other value does nothing. It consumes every window event while open
 * and clears itself when common notification 1048 arrives.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_message_activities_bridge : cs_ngui_base
{
    private cs_announce_data_xml _data;

    public cs_ngui_message_activities_bridge(cs_announce_data_xml data)
        : base(true, false, null)
    {
        _prefabName = "message/panel_message_activities_bridge";
        _data = data;
        attachObesrvCb(CommonObs.Instance);
    }

    protected override void V_Create()
    {
        doOpenView();
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Returning true for every event, clicks included, keeps input from reaching views
        // underneath while this message is open.
        return true;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1048:
                    // Only notification 1048 clears this message; other common notifications are
                    // ignored.
                    cs_main.getInstance.getCsMM.clearMessage();
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        { //開啟時

        }
    }

    protected override void V_Destroy()
    {

    }

    private void doOpenView()
    {
        switch (_data.getRuleParam(0)) //active是去打開哪個View
        {
            case 5:
                cs_main.getInstance.getCsDailyRank.openDailyBoradUI();
                break;
            case 1:
                ArrayList ay = new ArrayList();
                ay.Add(false);
                CommonSubject.Instance.SubjectNotify(1041, ay);
                break;
            case 8:
                CommonSubject.Instance.SubjectNotify(1058, null);
                break;
            default:
                break;
        }
    }
}
