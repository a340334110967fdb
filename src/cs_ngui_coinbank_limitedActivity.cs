/*
 * Drives a coin bank popup with two banks side by side: a normal one in slot 0 and a
 * limited-activity one in slot 1. Each bank has its own enter button, close button, collider and
 * number sprites. V_Create instantiates the ScaleTarget prefab and binds its parts, and init hides
 * everything at zero scale. Notification 1033 from the common subject sets the price label and
 * runs openBigCoinBank, which refreshes data through updateData and grows the bank that
 * _whitchOpen names. Clicking the other bank's small collider swaps which bank is in front, the
 * enter button queues a DEAL_JSON message, and hitBroken plays the breaking sequence for the front
 * bank. Slots are indexed both by 0/1 literals and by CoinbankType casts, so the code depends on
 * those casts naming the same slots.
 */
using UnityEngine;
using System.Collections;


using Holoville.HOTween;
using Holoville.HOTween.Core;



/// <summary>
/// State is kept in per-slot arrays of length 2. Several slot 1 entries are not bound by V_Create,
/// among them _vipIcon[1], _spSimpleMoneyTex[1], _lbl_MaxNumLabel[1] and _transfInfoBg[1], so they
/// stay null unless set elsewhere.
/// </summary>
public sealed class cs_ngui_coinbank_limitedActivity : cs_ngui_base
{
    #region 變數宣告
    public const int NORMAL = 0;
    public const int ACTIVITY = 1;

    #region 枚舉
    /// <summary>
    /// Fill stage of a bank's piggy sprite. NON is the array default, and checkNeedSimpleMoneyObj
    /// maps LOW, NORMAL and MAX to the sprites coinbank_3_a, coinbank_3_b and coinbank_3_c.
    /// </summary>
    private enum SimpleMoneyLevel
    {
        NON = 0,
        LOW = 1,
        NORMAL = 2,
        MAX = 3,
    }
    #endregion
    private string _sceneName = string.Empty;    

    /// <summary>
    /// Names the bank currently shown large. It starts as the activity bank, so the first open
    /// grows slot 1. The swap, close, break and openSetButton paths all branch on this value and
    /// change it.
    /// </summary>
    private int _whitchOpen = (int)CoinbankType.NODE_ACTIVITY_BANK;

    private GameObject _panelMark;     //!< 背景遮罩

    private GameObject _coin_effect;    //!< 粒子特效 

    /// <summary>
    /// Root of the activity panel. A collider click moves it to (1,1,1) when the activity bank
    /// comes forward and to (0,0,2) when the normal bank does.
    /// </summary>
    private Transform _panelActivityOrder; //!< 進行前後順序區別 

    private UILabel _lbl_PayMoney;  //!< 儲蓄罐 

    /// <summary>
    /// Set true by updateData when the bank manager holds exactly one entry. While it is true,
    /// finishNormalCoinBankScale neither shows the small activity bank nor enables its collider, so
    /// there is nothing to switch to. The shown code never sets it back to false.
    /// </summary>
    private bool isBefree;

    /// <summary>
    /// Fill level per slot. checkNeedSimpleMoneyObj writes slot 0, and coinAni2 and coinAni3 read
    /// it during the break sequence to step the fill sprite down.
    /// </summary>
    private SimpleMoneyLevel[] m_MoneyLevel = new SimpleMoneyLevel[2];  //!< 儲蓄罐的水量 
    
    /// <summary>
    /// 圖片的東東
    /// </summary>
    private struct Icon
    {
        public string gameObjectName;
        public Transform transTexture;
        public UISprite spTexture;
    }

    private Icon _coinBank = new Icon();        //!< 貨幣

    private GameObject[] _button_enter = new GameObject[2]; //!< 購買儲蓄罐按鈕 

    private GameObject[] _button_x = new GameObject[2];     //!< 縮小的按鈕 

    /// <summary>
    /// Root transform of each bank. Its scale is 0 when hidden, 0.2 when shown as a small back icon
    /// and 1 when open.
    /// </summary>
    private Transform[] _transfBigCoinBank = new Transform[2];  //!< 放大後的大儲蓄罐 

    private Transform[] _transfInfoBg = new Transform[2];   //!< 顯示NOW COIN 的UI 

    /// <summary>
    /// Jagged array of break pieces. Slot 0 holds backgroundBack, background and SimpleMoney. Slot
    /// 1 is sized 3, but only its background entry [1] is bound, and V_Create uses that entry as
    /// the target for the activity background image.
    /// </summary>
    private Transform[][] _transfCoinBankAni = new Transform[2][];  //!< 分解撲滿的動畫 

    /// <summary>
    /// Colliders on the bank roots. The finish callbacks enable a bank's collider when that bank
    /// becomes the small back icon, and clicking it swaps the banks.
    /// </summary>
    private BoxCollider[] _boxCollBigCoinBank = new BoxCollider[2]; //!< 判斷碰撞的小豬 
    
    /// <summary>
    /// Thirteen digit or comma sprites per bank, with index 0 as the rightmost character. That fits
    /// up to ten digits plus three commas.
    /// </summary>
    private UISprite[] _spCoinTexNormal = new UISprite[13]; //!< 顯示 NOW COIN 的背景
    
    private UISprite[] _spCoinTexActivity = new UISprite[13];   //!< 顯示 限時活動 NOW COIN的背景

    private UISprite[] _spSimpleMoneyTex = new UISprite[2]; //!< 撲滿有幾滿

    private UISprite[] _vipIcon = new UISprite[2];  //!< vipICON

    private UILabel[] _lbl_MaxNumLabel = new UILabel[2];  //!< 顯示上限 

    /// <summary>
    /// Scrolling number components; hitBroken plays slot 0 up to the normal bank's NowCoin.
    /// </summary>
    private cs_scroll_valueTexture[] _coinTextureAni = new cs_scroll_valueTexture[2];   //!< NOW COIN 滾動

    private UISprite[] _prefabSpriteName = new UISprite[6]; //!< 預設貼圖

