/*
 * Parses server packets for the partial cs_main class and for a shared player-data loader, and
 * broadcasts the results through a small observer pattern. Each handler reads fields from a
 * TcpNet.FlashResponseBase in a fixed order, so every read must match the sender's byte layout. It
 * then writes the values into shared singletons such as GambleData and RacingData, passes the
 * packet to a controller that reads it, or sends an ArrayList through CommonSubject or
 * PlayInfoSubject. cs_net_object_data_loader reads player records and applies typed value updates
 * through a table of delegates. A Subject calls each attached Observer, and each Observer calls
 * every callback registered under a name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Gamble;
using Game.Core.Data;
using Game.Racing;
using System;
using Game.Core.Common;

public partial class cs_main : cs_proc_base
{
  /// <summary>
  /// Created once when the type is initialized and shared by every cs_main instance.
  /// </summary>
  private static cs_proc_manager _proc_manager = new cs_proc_manager();
  private static cs_main instance = null;  //單例模式的實體
  //--------------

  #region flashRecevie

  //20160118 新JP-WIN+JP+OneBet+WIN扣積分
  private void OnBetData(TcpNet.FlashResponseBase prt)
  {
    // Packets that arrive outside the in-game state are dropped before any field is read.
    if (cs_player_self_data.getInstance.playerState != (int)cs_player_self_data.PlayerState.POS_GAME) return;

    // Reading this leading byte moves the stream so the array count after it is read at the right
    // offset.
    int nBetIDCount = (int)prt.readByte();
    int arrayCnt = (int)prt.readByte();

    // An empty array means nothing is added, no ticket animation plays and no flash effect is
    // shown.
    if (arrayCnt <= 0)
      return;

    string[] numStr = new string[arrayCnt];
    for (int i = 0; i < arrayCnt; i++)
    {
      int nValue = (int)prt.readByte();
      // Values above 6 are split into tens and units joined by '|'; 23 becomes "2|3" and 10
      // becomes "1|0". Values up to 6 stay a single number, so 5 becomes "5".
      if (nValue > 6)
      {
        numStr[i] = string.Format("{0}|{1}", nValue / 10, nValue % 10);
      }
      else
      {
        numStr[i] = nValue.ToString();
      }
    }
    // The second pass reads one count byte per entry, in the same order as the numbers read above,
    // so the two arrays must arrive back to back.
    for (int i = 0; i < arrayCnt; i++)
    {
      int count = (int)prt.readByte();
      // A count of 1 adds the entry once. Otherwise the loop adds it count times, so 0 adds
      // nothing and 3 adds it three times.
      if (count == 1)
      {
        GambleData.Instance.AddBetInputButton(numStr[i]);

        //把選好的號碼放到儀表板
        GambleData.Instance.betQuantity += 1;
        // The ticket animation fires only on the add that makes betQuantity exactly 10. Later adds
        // past 10 do not fire it again.
        if (GambleData.Instance.betQuantity == 10)
        {
          if (cs_horsebet_main.getInstance != null)
          {
            cs_horsebet_main.getInstance.showTicketAni();
          }
        }
      }
      else
      {
        for (int j = 0; j < count; j++)
        {
          GambleData.Instance.AddBetInputButton(numStr[i]);

          //把選好的號碼放到儀表板
          GambleData.Instance.betQuantity += 1;
          if (GambleData.Instance.betQuantity == 10)
          {
            if (cs_horsebet_main.getInstance != null)
            {
              cs_horsebet_main.getInstance.showTicketAni();
            }
          }
        }
      }
    }
    //閃爍投新增的號碼
    if (cs_horsebet_main.getInstance != null)
    {
      // Runs once after all adds, so the new entries flash together.
      cs_horsebet_main.getInstance.ShowAddBetEffect();
    }
  }

  //20160115 新JP-投注後獎金資訊
  private void OnWinMoney(TcpNet.FlashResponseBase prt)
  {
    //贏得現金
    long nWillWinMoney = (long)prt.readC_DWORDLONG();
    //JP 現金獎金
    long nJPWinMoney = (long)prt.readC_DWORDLONG();
    //一顆星星等於的現金
    long nStarWinMoney = (long)prt.readC_DWORDLONG();
    //目前 JP 的行情(1~3)
    int nJPMode = prt.readInt();

    // All four fields are read before the null check, so the stream is consumed even when no
    // GambleData exists.
    GambleData gambleData = GambleData.Instance;
    if (gambleData != null)
    {
      gambleData.willWinMoney = nWillWinMoney;
      gambleData.starWinMoney = nStarWinMoney;
      gambleData.jpWinMoney = nJPWinMoney;
      gambleData.SetLotteryType(nJPMode);

      if (GameConfig.DEBUG)
        UnityEngine.Debug.Log("-->" + " willWinMoney = " + nWillWinMoney 
                                    + ",  starWinMoney = " + nStarWinMoney
                                    + ",  jpWinMoney = " + nJPWinMoney
                                    + ",  jpMode = " + nJPMode
        );
    }
  }

  //[PK]勝場獎勵資訊
  private void OnRankStData(TcpNet.FlashResponseBase prt)
  {
    // The player's rank object reads the packet itself.
    cs_player_self_data.getInstance.PlayerRank.OnRankStData(prt);
  }

  //20160118 新JP-Current 6 races 馬序
  private void OnGambleJPAndRank(TcpNet.FlashResponseBase prt)
  {
    GambleData gambleData = GambleData.Instance;

    // lotteryNumber is cleared here, but the six ranks go through SetInGameRank and are not put
    // back into lotteryNumber.
    gambleData.lotteryNumber.Clear();
    string ranks = string.Empty;
    // The packet holds exactly six rank bytes and then one mode byte. The ranks string only feeds
    // the debug log, for example "3,1,5,2,6,4,".
    for (int i = 0; i < 6; i++)
    {
      int lotteryNumberID = (int)prt.readByte();
      gambleData.SetInGameRank(lotteryNumberID);
      ranks += lotteryNumberID + ",";
    }

    int jpMod = (int)prt.readByte();

    if (GameConfig.DEBUG)
      UnityEngine.Debug.Log("-->" + " Rank(馬序) = " + ranks + " Mod = " + jpMod);

    gambleData.SetRacingType(jpMod);
  }

  //20160120 對戰馬換股
  private void OnSetRacingData(TcpNet.FlashResponseBase prt)
  {
    int nItemId = (int)prt.readByte();

    // Item 1 resets the diff data first, so the blocks that follow are stored on a fresh set.
    if (nItemId == 1)
    {
      DataContainerManager.Instance.GetDataContainer<RacingData>().InitDiffDatas();
    }

    for (int i = 1; i <= 10; ++i)
    {
      // Each of the ten rows has six entries keyed 1 to 6, one byte each, so the packet carries 60
      // row bytes after the item byte.
      Dictionary<int, int> modifier = new Dictionary<int, int>();

      for (int j = 1; j <= 6; j++)
      {
        int row = (int)prt.readByte();
        modifier.Add(j, row);
      }

      // z = i + (nItemId - 1) * 10, so item 1 fills z 1 to 10 and item 2 fills 11 to 20. For
      // example, nItemId 3 and i 4 give 24.
      int z = i + ((nItemId - 1) * 10);

      DataContainerManager.Instance.GetDataContainer<RacingData>().SetDiffZData(z, modifier);
    }
  }

  //20160120 對戰馬換股
  private void OnSetRacingFinalData(TcpNet.FlashResponseBase prt)
  {
    // Same six-byte layout as one row of OnSetRacingData, stored as the final row.
    Dictionary<int, int> modifier = new Dictionary<int, int>();

    for (int j = 1; j <= 6; j++)
    {
      int row = (int)prt.readByte();
      modifier.Add(j, row);
    }

    DataContainerManager.Instance.GetDataContainer<RacingData>().SetFinalDiffZData(modifier);
  }

  //20160121 對戰馬的總股價
  private void OnSetRacingAutoData(TcpNet.FlashResponseBase prt)
  {

  }

  //20160122 對戰馬
  private void OnSetHorseInfoSessionText(TcpNet.FlashResponseBase prt)
  {
    // The 32-bit session value reaches the UI only when the horse-bet screen instance exists.
    uint session = prt.readC_DWORD();

    if (cs_horsebet_main.getInstance != null)
    {
      cs_horsebet_main.getInstance.SetHorseInfoSessionText(session);
    }
  }

  //20160122 TGA-我的贏取號碼
  private void OnWhrSerialno(TcpNet.FlashResponseBase prt)
  {
    // The serial is split into its decimal digits and left-padded with zeros to six. For 4521 the
    // string has length 4, so the digits 4,5,2,1 are added and two zeros are inserted in front,
    // giving [0,0,4,5,2,1].
    int nSerialNo = (int)prt.readInt();
    string nSerialNoStr = nSerialNo.ToString();
    string[] winSerialno = new string[6];

    // Clearing first means the list holds only this packet's digits after the refill.
    GambleData.Instance.myLotteryNumber.Clear();

    if (GameConfig.DEBUG)
      UnityEngine.Debug.LogWarning("nSerialNo(馬券號碼): " + nSerialNo);

    // Number of leading zeros needed to reach six digits; it is 0 when the serial already has six
    // digits.
    int count = winSerialno.Length - nSerialNoStr.Length;

    for (int i = 0; i < nSerialNoStr.Length; i++)
    {
      winSerialno[i] = nSerialNoStr.Substring(i, 1);
      if (GambleData.Instance != null)
        GambleData.Instance.myLotteryNumber.Add(int.Parse(winSerialno[i]));
    }

    for (int i = 0; i < count; i++)
    {
      GambleData.Instance.myLotteryNumber.Insert(0, 0);
    }
  }

  //20160122 TGA-中香檳號碼(JP)
  private void OnWhrJPSerialno(TcpNet.FlashResponseBase prt)
  {
    // Same digit split and zero padding as OnWhrSerialno, but the result goes into lotteryNumber.
    // For example, 87 becomes [0,0,0,0,8,7].
    int nJPSerialNo = (int)prt.readInt();
    string nJPSerialNoStr = nJPSerialNo.ToString();
    string[] JPserialno = new string[6];

    GambleData.Instance.lotteryNumber.Clear();

    int count = 6 - nJPSerialNoStr.Length;

    for (int i = 0; i < nJPSerialNoStr.Length; i++)
    {
      JPserialno[i] = nJPSerialNoStr.Substring(i, 1);

      if (GambleData.Instance != null)
        GambleData.Instance.lotteryNumber.Add(int.Parse(JPserialno[i]));
    }

    for (int i = 0; i < count; i++)
    {
      GambleData.Instance.lotteryNumber.Insert(0, 0);
    }

    // The racing screen receives the list after padding, so it always gets the padded digits.
    if (cs_horseracing_main.getInstance != null)
    {
      cs_horseracing_main.getInstance.saveJPSerialno(GambleData.Instance.lotteryNumber);
    }
  }

  //20160122 TGA-投注狀態
  private void onInvestmentState(TcpNet.FlashResponseBase prt)
  {
    int type = prt.readC_WORD(); //0 退出投注 1 開始投注
    uint acc_ID = prt.readC_DWORD(); // 玩家id
    int moneyMode = prt.readByte(); // 幣別模式
    int totalMoney = prt.readInt(); //本期總投注金
    int jpFrame = prt.readInt(); // JP中獎 {1,2,3}
    // Seven 16-bit values follow the fixed fields.
    int[] playArea = new int[7];
    for (int i = 0; i < 7; i++)
    {
      playArea[i] = prt.readC_WORD();
    }

    // The list order (acc_ID, moneyMode, jpFrame, playArea, totalMoney) differs from the read
    // order. Observers read the entries by position, so this order must be kept.
    ArrayList list = new ArrayList();
    list.Add(acc_ID);
    list.Add(moneyMode);
    list.Add(jpFrame);
    list.Add(playArea);
    list.Add(totalMoney);

    // Type values other than 0 and 1 are read but broadcast nothing.
    if (type == 0)
    {
      // 退出投注
      CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_INVESTMENT_LEAVE, list);
    }
    else if (type == 1)
    {
      // 開始投注, 更新下注頁面
      CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_INVESTMENT_ENTER, list);
    }
  }

  private void onInvestmentMoney(TcpNet.FlashResponseBase prt)
  {
    // Only userMoney is forwarded. The first two fields are read so the stream reaches it.
    int userLimit = prt.readC_WORD();
    int investmentSec = prt.readInt();
    double userMoney = prt.readC_DWORDLONG();

    // Observers get a one-element list holding the money as a double.
    PlayInfoSubject.Instance.SubjectNotify(PlayInfoSubject.ACTION_HORSE_INVESTMENT_MONEY, new ArrayList { userMoney });
  }

  /// <summary>
  /// 刮刮樂獲取所有資訊
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchGetAllInfo(TcpNet.FlashResponseBase prt)
  {
    // Each scratch-card handler here hands the unread packet straight to the scratch controller,
    // which does its own parsing.
    _cs_scratch_control.setScratchLobbyData(prt);
  }

  /// <summary>
  /// 刮刮樂加入
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchJoin(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.joinScratch(prt);
  }

  /// <summary>
  /// 刮刮樂離開
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchLeave(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.leaveScratch(prt);
  }

  /// <summary>
  /// 刮刮樂Turn結果
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchResult(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.scratchResult(prt);
  }

  /// <summary>
  /// 刮刮樂領取獎勵結果
  /// </summary>
  private void onScratchClaim(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.scratchClaim(prt);
  }

  /// <summary>
  /// 刮刮樂其他人加入刮卡訊息包
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchInfo(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.scratchInfo(prt);
  }

  /// <summary>
  /// 刮刮樂更新剩餘卡
  /// </summary>
  /// <param name="prt"></param>
  private void onScratchUpdateRemain(TcpNet.FlashResponseBase prt)
  {
    _cs_scratch_control.scratchUpdateRemain(prt);
  }

  #endregion flashRecevie

  #region 幸運儲蓄袋相關_SlotsPiggyBank

  /// <summary>
  /// 排行榜資訊
  /// </summary>
  /// <param name="prt"></param>
  private void OnDailyBoardInfo(TcpNet.FlashResponseBase prt)
  {
    // The daily board handlers likewise leave all parsing to the daily rank controller.
    _cs_dailyRank_control.setDailyBoardInfo(prt);
  }

  /// <summary>
  /// 排行榜獎項資訊
  /// </summary>
  /// <param name="prt"></param>
  private void OnDailyBoardPrizeInfo(TcpNet.FlashResponseBase prt)
  {
    _cs_dailyRank_control.setDailyBoardPrizeInfo(prt);
  }

  /// <summary>
  /// 排行榜通知更新(伺服器主動通知)
  /// </summary>
  /// <param name="prt"></param>
  private void OnDailyBoardUpdate(TcpNet.FlashResponseBase prt)
  {
    _cs_dailyRank_control.setDailyBoardUpdate(prt);
  }

  #endregion

  #region 金錢返還
  /// <summary>
  /// Reads one byte, one int and three 32-bit values, unpacks dwState into 2-bit button states, and
  /// broadcasts all five under SUBJ_MONEY_REBOUND.
  /// </summary>
  private void OnMoneyReboundInfo(TcpNet.FlashResponseBase prt)
  {
    int shouldShow = (int)prt.readByte();
    int nShowID = (int)prt.readInt();
    uint dwPayCash = (uint)prt.readC_DWORD();
    uint dwRemainSec = (uint)prt.readC_DWORD();
    uint dwState = (uint)prt.readC_DWORD();
    if (GameConfig.DEBUG)
      UnityEngine.Debug.LogWarning("是否顯示 = " + shouldShow + ",  nShowID = " + nShowID + ",  dwPayCash = " + dwPayCash + ",  dwRemainSec = " + GMethod.getTimeFromSec(dwRemainSec) + ", dwState = " + dwState);

    // 分析每關按鈕狀態:
    // * 0x00: 可以領獎
    // * 0x01: 不可以領, 還沒過關
    // * 0x02: 不可以領, 已經領完
    string strState = System.Convert.ToString(dwState, 2);

    // arraySize is the number of 2-bit groups, which is the binary length divided by two and
    // rounded up. For example, dwState 22 is "10110", length 5, giving 3 slots. A dwState of 0
    // gives "0" and one slot, left at 0.
    int arraySize = strState.Length / 2;
    if (strState.Length % 2 != 0)
    {
      arraySize += 1;
    }

    int[] buttonState = new int[arraySize];
    int arrayIndex = 0;

    // The low two bits are taken first, so buttonState[0] is the lowest pair. For 22: 22 % 4 = 2
    // and the value shifts to 5; 5 % 4 = 1 and it shifts to 1; 1 % 4 = 1 and it shifts to 0. The
    // result is [2,1,1]. Each pass removes two bits, so the loop fills exactly arraySize slots.
    while (dwState > 0)
    {
      int value = (int)dwState % 4;
      dwState >>= 2;
      buttonState[arrayIndex] = value;
      if (GameConfig.DEBUG)
        UnityEngine.Debug.LogWarning("dwState = " + dwState + ", state[" + arrayIndex + "] = " + value);
      arrayIndex++;
    }
    // Observers receive the values by position: shouldShow, nShowID, dwPayCash, dwRemainSec,
    // buttonState.
    ArrayList list = new ArrayList();
    list.Add(shouldShow);    
    list.Add(nShowID);
    list.Add(dwPayCash);
    list.Add(dwRemainSec);
    list.Add(buttonState);

    CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_MONEY_REBOUND, list);
  }
  #endregion 金錢返還

  #region 道具回扣卷
  private void OnGetItemCardList(TcpNet.FlashResponseBase prt)
  {
    // Each entry takes 4+2+2+1 bytes. The count is a single byte, so the list has at most 255
    // entries.
    int size = (int)prt.readByte();

    if (size != 0)
    {
      List<cs_item_card_data> data = new List<cs_item_card_data>();
      for (int i = 0; i < size; ++i)
      {
        cs_item_card_data tmpData = new cs_item_card_data();
        tmpData.ID = (uint)prt.readC_DWORD();//道具ID
        tmpData.xmlID = (int)prt.readC_WORD();//道具編號
        tmpData.count = (int)prt.readC_WORD();//持有張數
        // Any nonzero byte counts as true.
        tmpData.isTimeOut = prt.readByte() == 0 ? false : true;//是否有期限
        data.Add(tmpData);
      }
      // The new list replaces the stored one. A size of 0 leaves it empty.
      getInstance.itemCardListData.Clear();
      getInstance.itemCardListData = data;
    }
    else
    {
      getInstance.itemCardListData.Clear();
    }

    // Only the size is broadcast. Observers that need the cards read itemCardListData from the
    // singleton.
    ArrayList args = new ArrayList();
    args.Add(size);
    CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_ITEM_CARD_LIST, args);
  }

  private void OnGetItemCardInfo(TcpNet.FlashResponseBase prt)
  {
    uint ID = (uint)prt.readC_DWORD();//道具ID
    int xmlID = (int)prt.readC_WORD();//道具編號
    int count = (int)prt.readC_WORD();//持有張數
    bool isTimeOut = prt.readByte() == 0 ? false : true;//是否有期限
    uint remainSec = (uint)prt.readC_DWORD();//剩餘時間 ( 秒 )
    // Each reward entry is one type byte and one 32-bit value, repeated rewardSize times.
    int rewardSize = (int)prt.readByte();
    cs_reward_info_data[] rewardList = new cs_reward_info_data[rewardSize];
    for (int i = 0; i < rewardSize; ++i)
    {
      rewardList[i] = new cs_reward_info_data();
      rewardList[i].rewardType = (int)prt.readByte();//獲獎類型
      rewardList[i].rewardValue = (uint)prt.readC_DWORD();//獲獎數量
    }

    // Observers index these seven values by position, so the order here is part of the message.
    ArrayList args = new ArrayList();
    args.Add(ID);
    args.Add(xmlID);
    args.Add(count);
    args.Add(isTimeOut);
    args.Add(remainSec);
    args.Add(rewardSize);
    args.Add(rewardList);

    CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_ITEM_CARD_INFO, args);
  }

  private void OnGetItemUseResult(TcpNet.FlashResponseBase prt)
  {
    uint ID = (uint)prt.readC_DWORD();//道具ID
    int rewardSize = (int)prt.readByte();
    cs_reward_info_data[] rewardList = new cs_reward_info_data[rewardSize];
    string rewardStr = string.Empty;
    for (int i = 0; i < rewardSize; ++i)
    {
      rewardList[i] = new cs_reward_info_data();
      rewardList[i].rewardType = (int)prt.readByte();//獲獎類型
      rewardList[i].rewardValue = (uint)prt.readC_DWORD();//獲獎數量
      // Each reward adds one localized line. A type outside the three handled cases adds only the
      // newline below.
      switch (rewardList[i].rewardType)
      {
        case DefItemCard.REWARD_TYPE_USER_CASH:
          // The "%s" placeholder in text 2205 is replaced by the reward amount.
          rewardStr += string.Format(cs_xml_data.getInstance.getStr(2205).Replace("%s", rewardList[i].rewardValue.ToString()));
          break;
        case DefItemCard.REWARD_TYPE_BONUS:
          // The bonus line is built in two steps. The amount replaces "%msg + %s1" in text 807,
          // and that result replaces "%gift" in text 1416.
          string bonusStr = string.Format(cs_xml_data.getInstance.getStr(807).Replace("%msg + %s1", rewardList[i].rewardValue.ToString()));
          rewardStr += string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift", bonusStr));
          break;
        case DefItemCard.REWARD_TYPE_BOX_LEVEL:
          string boxLevelStr = string.Empty;
          // A box level other than the three listed leaves boxLevelStr empty, so "%gift" is
          // replaced by nothing.
          switch (rewardList[i].rewardValue)
          {
            case DefItemCard.BOX_LEVEL_NORMAL:
              boxLevelStr = cs_xml_data.getInstance.getStr(10031);// "普通";
              break;
            case DefItemCard.BOX_LEVEL_CHARM:
              boxLevelStr = cs_xml_data.getInstance.getStr(10033);// "魅力";
              break;
            case DefItemCard.BOX_LEVEL_MAGIC:
              boxLevelStr = cs_xml_data.getInstance.getStr(10035);// "魔幻";
              break;
          }
          rewardStr += string.Format(cs_xml_data.getInstance.getStr(1416).Replace("%gift", boxLevelStr));
          break;
      }
      // A newline follows every reward, so the text ends with a trailing newline whenever any
      // reward exists.
      rewardStr += "\n";
    }

    ArrayList args1 = new ArrayList();
    args1.Add(DefPublish.CHAT_TYPE_SAY_ALL);
    args1.Add(rewardStr);
    // The reward summary is shown as a GM bubble message with the say-all chat type.
    getInstance.getCsMM.addMessage(BubbleMsgManager.TYPE_GM_MSG, args1, MsgUniqueType.NORMAL);
  }

  private void printGMMsgForPublish(string data)
  {
    // Does nothing when the publish log view is missing or the text is null or empty.
    if (_cs_ngui_gm_publish == null || string.IsNullOrEmpty(data)) return;
    _cs_ngui_gm_publish.printPublishLog(data);
  }

  /// <summary>
  /// Uses the same reward layout as OnGetItemCardInfo, but the result goes to the bubble message
  /// manager as an item-card list message instead of through a subject.
  /// </summary>
  private void OnGetItemCardXmlInfo(TcpNet.FlashResponseBase prt)
  {
    int xmlID = (int)prt.readC_WORD();//道具編號
    int rewardSize = (int)prt.readByte();
    cs_reward_info_data[] rewardList = new cs_reward_info_data[rewardSize];
    for (int i = 0; i < rewardSize; ++i)
    {
      rewardList[i] = new cs_reward_info_data();
      rewardList[i].rewardType = (int)prt.readByte();//獲獎類型
      rewardList[i].rewardValue = (uint)prt.readC_DWORD();//獲獎數量
    }

    ArrayList args = new ArrayList();
    args.Add(xmlID);
    args.Add(rewardSize);
    args.Add(rewardList);

    getInstance.getCsMM.addMessage(BubbleMsgManager.TYPE_ITEM_CARD_LIST, args, MsgUniqueType.NORMAL);
  }
  #endregion
  #region 寶箱
  private void OnGetLuckyBoxInfo(TcpNet.FlashResponseBase prt)
  {
    // Wire order is int, 64-bit, byte, then 32-bit. Observers get the four values in that same
    // order.
    int boxLevel = (int)prt.readInt();
    double bonusPoints = (double)prt.readC_DWORDLONG();
    int BCNum = (int)prt.readByte();
    uint remainSec = (uint)prt.readC_DWORD();

    if (GameConfig.DEBUG)
      UnityEngine.Debug.Log("寶箱等級 = " + boxLevel + ", 目前積分 = " + bonusPoints + ", BC數量 = " + BCNum + ", 剩餘時間 = " + remainSec);
    ArrayList list = new ArrayList();
    list.Add(boxLevel);
    list.Add(bonusPoints);
    list.Add(BCNum);
    list.Add(remainSec);

    CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_LUCKY_BOX, list);
  }
  #endregion

  private void OnSetFireOpenAppData(TcpNet.FlashResponseBase prt)
  {
    int nIsFirstOpenApp = (int)prt.readByte();

    // Only positive values are stored, and a zero leaves any earlier stored value unchanged. The
    // key ends with the account ID, so each account on the device keeps its own flag.
    if (nIsFirstOpenApp > 0)
    {
      string _key = DefPublish.SharedPrefKeyIsFirstOpenApp + _cs_player_self_data.full_show_info.accID.ToString();
      PlayerPrefs.SetInt(_key, nIsFirstOpenApp);
    }
  }

  /// <summary>
  /// Packs one int from game_id in bits 16 and up, type_id in bits 12 to 15, country_id in bits 8
  /// to 11 and bet_id in the low 8 bits. For example, game 5, type 1, country 3 and bet 7 give
  /// (5&lt;&lt;16)|(1&lt;&lt;12)|(3&lt;&lt;8)|7 = 332551 (0x51307).
  /// </summary>
  public int GetAreaGroup(int bet_id, int game_id = -1)
  {
    // The default of -1 means the game is looked up from bet_id.
    if (game_id == -1)
    {
      game_id = DefGameID.GetGameID(bet_id);

    }
    // 1 ~ 99 各遊戲桌號
    // (數值0)GG_XX_YY_ZZ_(BBBB)      //位元切割法

    //遊戲      區域      賠率表    id
    //(GG)      (XX)      (YY)      (BBBB)

    //游戲id    區域id    賠率表    各遊戲桌號

    //GG遊戲類型 1=老虎機 2=BACC 3=Roulette(俄羅斯輪盤)
    //XX銀行種類 1=美金 2=RMB(人民幣) 3=QD(騎評劵)
    //YY對應區域語系的賠率資料, 賠率表的index。
    //ZZ           0=實機(機檯)  1 = 實人 (歡樂) ... 遊戲種類，如真人還是機械

    int result = 0;
    int type_id = 1;                    //目前是馬
    int country_id = _cs_player_self_data.GET_LOCALE_TEMPO();  //當前語系
    // The two R game IDs always use country_id 2, whatever the player's locale.
    if (game_id == DefGame.GR_ID_R || game_id == DefGame.GR_ID_REAL_R)
    {
      country_id = 2;
    }

    // For GRAND_PRIX, bet IDs above the One_Bet marker are shifted down by it before packing.
    if (game_id == DefGame.GR_ID_GRAND_PRIX && bet_id > DefBaccaratGame.One_Bet_Id_Represent)
    {
      bet_id -= DefBaccaratGame.One_Bet_Id_Represent;
    }

    // The fields are combined with OR, not added. bet_id fits only 0 to 255 without touching the
    // country_id bits.
    result = (game_id << 16) | (type_id << 12) | (country_id << 8) | bet_id;

    return result;
  }
}
//------------------------

public class cs_net_object_data_loader
{
  /// <summary>
  /// Maps an update type to its handler. It is filled by the constructor and used by
  /// UpdateDataToObj.
  /// </summary>
  private Dictionary<uint, UpdateFun> _update_data_func = null;

  public cs_net_object_data_loader()
  {
    initUpdateDataFunction();
  }

  //***-------- 部分讀取
  protected void readPlayerShowInfo(cs_player_full_show_info info_show, TcpNet.FlashResponseBase prt)
  {
    // In the short layout, points and points_bonus are not sent and are reset to 0. main_exp comes
    // after ach_points here, unlike in the full layout.
    info_show.state = prt.readUnsignedByte();
    info_show.accID = (uint)prt.readUint();
    info_show.login_web_type = prt.readUnsignedShort();         //OK
    info_show.len_login_web_UID = prt.readUnsignedShort();    //OK
    info_show.len_nickname = prt.readUnsignedShort();
    info_show.points = 0;      //OK
    info_show.points_bonus = 0;      //OK
    info_show.main_level = prt.readUnsignedShort();   //OK
    info_show.main_title = prt.readUnsignedShort();    //OK
    info_show.flag = (uint)prt.readUint();       //OK
    info_show.ach_points = (uint)prt.readUint();
    info_show.main_exp = prt.readDouble();
    info_show.money = prt.readDouble();      //OK
    info_show.chips = prt.readDouble();      //OK
    info_show.profileImage = prt.readUnsignedByte();
  }

  /// <summary>
  /// The full layout adds points, points_bonus, the two money records, four arrays and a fan flag.
  /// Each array is filled to its existing length on the info object, so those lengths must match
  /// what the server sends.
  /// </summary>
  protected void readPlayerFullShowInfo(cs_player_full_show_info info_show, TcpNet.FlashResponseBase prt)
  {
    info_show.state = prt.readUnsignedByte();          //***-------- 部分讀取

    info_show.accID = (uint)prt.readUint();
    info_show.login_web_type = prt.readUnsignedShort();         //OK
    info_show.len_login_web_UID = prt.readUnsignedShort();    //OK
    info_show.len_nickname = prt.readUnsignedShort();
    info_show.points = prt.readInt();      //OK
    info_show.points_bonus = prt.readInt();      //OK
    info_show.main_exp = prt.readDouble();
    info_show.main_level = prt.readUnsignedShort();   //OK
    info_show.main_title = prt.readUnsignedShort();    //OK
    info_show.flag = (uint)prt.readUint();       //OK
    info_show.money = prt.readDouble();      //OK
    info_show.chips = prt.readDouble();      //OK
    info_show.ach_points = (uint)prt.readUint();
    info_show.max_have_money = prt.readDouble();
    info_show.once_win_money = prt.readDouble();

    int tmp_int;

    for (tmp_int = 0; tmp_int < info_show.ach_tournament_best.Length; tmp_int++)
      info_show.ach_tournament_best[tmp_int] = prt.readUnsignedShort();
    for (tmp_int = 0; tmp_int < info_show.ach_special.Length; tmp_int++)
      info_show.ach_special[tmp_int] = prt.readUnsignedShort();
    for (tmp_int = 0; tmp_int < info_show.ach_recent.Length; tmp_int++)
      info_show.ach_recent[tmp_int] = prt.readUnsignedShort();
    for (tmp_int = 0; tmp_int < info_show.week_win_game.Length; tmp_int++)
      info_show.week_win_game[tmp_int] = prt.readDouble();

    // Any nonzero byte becomes true.
    info_show.fan_page_fans = System.Convert.ToBoolean(prt.readByte());
    info_show.profileImage = prt.readUnsignedByte();
  }

  public void readPlayerDollData(TcpNet.FlashResponseBase prt)
  {
    // Skips 20 unsigned shorts (40 bytes) without keeping them, so the reads after it stay
    // aligned.
    for (int tmp_int = 0; tmp_int < 20; tmp_int++)
      prt.readUnsignedShort();  //***
  }

  //----------- 讀取進入遊戲的玩家資料
  public void loadPlayerData(cs_player_data player_data, TcpNet.FlashResponseBase prt)
  {
    // The two strings come last because their lengths are read in the header block first.
    readPlayerShowInfo(player_data.full_show_info, prt);
    readPlayerDollData(prt);

    player_data.full_show_info.login_web_UID = prt.readUTFBytes((int)player_data.full_show_info.len_login_web_UID);
    player_data.full_show_info.nickname = prt.readUTFBytes((int)player_data.full_show_info.len_nickname);
  }

  //----------- 讀取玩家自己資料
  public void loadPlayerSelfData(cs_player_self_data player_data, TcpNet.FlashResponseBase prt)
  {
    readPlayerFullShowInfo(player_data.full_show_info, prt);
    readPlayerDollData(prt);

    player_data.game_id = prt.readUnsignedByte();
    player_data.play_area_id = prt.readUnsignedShort();
    player_data.total_got_money = prt.readDouble();  //***
    int vipLevel = prt.readByte();
    double totalPay = prt.readDouble();  //***
    // A VIP level of 0 or below is treated as 1.
    if (vipLevel <= 0) vipLevel = 1;

    // The level-up notice goes out only when total pay or the level differs from the stored
    // values. vip_level_old keeps the previous level for observers, and the notice carries no
    // arguments.
    if (totalPay != player_data.total_pay || vipLevel != player_data.vip_level)
    {
      player_data.vip_level_old = player_data.vip_level;
      player_data.vip_level = vipLevel;
      player_data.total_pay = totalPay;

      CommonSubject.Instance.SubjectNotify(CommonSubject.SUBJ_VIP_LEVEL_UP, null);
    }

    // itemCardID sits between the VIP fields and the two strings in the layout.
    player_data.itemCardID = (int)prt.readC_DWORD();
    player_data.full_show_info.login_web_UID = prt.readUTFBytes((int)player_data.full_show_info.len_login_web_UID);
    player_data.full_show_info.nickname = prt.readUTFBytes((int)player_data.full_show_info.len_nickname);
  }

  //--------- 接年處理
  public cs_update_object_data UpdateDataToObj(TcpNet.FlashResponseBase prt)
  {
    // The record is 4+4+2+4+4+8 bytes and is always read in full. The method returns null when
    // self data is missing, the type is POINT_MULTI or higher, or no matching player is found.
    cs_update_object_data data = new cs_update_object_data();

    data.net_obj_id = (uint)prt.readUint();
    data.acc_id = (uint)prt.readUint();
    data.type = prt.readUnsignedShort();          //EN_NET_OBJECT_UPDATE_VALUE_TYPE{都是靠這個判斷}    //OK
    data.value1 = prt.readInt();
    data.value2 = prt.readInt();
    data.value3 = prt.readDouble();   //***

    cs_player_self_data player_self_data = cs_player_self_data.getInstance;
    if (player_self_data == null)
      return null;

    if (data.type < (int)DefEnNetObjectUpdateType.POINT_MULTI)
    {
      cs_player_data player_data = null;
      // An update for the player's own net ID goes to the self data. Other IDs are looked up in
      // the controller for the current table's game, and games not listed leave player_data null.
      if (data.net_obj_id == player_self_data.net_id)
      {
        player_data = player_self_data;
      }
      else
      {
        switch (player_self_data.table_Info.game_id)
        {
          case DefGame.GR_ID_MECHANICAL:
          case DefGame.GR_ID_REAL_SPIN:
          case DefGame.GR_ID_TREASURE_BOWL:
          case DefGame.GR_ID_GOLD_VACCA:
            player_data = cs_main.getInstance.getCsGc.getSlotsPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_SUPER_MARIO:
            player_data = cs_main.getInstance.getCsMc.getMarioPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_FRUIT_KING:
          case DefGame.GR_ID_KOI_GATE:
            player_data = cs_main.getInstance.getCsNSc.getSlotsPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_BACCARAT:
            player_data = cs_main.getInstance.getCsBjc.getPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_FIVE_POKER:
            player_data = cs_main.getInstance.getCs5Poker.getPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_PACHINKO_SLOTS:
            player_data = cs_main.getInstance.getCsPachiSlot.getPlayerData(data.net_obj_id);
            break;
          case DefGame.GR_ID_CLASSIC_SLOTS:
            player_data = cs_main.getInstance.getCsClassic.getSlotsPlayerData(data.net_obj_id);
            break;
        }
      }

      if (player_data != null)   //*** 暫時避免由於net_object不是對應的玩家的問題
      {
        if (_update_data_func != null)
        {
          // A type below POINT_MULTI with no entry in the table makes the indexer throw
          // KeyNotFoundException.
          _update_data_func[data.type](player_data, data.acc_id, data.value1, data.value2, data.value3);
        }
        // The data is returned once a player is found, even if the handler table is null.
        return data;
      }
    }
    return null;
  }

  //--------- 接年處理用的Function----

  private void initUpdateDataFunction()
  {
    _update_data_func = new Dictionary<uint, UpdateFun>();
    _update_data_func.Add((int)DefEnNetObjectUpdateType.MONEY, onUpdateMoney);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.POINT, onUpdatePoints);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.POINT_BONUS, onUpdatePointsBonus);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.CHIP, onUpdateChips);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.FINISH_ACHIEVEMENT, onUpdateFinishAchievement);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.MAIN_EXP, onUpdateMainExp);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.CROWN, onUpdateCrown);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.ACH_POINT, onUpdateAchievementPoint);
    // Raw key 9 is also routed to onUpdateFinishAchievement.
    _update_data_func.Add(9, onUpdateFinishAchievement);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.GAME_TABLE_ID, onUpdateGameTableID);
    _update_data_func.Add((int)DefEnNetObjectUpdateType.ITEM_CARD_ID, onUpdateItemCardID);
  }

  /// <summary>
  /// All handlers share this signature and each picks what it needs. Money, chips and main_exp use
  /// the double; the others use nValue.
  /// </summary>
  private delegate void UpdateFun(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3);

  private void onUpdateMoney(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.money = dfValue3;
  }
  private void onUpdatePoints(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.points = nValue;
  }
  private void onUpdatePointsBonus(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.points_bonus = nValue;
  }
  private void onUpdateChips(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.chips = dfValue3;
  }
  private void onUpdateFinishAchievement(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    // Nothing happens when the player has no achievement info loaded.
    if (player.achievement_info != null)
      player.achievement_info.onFinishAchievement((uint)nValue);
  }
  private void onUpdateGameTableID(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    // The table ID goes into the reconnect data, not into the player, and only when that data
    // exists.
    if (cs_main.getInstance.getReConnectData != null)
      cs_main.getInstance.getReConnectData.lastGameTableID = nValue;
  }
  private void onUpdateItemCardID(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    // The player's item card ID is set only when reconnect data exists.
    if (cs_main.getInstance.getReConnectData != null)
      player.itemCardID = nValue;
  }
  private void onUpdateMainExp(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.main_exp = dfValue3;
    // The level is recomputed from the new exp using the XML level table, so level and exp stay in
    // step.
    uint main_level = (uint)cs_xml_data.getInstance.getLevelByExp(dfValue3);
    player.full_show_info.main_level = main_level;

  }
  private void onUpdateCrown(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.main_title = (uint)nValue;
  }
  private void onUpdateAchievementPoint(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
  {
    player.full_show_info.ach_points = (uint)nValue;
  }

  //--------

  //-------- View 資料讀取 ------------
  public cs_player_full_show_info loadFullPlayerInfo(TcpNet.FlashResponseBase prt)
  {
    // Builds a new object from the full layout, then reads the two strings whose lengths the
    // header gave.
    cs_player_full_show_info info = new cs_player_full_show_info();
    readPlayerFullShowInfo(info, prt);

    info.login_web_UID = prt.readUTFBytes((int)info.len_login_web_UID);
    info.nickname = prt.readUTFBytes((int)info.len_nickname);
    return info;
  }

  //---------------------------
  //UI_MessageBoard

  public cs_loader_result_achievement loadAchievementInfo(cs_player_self_data self_player, TcpNet.FlashResponseBase prt)
  {
    // The first value is read only so the account ID after it is read at the right offset.
    uint tmp_temp = (uint)prt.readUint();
    uint player_acc_id = (uint)prt.readUint();
    cs_loader_result_achievement output = new cs_loader_result_achievement();
    output.achievement_info = new cs_achievement_info();
    output.achievement_info.loadAchievement(prt);
    // A record for the player's own account also replaces self_player.achievement_info. Any other
    // account only fills the returned result.
    if (self_player.full_show_info.accID == player_acc_id)
    {
      output.is_self_achievement = true;
      self_player.achievement_info = output.achievement_info;
    }
    else
    {
      output.is_self_achievement = false;
    }
    return output;
  }
}
//-------------------

public class cs_news_content
{
  public long news_expiration_time;  //***
  public uint news_game_table_id;
  public uint news_game_id;
  public uint news_play_area_id;
  public uint news_acc_id;
  public uint news_type;
  public uint news_param_A;
  public uint news_param_B;
  public int news_param_str_len;
  public string news_param_str;
  //----------------

  public bool isAllAreaWinNews()
  {
    // Returns true only when the game ID is 0 and the area is one of 2 to 7 or 11. For example,
    // area 8 or any nonzero game ID gives false.
    if (news_game_id == 0)
    {
      if (news_play_area_id == 2 || news_play_area_id == 3 || news_play_area_id == 4 || news_play_area_id == 5 || news_play_area_id == 6 || news_play_area_id == 7 || news_play_area_id == 11)
      {
        return true;
      }
    }
    return false;
  }
}

//----------------------
//Subject 與 Observer 相關

public abstract class Subject
{
  /// <summary>
  /// Observers are called in the order they were attached.
  /// </summary>
  private List<Observer> _observers;
  private string _nameID = string.Empty;
  public abstract SubjectKind getSubjectKind();
  public Subject(string nameID)
  {
    _observers = new List<Observer>();
    _nameID = nameID;
  }

  public string nameID
  {
    get { return _nameID; }
  }

  public void attachObserver(Observer obs)
  {
    // A second attach of the same observer is ignored, with a debug warning.
    if (_observers.Contains(obs))
    {
      if (GameConfig.DEBUG)
        Debug.LogWarning("already has observer");
      return;
    }
    _observers.Add(obs);
  }

  public void detachObserver(Observer obs)
  {
    if (!_observers.Contains(obs))
    {
      if (GameConfig.DEBUG)
        Debug.LogWarning("observers hasn't this observer");
      return;
    }
    _observers.Remove(obs);
  }

  /// <summary>
  /// Each observer gets this subject, the kind and the same args list. The list is enumerated
  /// directly, so an observer must not attach or detach one from inside a callback: changing a List
  /// while enumerating it throws InvalidOperationException.
  /// </summary>
  public void SubjectNotify(int subjectKind, ArrayList args = null)
  {
    foreach (var obs in _observers)
    {
      obs.ObsUpdate(this, subjectKind, args);
    }
  }
}

/// <summary>
/// Holds named callbacks. Every callback gets every notification, so any filtering by notifyKind
/// happens inside the callbacks.
/// </summary>
public abstract class Observer
{
  public delegate void cbOpUpdate(Subject suject, int notifyKind, ArrayList args);
  private Dictionary<string, cbOpUpdate> _registCB;
  public Observer()
  {
    _registCB = new Dictionary<string, cbOpUpdate>();
  }

  public void ObsUpdate(Subject suject, int notifyKind, ArrayList args)
  {
    // Loops over a copy of the table, so callbacks may attach or detach names during dispatch.
    // Null entries are skipped.
    foreach (var item in new Dictionary<string, cbOpUpdate>(_registCB))
    {
      if (item.Value != null)
        item.Value(suject, notifyKind, args);
    }
  }

  public void AttachOpCb(string cb_name, cbOpUpdate cb)
  {
    // If a name is already registered, the first callback stays and the new one is dropped.
    if (_registCB.ContainsKey(cb_name))
    {
      if (GameConfig.DEBUG)
        Debug.LogWarning("Observer::AttachOpCb: cb=" + cb_name);
      return;
    }

    _registCB.Add(cb_name, cb);
  }

  public void DetachOpCb(string cb_name)
  {
    if (!_registCB.ContainsKey(cb_name))
    {
      if (GameConfig.DEBUG)
        Debug.LogWarning("Observer::DetachOpCb: cb=" + cb_name);
      return;
    }
    _registCB.Remove(cb_name);
  }

  public List<string> GetAllCb()
  {
    // Returns a copy of the names, so changing the list does not change the registrations.
    return new List<string>(_registCB.Keys);
  }
}
//Subject 與 Observer 相關
//----------------------
