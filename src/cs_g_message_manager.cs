/*
 * Keeps a queue of pop-up messages and shows at most one of them at a time. The queue and the open
 * pop-up survive scene loads. addMessage wraps an id, its argument list and a uniqueness type into
 * a MessageInfo, drops duplicates of non-NORMAL types, queues the entry and then calls
 * showMessage. showMessage takes the next eligible entry and maps its id to a view class and a
 * prefab name. It keeps that view in _message_obj until clearMessage destroys it, which moves the
 * queue on to the next entry. The isLoginBefore flag decides which entries may show before the
 * lobby is entered, and which ones checkClearMessage drops at a scene change.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;//需要使用List

public class cs_g_message_manager : MonoBehaviour {
  /// <summary>
  /// 單一(不重複)訊息用的視窗 id
  /// </summary>
  public const int INDEX_NEW_UNIQUE = MessageEnum.TOTO1_OK;

  /// <summary>
  /// 訊息視窗的種類
  /// </summary>
  public static class MSG_KIND {
    public const int SYSTEM_DIALOG = MessageEnum.TOTO1_OK;
  }

  /// <summary>
  /// 訊息內容第一格: 字串來源 (只有確認鈕的系統對話框用本地字串)
  /// </summary>
  public static class BUTTON_TYPE {
    public const int ONLY_CONFIRM = 0;
  }

  /// <summary>
  /// One queued request. The id selects the pop-up in showMessage, text carries that pop-up's
  /// arguments in the order its case casts them, and isLoginBefore is computed once in init from id
  /// and text.
  /// </summary>
  class MessageInfo {
    private int _id;
    private MsgUniqueType _type;
    private bool _is_login_before;

    private ArrayList _text;

    public MessageInfo() {

    }

    public int id {
      get {
        return _id;
      }
    }

    public MsgUniqueType type {
      get {
        return _type;
      }
    }

    public bool isLoginBefore {
      get {
        return _is_login_before;
      }
    }

    /// <summary>
    /// Ids whose case never reads text, such as VIP_UP or ID_MSG, may be queued with the default
    /// null list. The error is logged only when text is actually read.
    /// </summary>
    public ArrayList text {
      get {
        if (_text == null) {
          Debug.LogError("ArrayList text == Null");
          return null;
        }
        return _text;
      }
    }

    /// <summary>
    /// _text is assigned before checkLoginBefore runs, because that method indexes _text directly
    /// rather than going through the property.
    /// </summary>
    public void init(int id, ArrayList text, MsgUniqueType type) {
      _id = id;
      _text = text;
      _type = type;
      _is_login_before = checkLoginBefore();
    }

    /// <summary>
    /// Only TOTO1, TOTO1_OK and TOTO1_OK_CANCEL can be shown before entering the lobby, and only
    /// when their first argument is not the int 1; every other id is held. The cast throws if that
    /// first element is not a boxed int, and indexing throws on an empty list.
    /// </summary>
    public bool checkLoginBefore() {
      bool return_val = false;
      switch (_id) {
        case MessageEnum.TOTO1 :
          case MessageEnum.TOTO1_OK :
          case MessageEnum.TOTO1_OK_CANCEL :
          if ((int)_text[0] == 1) {
            return_val = true;
          }
          break;
        default:
          return_val = true;
          break;
      }
      return return_val;
    }
  }

  /// <summary>
  /// Pairs the live view with the entry's type and a flag. isDestory receives the entry's
  /// isLoginBefore, so checkClearMessage knows whether to close this pop-up at a scene change.
  /// </summary>
  class MessageObj {
    private cs_ngui_base _cs_ngui_message;
    private bool _change_scene_destory;
    private MsgUniqueType _type;
    public MessageObj(cs_ngui_base cs_ngui_message, bool change_scene_destory, MsgUniqueType type) {
      _cs_ngui_message = cs_ngui_message;
      _change_scene_destory = change_scene_destory;
      _type = type;
    }
    public cs_ngui_base CsNguiMessage {
      get {
        return _cs_ngui_message;
      }
    }

    public bool isDestory {
      get {
        return _change_scene_destory;
      }
    }

    public MsgUniqueType type {
      get {
        return _type;
      }
    }
  }

  /// <summary>
  /// The pop-up currently on screen, or null. While it is set, showMessage returns at once, so only
  /// one pop-up exists at a time.
  /// </summary>
  MessageObj _message_obj;

  /// <summary>
  /// The last dequeued entry. It stays set after its pop-up closes and is null until the first
  /// dequeue. GetMsgType reads it.
  /// </summary>
  MessageInfo info;

  /// <summary>
  /// Pending entries in display order. Once the lobby is entered, index 0 is shown next, and
  /// reward-type entries are inserted at that index.
  /// </summary>
  List<MessageInfo> _message_buffer = new List<MessageInfo>();
  public cs_g_message_manager() {
    _message_obj = null;
  }

  void Awake() {
    _message_obj = null;
    // Keeps this manager, its queue and the open pop-up alive across scene loads.
    // checkClearMessage does the pruning at a change.
    DontDestroyOnLoad(gameObject);
  }


  // Use this for initialization

  void Start() {

  }


  public bool isWorkMsg() {
    if (_message_obj == null) {
      return false;
    }
    return true;
  }


  /// <summary>
  /// Non-NORMAL types are unique: a new request is dropped if a pop-up of that type is open or one
  /// is already queued. An open TOURNAMENT pop-up is destroyed instead, and that branch skips the
  /// queue check. For example, with a TOURNAMENT pop-up open and type T already buffered, adding
  /// another T still queues it.
  /// </summary>
  public void addMessage(int id, ArrayList text = null, MsgUniqueType type = MsgUniqueType.NORMAL) {
    if (type != MsgUniqueType.NORMAL) {//如果當前有彈出 判斷當前顯示的彈窗是否是同一個類型的
      if (isWorkMsg() && _message_obj.type == MsgUniqueType.TOURNAMENT) {//需要強制刪除當前正在播放的錦標賽結算彈匡
        clearTournamentMessage();
      }
      else {
        if (isWorkMsg() && _message_obj.type == type) {
          if (GameConfig.DEBUG) {
            Debug.LogError("_message_obj.type == type...return");
          }
          return;
        }
        for (int i = 0; i < _message_buffer.Count; i++) {
          MessageInfo tempMsg = _message_buffer[i];
          if (tempMsg.type == type) {
            if (GameConfig.DEBUG) {
              Debug.LogError("tempMsg.type == type...return");
            }
            return;
          }
        }
      }
    }

    MessageInfo temp_info = new MessageInfo();
    temp_info.init(id, text, type);

    // Reward-type entries go to the front so they are picked first. Other entries are appended,
    // after any open TOURNAMENT pop-up is destroyed, so the showMessage call below can open the
    // next one.
    if (type == MsgUniqueType.REWORD_GATHERINFOTMATION) {//领奖类型的彈窗优先弹出
      _message_buffer.Insert(0, temp_info);
    }
    else {
      if (isWorkMsg()) {
        if (_message_obj.type == MsgUniqueType.TOURNAMENT) {//需要强制刪除当前正在播放的锦标赛结算结果彈窗
          clearTournamentMessage();
        }
      }
      _message_buffer.Add(temp_info);
    }
    // Does nothing while a pop-up is still open; the entry then waits for clearMessage.
    showMessage();
  }

  void showMessage() {
    bool is_parent = false;
    GameObject parent = null;
    if (_message_buffer.Count == 0 || isWorkMsg()) {
      return;
    }
    // Before the lobby is entered, the first entry with isLoginBefore false is taken and the rest
    // keep their order. For example, [LEVELUP, TOTO1_OK with text[0] = 0] picks index 1, because
    // LEVELUP falls to the default case and is held. After entry, index 0 is always taken.
    int show_index = -1;
    //判断是否登入过
    if (!cs_player_self_data.getInstance.isFinishEnterLobby) {
      for (int i = 0; i < _message_buffer.Count; i++) {
        if (!_message_buffer[i].isLoginBefore) {
          show_index = i;
          break;
        }
      }
    }
    else {
      show_index = 0;
    }

    // No eligible entry: the buffer is left as it is and nothing opens until a later call.
    if (show_index == -1) {
      return;
    }
    // info is set before the entry is removed from the buffer and stays set after the pop-up
    // closes.
    info = _message_buffer[show_index];
    _message_buffer.RemoveAt(show_index);
    if (GameConfig.DEBUG) {
      Debug.Log("剩餘訊息數量:" + _message_buffer.Count);
    }
    // Each case unboxes its arguments from text in a fixed order, builds the view, wraps it with
    // the entry's isLoginBefore and type, and calls create with a prefab name and true. Unboxing
    // needs the exact boxed type: a boxed int read through a (double) cast throws
    // InvalidCastException.
    switch (info.id) {
      // Literal ids 2, 4, 5 and 6 share the generic panel and pass text through unchanged.
      case 2:
      case 4:
      case 5:
      case 6:
        _message_obj = new MessageObj(new cs_ngui_message_0(info.text), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_ngui_message_0", true);
        break;
      case MessageEnum.TOTO1_OK_CANCEL:
        _message_obj = new MessageObj(new cs_ngui_message_TOTO1_OK_CANCEL(info.text), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_TOTO1_OK_CANCEL", true);
        break;
      case MessageEnum.TOTO1_OK:
        _message_obj = new MessageObj(new cs_ngui_message_TOTO1_OK(info.text), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_TOTO1_OK", true);
        break;
      case MessageEnum.LEVELUP:
        _message_obj = new MessageObj(new cs_ngui_message_levelup((bool)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_levelup", true);
        break;
      case MessageEnum.VIP_UP:
        _message_obj = new MessageObj(new cs_ngui_message_vip_level_up(), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_vip_levelup", true);
        break;
      case MessageEnum.UNLOCK_GAME:
        _message_obj = new MessageObj(new cs_ngui_message_UnlockGame((int)info.text[0]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_UnlockGame", true);
        break;
      case MessageEnum.VIP_UNLOCK_GAME:
        _message_obj = new MessageObj(new cs_ngui_message_vip_UnlockGame((int)info.text[0]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_vip_UnlockGame", true);
        break;
      case MessageEnum.GET_REWARD:
        _message_obj = new MessageObj(new cs_ngui_message_getReward(RewardType.TOURNAMENT, info.text), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_getReward_new", true);
        break;
      case MessageEnum.LAST_SPIN:
        // If cs_main already holds this panel, it is passed to the view as its parent with
        // is_parent true; otherwise the view gets null and false. SMALL_WIN, BIG_WIN and MEGA_WIN
        // follow the same pattern.
        if (cs_main.getInstance.PanelFreeSpinEnd != null) {
          is_parent = true;
          parent = cs_main.getInstance.PanelFreeSpinEnd;
        }
        _message_obj = new MessageObj(new cs_ngui_message_FreeSpinEnd((int)info.text[0], (double)info.text[1], is_parent, parent), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_FreeSpinEnd", true);
        break;
      case MessageEnum.FEVER_END:
        // Machine 85 gets its own prefab and reads text[1]. Every other machine passes 0 and
        // ignores text[1].
        if (cs_main.getInstance.getCsNSc.MachineID == 85)
        {
          _message_obj = new MessageObj(new cs_ngui_message_feverEnd((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
          _message_obj.CsNguiMessage.create("panel_message_sherlockFreeSpinEnd", true);
        }
        else {
          _message_obj = new MessageObj(new cs_ngui_message_feverEnd((double)info.text[0], 0), info.isLoginBefore, info.type);
          _message_obj.CsNguiMessage.create("panel_message_feverEnd", true);
        }
        break;
      case MessageEnum.SMALL_WIN:
        // The argument count picks the constructor. Two arguments give (double, int). Otherwise,
        // game 9 gives (double, int, 9, int), and any other game gives (double, double, int) plus
        // an optional parent panel. For example, {500.0, 3} uses the first form. All forms share
        // one prefab.
        if (info.text.Count == 2) {
          _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
        }
        else {
          if (cs_player_self_data.getInstance.game_id == 9) {
            _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (int)info.text[1], 9, (int)info.text[2]), info.isLoginBefore, info.type);
          }
          else {
            if (cs_main.getInstance.PanelMessageBigWin != null) {
              is_parent = true;
              parent = cs_main.getInstance.PanelMessageBigWin;
            }
            _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (double)info.text[1], (int)info.text[2], is_parent, parent), info.isLoginBefore, info.type);
          }
        }
        _message_obj.CsNguiMessage.create("panel_message_big_win", true);

        break;
      case MessageEnum.BIG_WIN:
        // Two arguments give (double, int). Any other count uses only text[0], plus an optional
        // parent panel.
        if (info.text.Count == 2) {
          _message_obj = new MessageObj(new cs_ngui_message_jackpot((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
        }
        else {
          if (cs_main.getInstance.PanelMessageJackpot != null) {
            is_parent = true;
            parent = cs_main.getInstance.PanelMessageJackpot;
          }
          _message_obj = new MessageObj(new cs_ngui_message_jackpot((double)info.text[0], is_parent, parent), info.isLoginBefore, info.type);
        }
        _message_obj.CsNguiMessage.create("panel_message_jackpot", true);
        break;
      case MessageEnum.MEGA_WIN:
        if (cs_main.getInstance.PanelMessageMegaWin != null) {
          is_parent = true;
          parent = cs_main.getInstance.PanelMessageMegaWin;
        }
        _message_obj = new MessageObj(new cs_ngui_message_mega_win((double)info.text[0], is_parent, parent), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_mega_win", true);
        break;
      case MessageEnum.ACTIVITIE_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_activities((cs_announce_data_xml)info.text[0]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_activities", true);
        break;
      case MessageEnum.ACTIVITIE_BRIDGE_MSG:
        _message_obj =
          new MessageObj(new cs_ngui_message_activities_bridge((cs_announce_data_xml)info.text[0]), info.isLoginBefore,
            info.type);
        _message_obj.CsNguiMessage.create("panel_message_activities_bridge", true);
        break;
      case MessageEnum.LUCKYPAY_MSG:
        _message_obj =
          new MessageObj(
            new cs_ngui_message_luckypay((int)info.text[0], (string)info.text[1], (int)info.text[2],
              (int)info.text[3], (string)info.text[4]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_luckypay", true);
        break;
      case MessageEnum.FIRSTPAY_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_firstpay((int[])info.text[0], (string[])info.text[1], (int)info.text[2]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_firstpay", true);
        break;
      // The entry is consumed but nothing opens and _message_obj stays null. Because showMessage
      // is not called again here, the next entry waits for the next addMessage or clearMessage.
      case MessageEnum.REPORT_BUG_MSG:
        break;
      case MessageEnum.COINSTOWINBACK_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_CoinsToWinBack((double)info.text[0]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_CoinsToWinBack", true);
        break;
      case MessageEnum.ID_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_id(), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_id", true);
        break;
      case MessageEnum.RANK_BONUS_INFO_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_rank_bonus_info(), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_rank_bonus_info", true);
        break;
      case MessageEnum.GET_RANK_BONUS_OK_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_get_rank_bonus((cs_rank_payer_info)info.text[0]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_get_rank_bonus", true);
        break;
      case MessageEnum.FRIEND_REQUEST_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_friend_request(info.text), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_friends_request", true);
        break;
      case MessageEnum.CHECK_MSG:
        _message_obj =
          new MessageObj(new cs_ngui_message_check((long)info.text[0], (long)info.text[1], (int)info.text[2]), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_check", true);
        break;
      case MessageEnum.CLUB_RANK_BONUS_OK_MSG:
        // Uses the same prefab as GET_RANK_BONUS_OK_MSG, but with a different view class.
        _message_obj =
          new MessageObj(new cs_ngui_message_club_rank_bonus((ClubInfoRank)info.text[0], (int)info.text[1]),
            info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_get_rank_bonus", true);
        break;
      case MessageEnum.CLUB_RANK_BONUS_INFO_MSG:
        _message_obj =
          new MessageObj(new cs_ngui_message_club_rank_bonus_info(), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_club_rank_bonus_info", true);
        break;
      case MessageEnum.CLUB_UNLOCK_MSG:
        _message_obj =
        new MessageObj(new cs_ngui_message_club_unlock(), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("cs_ngui_message_club_unlock", true);
        break;
      case MessageEnum.FIRST_PAY_BILLING:
        _message_obj = new MessageObj(new cs_ngui_message_billing((double)info.text[0], (double)info.text[1], (double)info.text[2]),info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_billing", true);
        break;
      case MessageEnum.SCRATCH_REWARD_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_scratch_reward((double) info.text[0], (int) info.text[1]),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_scratch_reward", true);
        break;
      case MessageEnum.MAIN_INVITE_KING_KICK_OUT_MSG:
        // Both racing ids build the same view class, told apart by the id passed in, each with its
        // own prefab.
        _message_obj = new MessageObj(new cs_ngui_message_racing(MessageEnum.MAIN_INVITE_KING_KICK_OUT_MSG), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_racing_firstlogin_OK", true);
        break;
      case MessageEnum.MAIN_INVITE_KING_BACK_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_racing(MessageEnum.MAIN_INVITE_KING_BACK_MSG), info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_racing_logout_OK", true);
        break;
      case MessageEnum.MAIN_TOURNAMENT_END_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_TournamentSpinEnd((int) info.text[0], (double) info.text[1]),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_TournamentSpinEnd", true);
        break;
      case MessageEnum.MAIN_TOURNAMENT_LUCKY:
        _message_obj = new MessageObj(new cs_ngui_message_tournament_lucky((int) info.text[0], (float) info.text[1]),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_tournament_lucky", true);
        break;
      case MessageEnum.MAIN_TOURNAMENT_GET_ITEM:
        _message_obj = new MessageObj(new cs_ngui_message_getItem(info.text),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_getItemCard", true);
        break;
      case MessageEnum.MAIN_TOURNAMENT_GET_ITEM_INFO:
        _message_obj = new MessageObj(new cs_ngui_message_getItem_Info(info.text),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_getItemInfo", true);
        break;
      case MessageEnum.MAIN_ITEMCARD_ALERT_MSG:
        _message_obj = new MessageObj(new cs_ngui_message_itemcard_alert(info.text),
          info.isLoginBefore, info.type);
        _message_obj.CsNguiMessage.create("panel_message_ItemCardAlert", true);
        break;
      // An unknown id is logged and discarded; no pop-up is shown, and the queue moves on to the next.
      default:
        Debug.LogError("未知的Type id " + info.id);
        showMessage();
        break;
    }
  }

  /// <summary>
  /// Keeps only the entries that may show before the lobby, meaning isLoginBefore is false, in
  /// their original order. For example, [TOTO1_OK with text[0] = 0, LEVELUP] becomes [TOTO1_OK].
  /// </summary>
  void removeNeedDestoryMsg() {
    List<MessageInfo> temp_array = new List<MessageInfo>();
    for (int i = 0; i < _message_buffer.Count; i++) {
      MessageInfo temp_info = _message_buffer[i];
      if (!temp_info.isLoginBefore) {
        temp_array.Add(temp_info);
      }
    }
    _message_buffer.Clear();
    _message_buffer = temp_array;
  }

  /// <summary>
  /// Prunes the queue first, then closes the open pop-up if its isDestory flag is set. clearMessage
  /// then tries to show a surviving entry.
  /// </summary>
  public void checkClearMessage() {
    removeNeedDestoryMsg();
    if (_message_obj != null && _message_obj.isDestory) {
      clearMessage();
    }
  }

  /// <summary>
  /// Frees the single display slot and always tries the next entry, so calling it with nothing open
  /// simply advances the queue.
  /// </summary>
  public void clearMessage() {
    if (_message_obj != null) {
      _message_obj.CsNguiMessage.destroy();
      _message_obj = null;
    }
    showMessage();
  }

  /// <summary>
  /// Unlike clearMessage, this does not call showMessage. addMessage reaches its own showMessage
  /// call right after using it.
  /// </summary>
  void clearTournamentMessage() {
    if (_message_obj != null) {
      _message_obj.CsNguiMessage.destroy();
      _message_obj = null;
    }
  }

  /// <summary>
  /// Returns the id of the last dequeued entry, whose pop-up may already be closed. Before the
  /// first dequeue info is null, so reading .id throws NullReferenceException.
  /// </summary>
  public int GetMsgType() {
    return info.id;
  }

  /// <summary>
  /// Only valid while isWorkMsg() is true; otherwise _message_obj is null.
  /// </summary>
  public cs_ngui_base GetNguiMessageObj() {
    return _message_obj.CsNguiMessage;
  }

  //移除全部刮刮乐翻牌结算彈窗
  public void removeScratchRewardMsg() {
    if (_message_buffer.Count == 0) {
      return;
    }

    // Walks backward so RemoveAt never shifts an entry not yet visited. Only buffered entries are
    // removed; the open pop-up is left as it is.
    for (int i = _message_buffer.Count - 1; i >= 0; i--) {
      if (_message_buffer[i].id == MessageEnum.MAIN_SCRATCH_REWARD_MSG) {
        _message_buffer.RemoveAt(i);
      }
    }
  }
}