    /// <summary>
    /// Particle start lifetime that V_Create applies when the screen aspect ratio is below 1.6.
    /// </summary>
    private float hSliderValue = 0.45f;
    #endregion

    /// <summary>
    /// 建構子
    /// </summary>
    /// <param name="sceneName"></param>
    public cs_ngui_coinbank_limitedActivity(string sceneName)
        : base(false, false) 
    {
        _prefabName = "coinBank/panel_coinBank";      //!< 指定prefab
        _pixelPerfect = false;
        _sceneName = sceneName;

        // Registers with CommonObs so that the COMMON-subject notifications handled in
        // V_OnNguiBridge, including 1033, can reach this panel.
        attachObesrvCb(CommonObs.Instance);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    ///
    override protected void V_Create()
    {
        // Must run before any bindGameObject call under ScaleTarget, because those paths resolve
        // inside the instance this call creates.
        setNeedPrefab("_prefab/ngui/coinBank/limitedActivity/ScaleTarget");
       
        _panelMark = bindGameObject("PanelMark/Mark");
        
        #region 綁定物件
        //進入的按鈕
        _button_enter[0] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/button_enter");
        _button_enter[1] = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank/button_enter");

        //關閉的按鈕
        _button_x[0] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/button_x");
        _button_x[1] = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank/button_x");

        //大的COINBANK
        _transfBigCoinBank[0]   = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank").transform;
        _transfBigCoinBank[1]   = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank").transform;
        _boxCollBigCoinBank[0]   = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank").GetComponent<BoxCollider>();
        _boxCollBigCoinBank[1]   = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank").GetComponent<BoxCollider>();

        //NOW COIN 數字滾動
        _coinTextureAni[0] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/SpriteInfoBg/Num").GetComponent<cs_scroll_valueTexture>();
        _coinTextureAni[1] = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank/SpriteInfoBg/Num").GetComponent<cs_scroll_valueTexture>();

        //NOW COIN 背景
        for (int i = 0; i < _spCoinTexNormal.Length; i++)
        {
            _spCoinTexNormal[i] = bindSprite("ScaleTarget/Panel_Normal/Normal_bank/SpriteInfoBg/Num/Sprite_" + i);
            _spCoinTexActivity[i] = bindSprite("ScaleTarget/Panel_Activity/Activity_bank/SpriteInfoBg/Num/Sprite_" + i);
        }

        //這是撲內需要分解的物件們
        _transfCoinBankAni[0] = new Transform[3];   // 因為它可以切換
        _transfCoinBankAni[0][0] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/backgroundBack").GetComponent<Transform>();
        _transfCoinBankAni[0][1] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/background").GetComponent<Transform>();
        _transfCoinBankAni[0][2] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/ScaleMoney/SimpleMoney").GetComponent<Transform>();

        _transfCoinBankAni[1] = new Transform[3];   // 因為它可以切換
        _transfCoinBankAni[1][1] = bindGameObject("ScaleTarget/Panel_Activity/Activity_bank/background").GetComponent<Transform>();

        _transfInfoBg[0] = bindGameObject("ScaleTarget/Panel_Normal/Normal_bank/SpriteInfoBg").GetComponent<Transform>();

        //撲滿的是否有錢 ICON
        _spSimpleMoneyTex[0] = bindSprite("ScaleTarget/Panel_Normal/Normal_bank/ScaleMoney/SimpleMoney");

        //vip_icon
        _vipIcon[0] = bindSprite("ScaleTarget/Panel_Normal/Normal_bank/SpriteInfoBg/VipScale/VipIcon");

        _panelActivityOrder = bindGameObject("ScaleTarget/Panel_Activity").GetComponent<Transform>();
       

        //錢
        _lbl_PayMoney = bindLabel("ScaleTarget/Panel_Normal/Normal_bank/button_enter/Label");
        _lbl_MaxNumLabel[0] = bindLabel("ScaleTarget/Panel_Normal/Normal_bank/SpriteInfoBg/MaxNumLabel");

        //撲滿的粒子特效
        _coin_effect = bindGameObject("Effect_particle").gameObject;

        //判斷寬長
        float _HWRate = (float)Screen.width / (float)Screen.height;
        // Width over height: a 4:3 screen gives 1.333 and a 16:9 screen gives 1.778, so only the
        // narrower screen takes this branch. The branch rotates the particle effect and shortens
        // its start lifetime to hSliderValue.
        if (_HWRate < 1.6f)
        {
            _coin_effect.transform.localEulerAngles = new Vector3(300, 270, 90);
            // ParticleSystem.main returns a module struct whose setters write through to the
            // system, so assigning startLifetime on this local copy still takes effect.
            var _mm = _coin_effect.GetComponent<ParticleSystem>().main;
            _mm.startLifetime = hSliderValue;    //粒子生命
        }
        #endregion
        
        int _vip_level = cs_main.getInstance.getCsCBManager.TextureType;
        // A TextureType of 0 reads the level-1 coin bank data from the XML.
        if (_vip_level == 0) _vip_level = 1;

        cs_coinbank_data_xml coinbank_data_info = cs_xml_data.getInstance.getCoinBankData(_vip_level);
                
        m_MoneyLevel[0] = SimpleMoneyLevel.NON;

        var _backgroundCoin = _transfCoinBankAni[1][1].gameObject;
        var _bgg = coinbank_data_info.getBottle1 + ".png";
        // The activity background object is renamed to the XML bottle value plus .png before
        // showCoinBankActivityBG receives it. Anything that call reads from the object's name is
        // therefore this bottle path.
        _backgroundCoin.name = "coinbank_activity_background/" + _bgg;

        cs_main.getInstance.getCsWS.showCoinBankActivityBG(_backgroundCoin);
        

        //每一個GUI物件請務必有此行, 否則在NGUI系統內部的次序預設為0, 將導致所有其他GUI被其蓋住
        setOrder(DefNguiOrder.IN_COIN_BANK);

        // init leaves both banks at zero scale with their buttons hidden. The popup then stays
        // invisible until notification 1033 calls openBigCoinBank.
        init();

        visible = false;
    }

    /// <summary>
    /// Handles only click events. Every click returns true, including clicks on objects not matched
    /// below, while other event types return false.
    /// </summary>
    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.name.Equals(_coinBank.gameObjectName))
            {
                if (GameConfig.DEBUG)
                {
                    Debug.Log("小豬儲值");
                }

                cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
                return true;
            }

