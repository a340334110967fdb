/*
 * Shows a tournament lucky-star message with a countdown, a star multiplier and a quick-play
 * button. The constructor stores the starting seconds and rate and subscribes to tournament
 * notifications; V_Create binds the widgets, then init fills the labels, wires a one-second tick
 * and hides quick play when the player is already in a tournament machine or viewing the lobby's
 * tournament panel. Each tick lowers _remainSec until it reaches zero. Tournament notifications
 * reset the seconds and redraw the time label, refresh the ready/running label, or close the
 * panel. Closing stops the timer, clears the tournament data's message-open flag and clears the
 * message manager.
 */
using System;
using System.Collections;
using UnityEngine;
using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

public sealed class cs_ngui_message_tournament_lucky : cs_ngui_base
{
    private GameObject _btn_quick_play;
    private GameObject _btn_close;
    private UILabel _lab_time;
    private UILabel _lab_star_rate;
    private GameObject _lab_ready;
    private GameObject _lab_running;

    /// <summary>
    /// Seconds left in the countdown; lowered once per tick by onDecSec and overwritten by
    /// TOURNAMENT_LUCKY_UPDATE_REMAIN_TIME notifications.
    /// </summary>
    private int _remainSec; 
    /// <summary>
    /// Star multiplier, shown as "x" followed by the value, so 1.5 becomes "x1.5".
    /// </summary>
    private float _rate;

    private PELMEVOTimer _timer = new PELMEVOTimer();

    public cs_ngui_message_tournament_lucky(int remainSec,float rate) : base(true, false)
    {
        _prefabName = "message/panel_message_tournament_lucky";
        _pixelPerfect = false;
        _remainSec = remainSec;
        _rate = rate;
        // Registering here lets V_OnNguiBridge receive the tournament notifications handled below.
        attachObesrvCb(TournamentObs.Instance);
    }

    protected override void V_Create()
    {
        _btn_quick_play = bindGameObject("button_go");
        _btn_close = bindGameObject("button_x");
        _lab_time = bindLabel("Label_time");
        _lab_star_rate = bindLabel("Label_star_rate");

        _lab_ready = bindGameObject("Label_ready");
        _lab_running = bindGameObject("Label_running");
        
        // init reads and writes the labels and button bound just above, so it must run after them.
        init();

        setOrder(DefNguiOrder.MESSAGE);
    }

    private void init()
    {
        checkState();
        _lab_star_rate.text = "x" + _rate;
        _timer.Elapsed += new ElapsedEventHandler(onDecSec);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        // The timer ends up idle here; setRemainSec below starts it.
        _timer.Stop();
        // A starting value of zero or less makes setRemainSec call onDecSec at once, which stops
        // the timer again.
        setRemainSec(_remainSec);

        if (GMethod.CheckIsInTournamentMachine()
            || (cs_main.getInstance.getPM.scene_name == "_Lobby"
            && cs_lobby_main.getInstance.getNguiTournamentLobby.visible))
            _btn_quick_play.gameObject.SetActive(false);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click is consumed by returning true, even one on neither button; other event types
        // return false.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                closeMessage();
            }
            else if (e.fromGameObj.Equals(_btn_quick_play))
            {
                // In the lobby, quick play sends client action 41 with zero arguments, opens the
                // tournament menu and returns before the join notification below is sent.
                if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                {
                    cs_net_sender.getInstance.sendClientAction(41, 0, 0);
                    cs_lobby_main.getInstance.showTournamentMenu();
                    closeMessage();
                    return true;
                }
                if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
                    cs_scratch_main.getInstance.LuckyStarGoLobbyScene = true;
                
                // Outside the lobby, including after the scratch flag above is set, the join click
                // is announced to tournament subscribers before the panel closes.
                TournamentSubject.Instance.SubjectNotify((int)ENUM_NOTIFY_KIND.NOTIFY_CLICK_TOURNAMENT_LUCKY_JOIN, null);
                closeMessage();
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                // With args, args[0] must be a boxed int and becomes the new seconds before the
                // timer starts; with null args the label is only redrawn from the current count.
                case (int)ENUM_NOTIFY_KIND.TOURNAMENT_LUCKY_UPDATE_REMAIN_TIME:
                    if (args != null)
                    {
                        _remainSec = (int)args[0];
                        _timer.Start();
                    }
                    _lab_time.text = GMethod.getTimeFromSec(_remainSec);
                    break;
                // Both a state change and a successful result only re-evaluate which status label
                // is shown.
                case (int)ENUM_NOTIFY_KIND.TOURNAMENT_LUCKY_STATE_UPDATE:
                case (int)ENUM_NOTIFY_KIND.TOURNAMENT_LUCKY_RESULT_SUCCESS:
                    checkState();
                    break;
                case (int)ENUM_NOTIFY_KIND.TOURNAMENT_LUCKY_RESULT_ERROR:
                    closeMessage();
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {

    }

    private void checkState()
    {
        // Both labels are hidden first so at most one is visible: state 2 shows ready, state 3
        // shows running, and any other value shows neither.
        _lab_ready.SetActive(false);
        _lab_running.SetActive(false);

        int temp = cs_main.getInstance.getTournamentData.LuckyStarState;
        if (temp == 2)
            _lab_ready.SetActive(true);
        else if (temp == 3)
            _lab_running.SetActive(true);
    }

    /// <summary>
    /// Restarts the one-second interval from now, then stores sec; a value of zero or less calls
    /// onDecSec straight away, which stops the timer.
    /// </summary>
    private void setRemainSec(int sec)
    {
        _timer.Stop();
        _timer.Interval = 1000;
        _timer.Start();

        _remainSec = sec;
        if (_remainSec <= 0)
        {
            onDecSec(null,null);
        }
    }
    /// <summary>
    /// Starting from 3, three ticks give 2, 1 and 0; the third tick's setRemainSec(0) calls back
    /// here with zero, which stops the timer.
    /// </summary>
    private void onDecSec(object source, ElapsedEventArgs e)
    {
        if (_remainSec > 0)
        {
            _remainSec--;
            setRemainSec(_remainSec);
        }
        else
        {
            _timer.Stop();
        }
    }

    private void closeMessage()
    {
        // The timer is stopped before the message is cleared, so no further ticks run on a closed
        // panel.
        _timer.Stop();
        cs_main.getInstance.getTournamentData.IsMessageOpen = false;
        cs_main.getInstance.getCsMM.clearMessage();
    }
}