            //打破前的狀態
            else if (e.fromGameObj.Equals(_button_enter[(int)CoinbankType.NODE_NORMAL_BANK]))
            {
                //重置
                _boxCollBigCoinBank[0].enabled = false;
                // Reads the normal bank's current coin amount, which travels as the single element
                // of the object array below. The collider was switched off just above, so a click
                // on it cannot start a swap from here on.
                double nCurCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;

                // The ArrayList is positional, so the order of these five Adds forms the message:
                // receiver 0, code 9152, true, the coin array, then the bank type.
                ArrayList _ui_param = new ArrayList();      //傳給 queue 的物件
                _ui_param.Add(0);       //控制送的接收者
                _ui_param.Add(9152);  //要執行程式碼
                _ui_param.Add(true);

                object[] _value = new object[] { nCurCoin };
                _ui_param.Add(_value);
                _ui_param.Add((int)CoinbankType.NODE_NORMAL_BANK);

                cs_main.getInstance.getCsMM.addMessage((int)MESSAGE_TYPE.DEAL_JSON
                                                ,   _ui_param
                                                ,   MsgUniqueType.NORMAL
                                                );

                return true;                
            }

            else if (e.fromGameObj.Equals(_button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK]))
            {
                //重置
                _boxCollBigCoinBank[1].enabled = false;
                // Mirrors the normal enter button, but reads slot 1's NowCoin and sends the
                // activity bank type as the last element.
                double nCurCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;

                ArrayList _ui_param = new ArrayList();      //傳給 queue 的物件
                _ui_param.Add(0);       //控制送的接收者
                _ui_param.Add(9152);  //要執行程式碼
                _ui_param.Add(true);

                object[] _value = new object[] { nCurCoin };
                _ui_param.Add(_value);
                _ui_param.Add((int)CoinbankType.NODE_ACTIVITY_BANK);

                cs_main.getInstance.getCsMM.addMessage((int)MESSAGE_TYPE.DEAL_JSON
                                                ,   _ui_param
                                                ,   MsgUniqueType.NORMAL
                                                );

                return true; 
            }

            //撲滿的碰撞
            else if(e.fromGameObj.Equals(_boxCollBigCoinBank[0].gameObject)
                ||  e.fromGameObj.Equals(_boxCollBigCoinBank[1].gameObject) )
            {
                // The branch is chosen by _whitchOpen, not by which collider was hit. The finish
                // callbacks enable only the collider of the bank that ends up small.
                if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
                {
                    _panelActivityOrder.localPosition = Vector3.one;
                    showTurnActivityIconAni();
                    // _whitchOpen flips immediately, while the swap tweens are still running.
                    _whitchOpen = (int)CoinbankType.NODE_ACTIVITY_BANK;
                }
                else if(_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
                {                    
                    _panelActivityOrder.localPosition = new Vector3(0, 0, 2);
                    showTurnNormalIconAni();
                    _whitchOpen = (int)CoinbankType.NODE_NORMAL_BANK;
                }
                
                return true; 

            }

            //縮小
            else if(e.fromGameObj.Equals(_button_x[0]) 
                ||  e.fromGameObj.Equals(_button_x[1]))
            {
                // Both colliders go off so that neither bank can start a swap during the 0.5 s
                // shrink. The next open re-enables the back bank's collider when its grow tween
                // finishes.
                _boxCollBigCoinBank[0].enabled = false;
                _boxCollBigCoinBank[1].enabled = false;

                closeBigCoinBank();
                return true; 
            }

            // Clicks on anything else are still reported as handled.
            return true;
        }

        return false;
    }

    /// <summary>
    /// 收到通知
    /// </summary>
    /// <param name="suject"></param>
    /// <param name="notify_kind"></param>
    /// <param name="args"></param>
    ///
    override protected void V_OnNguiBridge(Subject suject,
                                          int notify_kind,
                                          ArrayList args)
    {
        // Only COMMON-subject notifications are handled, and among them only 1033 has an effect.
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case 1033:
                    
                    //取得要儲值的金額                    
                    string _coinbank_content = (string)args[0];
                    _lbl_PayMoney.text = _coinbank_content;

                    openBigCoinBank();
                    break;
                
                case 1034:
                    break;

                case 1035:
                    break;

                case 1002:
                    break;

                case 1003:
                    break;
                case 1004:
                    break;
            }
        }
            
    }

    #region 客戶端相關
    /// <summary>
    /// 關閉(包含可見度和是否接受GUI事件訊息)
    /// </summary>
    override protected void V_postVisible(bool isVisible)
    {
        // Visibility is applied by activating or deactivating the whole panel object, so a hidden
        // popup receives no UI events.
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// 資源回收
    /// </summary>
    /// 
    override protected void V_Destroy()
    {
        
    }
    #endregion

    /// <summary>
    /// Resets to the closed state: mask off, all buttons hidden, colliders off, and both banks at
    /// zero x/y scale with z kept at 1. It then refreshes the VIP sprite and the fill sprite from
    /// current data. V_Create calls it just before hiding the panel.
    /// </summary>
    private void init()
    {
        _panelMark.SetActive(false);

        _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
        _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);

        _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
        _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);

        _boxCollBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].enabled = false;
        _boxCollBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].enabled = false;

        _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].localScale = new Vector3(0, 0, 1);
        _transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].localScale = new Vector3(0, 0, 1);

        //vipICON 切換
        updateVipTexture();
        
        checkNeedSimpleMoneyObj();
    }

    /// <summary>
    /// 存錢桶的小豬圖
    /// </summary>
    private void checkNeedSimpleMoneyObj()
    {
        // Counts of 0, 1 or 2 bank entries are tolerated. A missing slot keeps 0 for both its
        // value and its limit.
        int _typeAry_size = cs_main.getInstance.getCsCBManager.getCoinBankData.Count;
        double[] _value = new double[2];
        double[] _maxValue = new double[2];

        #region 重置數字
        if (_typeAry_size >= 1)
        {
            _value[(int)CoinbankType.NODE_NORMAL_BANK]   =   cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_NORMAL_BANK].NowCoin;
            _maxValue[(int)CoinbankType.NODE_NORMAL_BANK] =   cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_NORMAL_BANK].UpLimitCoin;            
        }            
        if (_typeAry_size >= 2)
        {
            _value[(int)CoinbankType.NODE_ACTIVITY_BANK]     =    cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_ACTIVITY_BANK].NowCoin;
            _maxValue[(int)CoinbankType.NODE_ACTIVITY_BANK]   =    cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_ACTIVITY_BANK].UpLimitCoin;            
        }
        #endregion

        if (_spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK] == null)
        {
            Debug.LogError("obj is not prepare !!!");
            return;
        }

        // Fill ratio is now divided by limit. With 500 of 1000 the ratio is 0.5 and NORMAL
        // (coinbank_3_b) is chosen; 700 of 1000 gives 0.7 and MAX; 200 of 1000 gives 0.2 and LOW.
        // With a limit of 0, 0/0 is NaN, which fails both comparisons and lands on NORMAL. A
        // positive value over 0 gives infinity, which lands on MAX.
        double[] _hRate = new double[2];     //上下限的比例
        _hRate[(int)CoinbankType.NODE_NORMAL_BANK] = _value[(int)CoinbankType.NODE_NORMAL_BANK] / _maxValue[(int)CoinbankType.NODE_NORMAL_BANK];
        _hRate[(int)CoinbankType.NODE_ACTIVITY_BANK] = _value[(int)CoinbankType.NODE_ACTIVITY_BANK] / _maxValue[(int)CoinbankType.NODE_ACTIVITY_BANK];
        
        if (_hRate[(int)CoinbankType.NODE_NORMAL_BANK] > 0.66f)
        {
            m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] = SimpleMoneyLevel.MAX;
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].spriteName = "coinbank_3_c";
            // MakePixelPerfect resizes the widget to match the newly chosen image.
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].MakePixelPerfect();
        }            
        else if (_hRate[(int)CoinbankType.NODE_NORMAL_BANK] < 0.33f)
        {
            m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] = SimpleMoneyLevel.LOW;
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].spriteName = "coinbank_3_a";
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].MakePixelPerfect();
        }            
        else
        {
            m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] = SimpleMoneyLevel.NORMAL;
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].spriteName = "coinbank_3_b";
            _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK].MakePixelPerfect();
        }
    }

    /// <summary>
    /// 數字的圖
    /// </summary>
    /// <param name="_payMoney"></param>
    private void setNormalInfo(double _payMoney)
    {
        // Lays out _payMoney on the digit sprites with a comma every three digits. Filling starts
        // at index 0 as the rightmost character, and unused slots are disabled.
        if (_spCoinTexNormal[0] == null)
        {
            return;
        }

        // Uses the double's default string form. For a whole number that is just its digits, and
        // each character becomes a sprite name suffix.
        string _str = string.Empty + _payMoney;
        int _coinLen = _str.Length;
        // Comma count is length/3, less one when the length is a multiple of 3. Seven digits give
        // 2 commas (9 slots), six digits give 1 (7 slots), and three digits give 0.
        int _minusNum = _coinLen / 3;                           //逗號數目
        if ((_coinLen % 3) == 0) _minusNum -= 1;

        for (int i = _spCoinTexNormal.Length - 1; i >= 0; i--)
        {
            if (i >= _coinLen + _minusNum) _spCoinTexNormal[i].enabled = false;
            else _spCoinTexNormal[i].enabled = true;
        }

        string[] _nodeStr = new string[_coinLen];
        // Reverses the digits so that _nodeStr[0] is the ones digit.
        for (int i = 0; i < _coinLen; i++) _nodeStr[i] = _str.Substring(_coinLen - i - 1, 1);

        int num0 = 0;                               //逗號累數
        int num1 = (_coinLen + _minusNum) - 1;      //區分末端
        // Trace for 1234567: slots 0 to 2 take 7, 6 and 5; slot 3 is a comma; slots 4 to 6 take 4,
        // 3 and 2; slot 7 is a comma; slot 8 takes 1. num0 counts the commas placed, so i - num0
        // is the digit index. The i != num1 test keeps the last slot a digit.
        for (int i = 0; i < _coinLen + _minusNum; i++)
        {   
            if (i != 0 
                && ( (i + 1) % 4 ) == 0
                && i != num1)
            {   
                _spCoinTexNormal[i].spriteName = "coinbank_num_c";
                num0++;
            }                
            else _spCoinTexNormal[i].spriteName = "coinbank_num_" + _nodeStr[i - num0];
        }
    }
    /// <summary>
    /// Same layout as setNormalInfo, applied to the activity bank's thirteen sprites.
    /// </summary>
    private void setActivityInfo(double _payMoney)
    {
        if (_spCoinTexActivity[0] == null)
        {
            return;
        }

        string _str = string.Empty + _payMoney;
        int _coinLen = _str.Length;
        int _minusNum = _coinLen / 3;                           //逗號數目
        if ((_coinLen % 3) == 0) _minusNum -= 1;

        for (int i = _spCoinTexActivity.Length - 1; i >= 0; i--)
        {
            if (i >= _coinLen + _minusNum) _spCoinTexActivity[i].enabled = false;
            else _spCoinTexActivity[i].enabled = true;
        }

        string[] _nodeStr = new string[_coinLen];
        for (int i = 0; i < _coinLen; i++) _nodeStr[i] = _str.Substring(_coinLen - i - 1, 1);

        int num0 = 0;                               //逗號累數
        int num1 = (_coinLen + _minusNum) - 1;      //區分末端
        for (int i = 0; i < _coinLen + _minusNum; i++)
        {
            if (i != 0
                && ((i + 1) % 4) == 0
                && i != num1)
            {
                _spCoinTexActivity[i].spriteName = "coinbank_num_c";
                num0++;
            }
            else _spCoinTexActivity[i].spriteName = "coinbank_num_" + _nodeStr[i - num0];
        }
    }

    private void setMaxActInfo(double _payMoney)
    {
        // Writes the limit with thousands commas into the activity label. V_Create binds only slot
        // 0 of _lbl_MaxNumLabel, so this returns here unless slot 1 is set elsewhere.
        if (_lbl_MaxNumLabel[(int)CoinbankType.NODE_ACTIVITY_BANK] == null)
        {
            return;
        }

        string _str = string.Empty + _payMoney;
        int _coinLen = _str.Length;
        int num0 = 0;                               //逗號累數

        // Walks from the last index toward 1, counting digits, and inserts a comma at i on every
        // third one. Inserting at i shifts only the characters at i and after, so the lower
        // indexes still to visit are unchanged. For 1234567, a comma at 4 gives 1234,567, then one
        // at 1 gives 1,234,567. Index 0 is never a split point, so 123456 becomes 123,456 with no
        // leading comma.
        for (int i = _coinLen - 1; i > 0; i--)
        {
            num0++;
            if (num0 == 3)
            {
                _str = _str.Insert(i, ",");
                num0 = 0;
            }                
        }
        _lbl_MaxNumLabel[(int)CoinbankType.NODE_ACTIVITY_BANK].text = _str;
    }
    /// <summary>
    /// Same comma formatting, applied to the normal bank's limit label.
    /// </summary>
    private void setMaxNorInfo(double _payMoney)
    {
        if (_lbl_MaxNumLabel[(int)CoinbankType.NODE_NORMAL_BANK] == null)
        {
            return;
        }
        
        string _str = string.Empty + _payMoney;
        int _coinLen = _str.Length;
        int num = 0;                               //逗號累數

        for (int i = _coinLen - 1; i > 0; i--)
        {
            num++;
            if (num == 3)
            {
                _str = _str.Insert(i, ",");
                num = 0;
            }
        }
        _lbl_MaxNumLabel[(int)CoinbankType.NODE_NORMAL_BANK].text = _str;
    }
    #region 前端必要的BOMB
    /// <summary>
    /// 物件前面的BOMB
    /// </summary>
    /// <param name="_path"></param>
    private void setNeedPrefab(string _path)
    {
        // Loads a prefab by path and instantiates it under the panel root, at zero local position
        // and unit scale.
        string _trgPath = _path;
        GameObject obj = GMethod.loadPrefab(_trgPath);
        GameObject _needPreObj = GameObject.Instantiate(obj) as GameObject;

        //排排坐
        _needPreObj.transform.parent = _panelGameObj.transform;
        _needPreObj.transform.localPosition = Vector3.zero;
        _needPreObj.transform.localScale = Vector3.one;
        // Unity names clones with a (Clone) suffix. Restoring the prefab name keeps the
        // ScaleTarget/... paths that V_Create binds through resolvable.
        _needPreObj.name = obj.name;               
    }
    #endregion
    #region 儲值打開的動畫操作
    /// <summary>
    /// 開啟儲值灌
    /// </summary>
    private void openBigCoinBank()
    {        
        // Shows the panel, refreshes the numbers, then grows the front bank. The other bank's
        // small icon appears only from the grow tween's completion callback.
        visible = true;

        // Runs before the tween so the numbers are in place before the bank becomes visible. It
        // also sets isBefree, which the completion callback reads.
        updateData();        

        if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {

            openNormalCoinBank();
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {

            openActivityCoinBank();
        }
    }

    /// <summary>
    /// 縮小回去
    /// </summary>
    private void closeBigCoinBank()
    {
        // Shrinks whichever bank is in front. The mask is turned off only when the shrink
        // finishes, in finishBigCoinBankScale.
        if(_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {   
            closeNormalCoinBank();
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {
            closeActivityCoinBank();
        }
    }

    /// <summary>
    /// 一般模式
    /// </summary>
    private void openNormalCoinBank()
    {
        // The mask goes on first, so the background is covered for the whole 0.7 s grow.
        _panelMark.SetActive(true);

        TweenParms _hotPram = new TweenParms();
        _hotPram.Prop("localScale", Vector3.one);
        _hotPram.OnComplete(finishNormalCoinBankScale);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.7f, _hotPram);        
    }
    private void finishNormalCoinBankScale()
    {
        // The buttons appear only after the grow ends, so they cannot be pressed mid-tween. The
        // activity bank is then set to 0.2 scale as a small, clickable icon, unless isBefree says
        // there is only one bank.
        _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);
        _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);

        if (!isBefree)
        {
            _transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].localScale = new Vector3(0.2f, 0.2f, 1);
            _boxCollBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].enabled = true;
        }
    }
    private void closeNormalCoinBank()
    {
        _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
        _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);

        // The small back bank is hidden at once, without a tween, while the front bank shrinks
        // over 0.5 s.
        _transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].localScale = new Vector3(0, 0, 1);
        TweenParms _hotPram = new TweenParms();
        _hotPram.Prop("localScale", new Vector3(0, 0, 1));
        _hotPram.OnComplete(finishBigCoinBankScale);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram);
    }

    /// <summary>
    /// 活動模式
    /// </summary>
    private void openActivityCoinBank()
    {
        _panelMark.SetActive(true);

        TweenParms _hotPram = new TweenParms();
        _hotPram.Prop("localScale", Vector3.one);
        _hotPram.OnComplete(finishActivityCoinBankScale);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.7f, _hotPram);
    }

    private void finishActivityCoinBankScale()
    {
        // Unlike finishNormalCoinBankScale, this has no isBefree check, so the small normal bank
        // is always shown.
        _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(true);
        _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(true);

        _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].localScale = new Vector3(0.2f, 0.2f, 1);
        _boxCollBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].enabled = true;
    }

    private void closeActivityCoinBank()
    {
        _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);
        _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);

        _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].localScale = new Vector3(0, 0, 1);
        TweenParms _hotPram = new TweenParms();
        _hotPram.Prop("localScale", new Vector3(0, 0, 1));
        _hotPram.OnComplete(finishBigCoinBankScale);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram);
    }

    private void finishBigCoinBankScale()
    {
        // Shared completion callback for both shrink tweens.
        _panelMark.SetActive(false);
    }
    #endregion
       
    #region 點左右顯示上方儲存罐的動畫
    /// <summary>
    /// 顯示    
    /// </summary>
    private void showTurnNormalIconAni()
    {
        // Swap to normal. The outgoing activity buttons hide, and the normal collider goes off so
        // the bank being brought forward cannot be clicked again mid-swap. Four 0.5 s tweens then
        // run together: the normal bank moves to the origin and grows to 1, while the activity
        // bank moves to (500,-300) and shrinks to 0.2.
        _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);
        _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);
        _boxCollBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].enabled = false;

        TweenParms _hotPram = new TweenParms();
        TweenParms _hotPram2 = new TweenParms();
        TweenParms _hotPram3 = new TweenParms();
        TweenParms _hotPram4 = new TweenParms();

        _hotPram.Prop("localPosition", Vector3.zero);
        // Only the incoming bank's position tween carries the completion callback. All four tweens
        // share the 0.5 s duration, so they end together.
        _hotPram.OnComplete(finishTurnAni1);
        _hotPram2.Prop("localPosition", new Vector3(500, -300, 0));
        _hotPram3.Prop("localScale", new Vector3(0.2f, 0.2f, 1));
        _hotPram4.Prop("localScale", Vector3.one);

        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram4);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram2);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram3);
    }

    private void finishTurnAni1()
    {
        // Completes the swap to normal: its buttons appear, and the now-small activity bank
        // becomes clickable to swap back.
        _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);
        _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);
        _boxCollBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].enabled = true;
    }


    private void showTurnActivityIconAni()
    {
        // Swap to activity, with the same four-tween pattern as showTurnNormalIconAni but with the
        // roles of the two banks reversed.
        _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
        _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
        _boxCollBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].enabled = false;

        TweenParms _hotPram = new TweenParms();
        TweenParms _hotPram2 = new TweenParms();
        TweenParms _hotPram3 = new TweenParms();
        TweenParms _hotPram4 = new TweenParms();

        _hotPram.Prop("localPosition", Vector3.zero);
        _hotPram.OnComplete(finishTurnAni2);
        _hotPram2.Prop("localPosition", new Vector3(500, -300, 0));
        _hotPram3.Prop("localScale", new Vector3(0.2f, 0.2f, 1));
        _hotPram4.Prop("localScale", Vector3.one);

        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram4);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram2);
        HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram3);
    }

    private void finishTurnAni2()
    {
        // Completes the swap to activity: its buttons appear, and the now-small normal bank
        // becomes clickable.
        _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(true);
        _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(true);
        _boxCollBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].enabled = true;
    }
    #endregion

    #region 儲存罐破裂的動鐘

    #region 撲滿分解的動畫
    private void coinAni(TweenEvent data)
    {
        // First step of the break. The parameters are the three piece transforms and the info
        // background, in that order. backgroundBack slides left to x=-880, and the other three
        // move and rotate to 330 degrees on z, all over 1 s.
        Transform trans0 = (Transform)((object[])data.parms)[0];
        Transform trans1 = (Transform)((object[])data.parms)[1];
        Transform trans2 = (Transform)((object[])data.parms)[2];
        Transform trans3 = (Transform)((object[])data.parms)[3];

        TweenParms _hotPram = new TweenParms();
        TweenParms _hotPram2 = new TweenParms();
        TweenParms _hotPram3 = new TweenParms();
        TweenParms _hotPram4 = new TweenParms();

        _hotPram.Prop("localPosition",  new Vector3(-880, -14, 0));
        _hotPram2.Prop("localPosition", new Vector3(150, -150, 0));
        _hotPram2.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        _hotPram3.Prop("localPosition", new Vector3(80, -335, 0));
        _hotPram3.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        _hotPram4.Prop("localPosition", new Vector3(150, -150, 0));
        _hotPram4.Prop("localRotation", Quaternion.Euler(0, 0, 330));

        HOTween.To(trans0, 1.0f, _hotPram);
        HOTween.To(trans1, 1.0f, _hotPram2);
        HOTween.To(trans2, 1.0f, _hotPram3);
        HOTween.To(trans3, 1.0f, _hotPram4);
    }

    private void coinAni2(TweenEvent data)
    {
        UISprite _sp = (UISprite)((object[])data.parms)[0];
        bool _chk = false;

        // Steps the fill sprite down one stage. Only a MAX bank, showing coinbank_3_c, changes
        // here, to coinbank_3_b.
        if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {
            if (m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] == SimpleMoneyLevel.MAX)
                _chk = true;
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {
            if (m_MoneyLevel[(int)CoinbankType.NODE_ACTIVITY_BANK] == SimpleMoneyLevel.MAX)
                _chk = true;
        }

        if (_chk)
        {
            _sp.spriteName = "coinbank_3_b";
            _sp.MakePixelPerfect();
        }            
    }

    private void coinAni3(TweenEvent data)
    {
        UISprite _sp = (UISprite)((object[])data.parms)[0];
        bool _chk = false;
        // Second step down: MAX and NORMAL banks show coinbank_3_a. Across the two steps a MAX
        // bank goes from c to b to a, a NORMAL bank goes from b to a, and a LOW bank stays at a.
        if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {            
            if (m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] == SimpleMoneyLevel.MAX
                ||
                m_MoneyLevel[(int)CoinbankType.NODE_NORMAL_BANK] == SimpleMoneyLevel.NORMAL)
            {
                _chk = true;
            }                
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {
            if (m_MoneyLevel[(int)CoinbankType.NODE_ACTIVITY_BANK] == SimpleMoneyLevel.MAX
                 ||
                m_MoneyLevel[(int)CoinbankType.NODE_ACTIVITY_BANK] == SimpleMoneyLevel.NORMAL)
            {
                _chk = true;
            }
        }

        if (_chk)
        {
            _sp.spriteName = "coinbank_3_a";
            _sp.MakePixelPerfect();
        }            
    }

    private void coinAni4(TweenEvent data)
    {
        UISprite _sp = (UISprite)((object[])data.parms)[0];
        // Hides the fill sprite; closeBigCoinBankHit re-enables it after the bank has shrunk to
        // zero.
        _sp.enabled = false;
    }

    private void finishCoinAni(TweenEvent data)
    {
        Transform trans0 = (Transform)((object[])data.parms)[0];
        Transform trans1 = (Transform)((object[])data.parms)[1];
        Transform trans2 = (Transform)((object[])data.parms)[2];


        TweenParms _hotPram = new TweenParms();
        TweenParms _hotPram2 = new TweenParms();
        TweenParms _hotPram3 = new TweenParms();


        // Drops the background, the fill sprite object and the info background 550 units below
        // where they are now, over 1 s. backgroundBack is not passed, so it stays where coinAni
        // left it.
        Vector3 _newPosition0 = new Vector3(trans0.localPosition.x, trans0.localPosition.y - 550, trans0.localPosition.z);
        Vector3 _newPosition1 = new Vector3(trans1.localPosition.x, trans1.localPosition.y - 550, trans1.localPosition.z);
        Vector3 _newPosition2 = new Vector3(trans2.localPosition.x, trans2.localPosition.y - 550, trans2.localPosition.z);
        _hotPram.Prop("localPosition", _newPosition0);
        _hotPram2.Prop("localPosition", _newPosition1);
        _hotPram3.Prop("localPosition", _newPosition2);

        HOTween.To(trans0, 1.0f, _hotPram);
        HOTween.To(trans1, 1.0f, _hotPram2);
        HOTween.To(trans2, 1.0f, _hotPram3);
    }

    private void closeBigCoinBankHit(TweenEvent data)
    {
        Transform trans0 = (Transform)((object[])data.parms)[0];
        UISprite _sp = (UISprite)((object[])data.parms)[1];

        // Collapses the broken bank to zero scale instantly, then re-enables the fill sprite so it
        // is visible the next time the bank grows.
        trans0.localScale = new Vector3(0, 0, 1);
        _sp.enabled = true;
    }

    private void resetCoinAni(TweenEvent data)
    {
        Transform trans0 = (Transform)((object[])data.parms)[0];
        Transform trans1 = (Transform)((object[])data.parms)[1];
        Transform trans2 = (Transform)((object[])data.parms)[2];
        Transform trans3 = (Transform)((object[])data.parms)[3];

        // Puts all four pieces back to fixed poses for the next break. This runs after the bank is
        // at zero scale, so the snap back is not seen.
        trans0.localPosition = new Vector3(-352, -14, 0);
        trans0.localRotation = Quaternion.Euler(0, 0, 0);
        trans1.localPosition = new Vector3(0.5f, -14, 0);
        trans1.localRotation = Quaternion.Euler(0, 0, 0);
        trans2.localPosition = new Vector3(60, -254, 0);
        trans2.localRotation = Quaternion.Euler(0, 0, 0);
        trans3.localPosition = new Vector3(0, 0, 0);
        trans3.localRotation = Quaternion.Euler(0, 0, 0);
    }

    #endregion
    /// <summary>
    /// 開啟之後複原
    /// </summary>
    private void openSetButton()
    {
        //回一般
        if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {
            // Normal bank in front: only its buttons come back.
            _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);
            _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(true);            

            return;
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {
            // Activity bank was broken. The normal bank is reactivated and both banks are set to
            // zero scale. Over 0.5 s the normal bank slides to the origin while the activity bank
            // slides to (500,-300), so the next open grows the normal bank in front.
            _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].gameObject.SetActive(true);
            _transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].localScale = new Vector3(0, 0, 1);
            _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].localScale = new Vector3(0, 0, 1);
            _boxCollBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].enabled = false;

            TweenParms _hotPram = new TweenParms();
            TweenParms _hotPram2 = new TweenParms();

            _hotPram.Prop("localPosition", Vector3.zero);
            _hotPram.OnComplete(finishBigCoinBankScaleHit);
            _hotPram2.Prop("localPosition", new Vector3(500, -300, 0));

            HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], 0.5f, _hotPram);
            HOTween.To(_transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK], 0.5f, _hotPram2);

            // _whitchOpen changes here, before the slide ends, so any later open or break already
            // targets the normal bank.
            _whitchOpen = (int)CoinbankType.NODE_NORMAL_BANK;

            return;
        }
    }

    private void finishBigCoinBankScaleHit()
    {
        // Ends both break paths: it refreshes the number sprites and labels, recomputes the fill
        // level and sprite from updated data, and removes the mask.
        updateData();

        checkNeedSimpleMoneyObj();

        _panelMark.SetActive(false);
    }

    private void playCoinEffect()
    {
        // Activates and starts the coin particle effect. The normal break sequence calls it at the
        // 1 s mark.
        _coin_effect.SetActive(true);
        _coin_effect.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// 最開始的動畫上更新
    /// </summary>
    public void updateData()
    {
        int _typeAry_size = cs_main.getInstance.getCsCBManager.getCoinBankData.Count;
       
        // With exactly one bank entry, only the normal bank is drawn and isBefree is set. With
        // exactly two, both banks are updated. Any other count leaves the displays untouched.
        if (_typeAry_size == 1)
        {
            isBefree = true;
            double _value = cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_NORMAL_BANK].NowCoin;
            double _maxValue = cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_NORMAL_BANK].UpLimitCoin;
            
            setNormalInfo(_value);
            setMaxNorInfo(_maxValue);
        }
        else if(_typeAry_size == 2)
        {
            //一般
            double _value = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
            double _maxValue = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;
            //活動
            double _value2 = cs_main.getInstance.getCsCBManager.getCoinBankData[1].NowCoin;
            double _maxValue2 = cs_main.getInstance.getCsCBManager.getCoinBankData[1].UpLimitCoin;

            setNormalInfo(_value);
            setActivityInfo(_value2);
            setMaxNorInfo(_maxValue);
            setMaxActInfo(_maxValue2);
        }
    }

    /// <summary>
    /// 在打破後做現金更新
    /// </summary>
    /// <param name="_str"> normal_val + "_" + activity_val </param>
    public void setCoinMoney(string _str)    {
        // Expects at least one underscore, as in 100_200; without one, the [1] index throws. The
        // two parts are only logged.
        string[] _spCoinTex = _str.Split('_');
                
        string _norCoin = _spCoinTex[0];
        string _actCoin = _spCoinTex[1];
               
        if (GameConfig.DEBUG)
        {
            Debug.Log("限時活動-撲內的錢: normal-> " + _norCoin + ", activity-> " + _actCoin);
        }
    }

    /// <summary>
    /// 更新對應VIP等級圖
    /// </summary>
    public void updateVipTexture()
    {
        int _vipQutoeLevel = (int)VipQutoe.lv15Ql;
        int _vipScaleLevel = (int)VipQutoe.lv5Pl;
        int _vipLevel = cs_player_self_data.getInstance.vip_level;
        
        // The sprite suffix is the VIP level plus an offset. Levels up to lv10Ql add lv15Ql, and
        // higher levels add lv15Ql plus lv5Pl.
        int _vipScale = (_vipLevel <= (int)VipQutoe.lv10Ql) ? _vipQutoeLevel : _vipQutoeLevel + _vipScaleLevel;
        
        _vipIcon[(int)CoinbankType.NODE_NORMAL_BANK].spriteName = "vip_icon_" + (_vipLevel + _vipScale); 
    }

    /// <summary>
    /// 打破撲滿
    /// </summary>
    public void hitBroken()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("限時活動-作打破撲滿動畫...");
        }

        #region 判斷開啟狀態做增減
        // Normal bank in front: the full break sequence plays. Activity bank in front: only the
        // normal bank is rebuilt, through openSetButton.
        if (_whitchOpen == (int)CoinbankType.NODE_NORMAL_BANK)
        {
            _button_enter[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);
            _button_x[(int)CoinbankType.NODE_NORMAL_BANK].SetActive(false);

            // The small activity icon is hidden at once so it cannot be seen while the normal bank
            // breaks.
            _transfBigCoinBank[(int)CoinbankType.NODE_ACTIVITY_BANK].localScale = new Vector3(0, 0, 1);
            // The number scroll targets the normal bank's NowCoin as read from the manager at this
            // moment.
            double _value = cs_main.getInstance.getCsCBManager.getCoinBankData[(int)CoinbankType.NODE_NORMAL_BANK].NowCoin;

            //顯示數字增加動畫
            _coinTextureAni[(int)CoinbankType.NODE_NORMAL_BANK].playScrollTexture(_value, 5);

            #region 摔破的動作
            Sequence _soot = null;
            // AutoKill(true) lets HOTween dispose of the sequence when it finishes, so a fresh
            // sequence is built for each break.
            _soot = new Sequence(new SequenceParms().AutoKill(true));
            _soot.AppendCallback(coinAni, _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][0], 
                                          _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][1], 
                                          _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][2], 
                                          _transfInfoBg[(int)CoinbankType.NODE_NORMAL_BANK]);

            // Timeline from Play: coinAni at 0 s, particles at 1 s, coinAni2 at 2 s, coinAni3 at 3
            // s, coinAni4 at 3.5 s, finishCoinAni at 4.5 s, closeBigCoinBankHit and resetCoinAni
            // at 5.7 s, and finishBigCoinBankScaleHit at 6.2 s.
            _soot.AppendInterval(1f);
            _soot.AppendCallback(playCoinEffect);
            _soot.AppendInterval(1f);
            _soot.AppendCallback(coinAni2, _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK]);

            _soot.AppendInterval(1f);
            _soot.AppendCallback(coinAni3, _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK]);
            _soot.AppendInterval(0.5f);
            _soot.AppendCallback(coinAni4, _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK]);

            _soot.AppendInterval(1f);
            _soot.AppendCallback(finishCoinAni, _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][1], 
                                                _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][2], 
                                                _transfInfoBg[(int)CoinbankType.NODE_NORMAL_BANK]);

            _soot.AppendInterval(1.2f);
            // The shrink to zero is appended before resetCoinAni at the same point, so the pieces
            // snap back while the bank cannot be seen.
            _soot.AppendCallback(closeBigCoinBankHit, _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK], _spSimpleMoneyTex[(int)CoinbankType.NODE_NORMAL_BANK]);
            _soot.AppendCallback(resetCoinAni, _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][0], 
                                               _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][1], 
                                               _transfCoinBankAni[(int)CoinbankType.NODE_NORMAL_BANK][2], 
                                               _transfInfoBg[(int)CoinbankType.NODE_NORMAL_BANK]);

            _soot.AppendInterval(0.5f);
            _soot.AppendCallback(finishBigCoinBankScaleHit);
            _soot.Play();
            #endregion
        }
        else if (_whitchOpen == (int)CoinbankType.NODE_ACTIVITY_BANK)
        {
            _button_enter[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);
            _button_x[(int)CoinbankType.NODE_ACTIVITY_BANK].SetActive(false);

            // The normal bank object stays inactive during the 0.5 s wait; openSetButton turns it
            // back on.
            _transfBigCoinBank[(int)CoinbankType.NODE_NORMAL_BANK].gameObject.SetActive(false);

            #region 重建一般的撲滿
            Sequence _soot = null;
            _soot = new Sequence(new SequenceParms().AutoKill(true));
            _soot.AppendInterval(0.5f);
            _soot.AppendCallback(openSetButton);                        
            _soot.Play();
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Only logs the texture id, and only when GameConfig.DEBUG is on.
    /// </summary>
    public void changeTexture(string _texID)
    {
        #region 根據不同的圖
        if (GameConfig.DEBUG)
        {
            Debug.Log("限時活動-根據VIP等級來決定撲滿顯示的ICON: " + _texID);
        }
        #endregion
    }
    #endregion

    
}
