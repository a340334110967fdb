/*
 * Runs a coin-bank popup panel on cs_ngui_base. V_Create instantiates the layout prefab under the
 * panel, binds its sprites and labels, then hides everything at zero scale. A COMMON
 * open_coin_bank_panel notification makes the panel visible, writes the pay label, refreshes the
 * digit sprites, max label and fill level from getCoinBankData[0], and tweens ScaleTarget up; the
 * buttons only appear when that tween completes. The close button tweens it back down and hides
 * the panel, while hitBroken plays a timed break sequence whose steps depend on m_MoneyLevel,
 * which checkNeedSimpleMoneyObj must have set beforehand.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// UiTools csUiScript範本
/// </summary>
public sealed class cs_ngui_coinbank_normal : cs_ngui_base {
	public cs_ngui_coinbank_normal(string sceneName) : base(false, false){
	    _prefabName = "coinBank/panel_coinBank";
        _pixelPerfect = false;
        _sceneName = sceneName;
        // Registering with CommonObs.Instance is what routes the COMMON notifications into
        // V_OnNguiBridge.
        this.attachObesrvCb(CommonObs.Instance);
	}
	
	/// <summary>
	/// Describes one clickable icon; V_OnNguiWndEvent compares a clicked object's name with
	/// gameObjectName of _coinBank.
	/// </summary>
	struct Icon {
		public string gameObjectName;
		public Transform transTexture;
		public UISprite spTexture;
		public UISprite spMoneyTexture;
	}
	
	/// <summary>
	/// Fill level chosen by checkNeedSimpleMoneyObj; hitBroken picks its sprite steps from it. NON
	/// is the field's default, and with it hitBroken adds no sprite steps at all.
	/// </summary>
	enum SimpleMoneyLevel : int{
		LOW=1,
		NORMAL,
		MAX,
		NON=0
	}

	private SimpleMoneyLevel m_MoneyLevel;

    private GameObject _panelMark;
    private GameObject _button_enter;
    private GameObject _button_x;
    private GameObject _coin_effect;
    private Transform _transfBigCoinBank;
    /// <summary>
    /// Index 0 is backgroundBack, 1 is background and 2 is the SimpleMoney sprite; coinAni,
    /// finishCoinAni and resetCoinAni address them by these indices.
    /// </summary>
    private Transform[] _transfCoinBankAni = new Transform[3];
    private Transform _transfInfoBg;
    private UISprite _spSimpleMoney;
	private Icon _coinBank = new Icon (); 
    /// <summary>
    /// Slots Sprite_0 to Sprite_12: room for 10 digits plus 3 separators, since setInfo needs
    /// length + separators slots.
    /// </summary>
    private UISprite[] _spCoinTex = new UISprite[13];
    private UILabel _lbl_PayMoney;
    private UILabel _lbl_MaxNumLabel;
    private UILabel _lbl_messageInfo;
    private UISprite _vipIcon; //vip等級可以查看的對應顯示

    private string _sceneName = string.Empty;
    private cs_scroll_valueTexture _coinTextureAni;

    /// <summary>
    /// Used as the particle start lifetime only on screens narrower than 16:10.
    /// </summary>
    private float hSliderValue = 0.45f;

    /// <summary>
    /// 準備要使用的Prefab
    /// </summary>
    protected override void V_Create() {
        //預先產生Prefab
        setNeedPrefab("_prefab/ngui/coinBank/normal/ScaleTarget");

        // These paths resolve inside the ScaleTarget instance that setNeedPrefab just created and
        // renamed, so that call has to come first.
        _panelMark = bindGameObject("PanelMark/Mark");
        _button_enter = bindGameObject("ScaleTarget/button_enter");
        _button_x = bindGameObject("ScaleTarget/button_x");
        _transfBigCoinBank = bindGameObject("ScaleTarget").GetComponent<Transform>();
        _coinTextureAni = bindGameObject("ScaleTarget/SpriteInfoBg/Num").GetComponent<cs_scroll_valueTexture>();
        for (int i = 0; i < _spCoinTex.Length; ++i) {
            _spCoinTex[i] = bindSprite("ScaleTarget/SpriteInfoBg/Num/Sprite_" + i);
        }
        _transfCoinBankAni[0] = bindGameObject("ScaleTarget/backgroundBack").GetComponent<Transform>();
        _transfCoinBankAni[1] = bindGameObject("ScaleTarget/background").GetComponent<Transform>();
        _transfCoinBankAni[2] = bindGameObject("ScaleTarget/ScaleMoney/SimpleMoney").GetComponent<Transform>();
        _transfInfoBg = bindGameObject("ScaleTarget/SpriteInfoBg").GetComponent<Transform>();
        _spSimpleMoney = bindSprite("ScaleTarget/ScaleMoney/SimpleMoney");
        _vipIcon = bindSprite("ScaleTarget/SpriteInfoBg/VipScale/VipIcon");
        _lbl_PayMoney = bindLabel("ScaleTarget/button_enter/Label"); //付費基準值(台幣)
        _lbl_MaxNumLabel = bindLabel("ScaleTarget/SpriteInfoBg/MaxNumLabel"); //花瓶內最多可存銀幣~
        _lbl_messageInfo = bindLabel("ScaleTarget/SpriteInfoBg/Label"); //存錢習慣，讓你幾天後變成百萬富翁～
        _coin_effect = bindGameObject("Effect_particle").gameObject;

        //解析度換16:10會讓動畫粒子版面比較不會亂掉
        if ((float)Screen.width / (float)Screen.height < 1.6f) {
            _coin_effect.transform.localEulerAngles = new Vector3(300, 270, 90);
            var psmain = _coin_effect.GetComponent<ParticleSystem>().main;
            psmain.startLifetime = this.hSliderValue;
        }

        //作正確的將自己插入正確的Order
        this.setOrder(DefNguiOrder.IN_COIN_BANK);
        // init sets ScaleTarget to zero scale, so the first open tween grows from nothing.
        init();
        visible = false;
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		// Every click is reported as handled by returning true, even when it matched no button;
		// other event types return false.
		if( e.evnetType == NguiEventType.onClick ) {
			if(e.fromGameObj.name.Equals(_coinBank.gameObjectName)){
				if(GameConfig.DEBUG){
					UnityEngine.Debug.Log("小豬儲值");
				}
				cs_main.getInstance.getCsIAP.requestCoinBankPayment();
			}else if(e.fromGameObj.Equals(this._button_enter)){
				// Reads NowCoin and wraps it in an object array as one entry of the argument list
				// given to getCsMM.addMessage; the other entries are fixed values.
				double coinNum=cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
				ArrayList args=new ArrayList();
				args.Add(1);
				args.Add(7254);
				args.Add(true);
				args.Add(new object[]{coinNum});
				args.Add(0);
				cs_main.getInstance.getCsMM.addMessage(0,args,MsgUniqueType.NORMAL);
			}else if(e.fromGameObj.Equals(this._button_x)){
                this.closeBigCoinBank();
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
        // Only open_coin_bank_panel does anything; the other notifications are accepted and
        // ignored.
        if(suject.getSubjectKind() == SubjectKind.COMMON) {       
            switch( notify_kind ) {
                case CommonObs.open_coin_bank_panel: {
                    this.visible = true;
                    // args[0] must be a string, or the cast throws before anything is shown.
                    string payMoney = (string)args[0];
                    this._lbl_PayMoney.text = payMoney;
                    openBigCoinBank();
                }
                break;
                case CommonObs.close_coin_bank_panel: {
                }
                break;
                case CommonObs.open_coin_bank_ui: {
                }
                break;
                case CommonObs.check_coin_bank_result: {
                }
                break;
                case CommonObs.fake_close_coin_bank_result: {
                }
                break;
                case CommonObs.coin_bank_change_vip_was_upgraded: {
                }
                break;
            }
        }
    }

    /// <summary>
    /// 設定其外部可見性
    /// </summary>
    protected override void V_postVisible(bool isVisible) {
        // Visibility is applied to the whole panel root, hiding the mark, buttons and effect
        // together.
        this._panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// 刪除其所成立的資源
    /// </summary>
    protected override void V_Destroy() {

    }
	
	//=====================================================================
	
	void init(){
        //小豬訊息
        string messageInfo = cs_xml_data.getInstance.getStr(7256);
        // Starts hidden: no mark, no buttons and zero scale, so nothing can be clicked until
        // openBigCoinBank finishes.
        this._lbl_messageInfo.text = messageInfo;
        this._panelMark.SetActive(false);
        this._button_enter.SetActive(false);
        this._button_x.SetActive(false);
        this._transfBigCoinBank.localScale = new Vector3(0, 0, 1);
        checkNeedSimpleMoneyObj();
        this.updateVipTexture();
	}
	
/// <summary>
/// 以數字圖示顯示金額,每三位數插入一個分隔符號.
/// </summary>
/// <param name='_payMoney'>
/// 要顯示的金額.
/// </param>
	private void setInfo(double _payMoney) {
        // Digits are laid out from slot 0 starting at the least significant digit. Example
        // 1234567: length 7, 2 separators, 9 slots; slots 9 to 12 are disabled; slots 0 to 8
        // become 7,6,5,sep,4,3,2,sep,1.
        if (_spCoinTex[0] == null) { return; }
        string setMoney = string.Empty + _payMoney;
        int totalLength = setMoney.Length; 
        int spaceNum = totalLength / 3; 
        // Example 123456: 6/3 gives 2, but only one separator falls between two groups, so it
        // drops to 1 and 7 slots are used.
        if (totalLength % 3 == 0) { spaceNum--; } //如果等於零則空格會多加一個 
        for (int i = _spCoinTex.Length - 1; i >= 0; i--) {
            if (i >= totalLength + spaceNum) {
                _spCoinTex[i].enabled = false;
            } else {
                _spCoinTex[i].enabled = true;
            }
        }
        string[] moneyStr = new string[totalLength]; 
        for (int i = 0; i < totalLength; i++) { 
            moneyStr[i] = setMoney.Substring(totalLength - i-1, 1); //反轉尾部開始取數 
        } 
        int spaceCount = 0; 
		int spaceCount2 = totalLength + spaceNum - 1;
        for (int i = 0; i < totalLength + spaceNum; i++) { 
			// Every fourth slot (indices 3, 7, 11) is a separator; spaceCount shifts later slots
			// back to the right digit in moneyStr.
			if (i != 0 && ((i + 1) % 4) == 0 && i != spaceCount2) { //註:"第一欄不能是空"和"最後一欄不能是空"
                _spCoinTex[i].spriteName = "coinbank_num_c";
                spaceCount++; 
            } else { 
                _spCoinTex[i].spriteName = "coinbank_num_" + moneyStr[i - spaceCount];  
            } 
        } 
	}

    /// <summary>
    /// Adds a comma after every third digit counted from the right. Example 1234567: count reaches
    /// 3 at i=4, giving "1234,567", then at i=1, giving "1,234,567". Inserting left of i leaves the
    /// indices still to visit valid.
    /// </summary>
    private void setMaxInfo(double _payMoney) {
        if (_spCoinTex[0] == null) { return; }
        string setMoney = string.Empty + _payMoney;
        int totalLength = setMoney.Length;
        int count = 0; 
        for (int i = totalLength - 1; i > 0; i--) { 
            count++; 
            if (count == 3) { 
                setMoney = setMoney.Insert(i, ","); 
                count = 0; 
            } 
        }
        this._lbl_MaxNumLabel.text = setMoney;
    }

	/// <summary>
	/// Instantiate appends "(Clone)" to the name, so the prefab name is restored; the bind paths in
	/// V_Create depend on it.
	/// </summary>
	private void setNeedPrefab(string _path){
		string _prefabSetName = _path;
		GameObject _prefabSetTemp = GMethod.loadPrefab(_prefabSetName);
		var collect=GameObject.Instantiate(_prefabSetTemp) as GameObject;
		collect.transform.parent=this._panelGameObj.transform;
		collect.transform.localPosition=Vector3.zero;
		collect.transform.localScale=Vector3.one;
        collect.name = _prefabSetTemp.name;
	}

    //=== button===
    //以象徵f付錢動畫
    private void openBigCoinBank() {
        // Data and fill sprite are refreshed before the 0.7 s grow tween, and the buttons stay off
        // until finishBigCoinBankScale runs at its end.
        updateData();
        checkNeedSimpleMoneyObj();
        _panelMark.SetActive(true);       
        TweenParms parms = new TweenParms();
        parms.Prop("localScale", Vector3.one);
        parms.OnComplete(finishBigCoinBankScale);        
        HOTween.To(_transfBigCoinBank, 0.7f, parms);
    }

    //進大的小豬動畫完成
    private void finishBigCoinBankScale() {
        this._button_enter.SetActive(true);
        this._button_x.SetActive(true);
    }

    //關閉動畫
    private void closeBigCoinBank() {
        // Buttons are turned off first so they can't be pressed during the 0.5 s shrink;
        // finishBigCoinBankScale2 then hides the panel.
        this._button_enter.SetActive(false);
        this._button_x.SetActive(false);
        TweenParms parms = new TweenParms();
        parms.Prop("localScale", new Vector3(0, 0, 1));
        parms.OnComplete(finishBigCoinBankScale2);    
        HOTween.To(_transfBigCoinBank, 0.5f, parms);
    }

    //-關閉動畫完成
    private void finishBigCoinBankScale2() {
        _panelMark.SetActive(false);
        this.visible = false;
    }

    //=== Hitting===
    //關閉動畫
    private void closeBigCoinBankHit() {
        // Snaps to zero scale and shows the SimpleMoney sprite again after coinAni4 hid it, so the
        // next open starts from the usual state.
        _transfBigCoinBank.localScale = new Vector3(0, 0, 1);
        _spSimpleMoney.enabled = true;
    }

    //-關閉動畫完成
    private void finishBigCoinBankScaleHit() {
        // Re-reads the data and fill level so the next open shows whatever getCoinBankData holds
        // at that moment.
        updateData();
        checkNeedSimpleMoneyObj();
        _panelMark.SetActive(false);
        this.visible = false;
    }

    //===coin particle effect
    private void playCoinEffect() {
        _coin_effect.SetActive(true);
        _coin_effect.GetComponent<ParticleSystem>().Play();
    }

    private void checkNeedSimpleMoneyObj() {
        // Only entry 0 of the coin-bank data is used, as in updateData and the click handler.
        double nowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
        double upLimitCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;

        if (_spSimpleMoney == null) {
            Debug.LogError("obj is not prepare !!!");
            return;
        }
        // Example 500/1000 = 0.5 gives NORMAL ("coinbank_3_b"), 0.7 gives MAX, and 0.2 gives LOW.
        // A negative ratio is forced to 0.3, which is LOW. With UpLimitCoin 0, a positive NowCoin
        // gives infinity (MAX) and 0/0 gives NaN, which fails both tests and gives NORMAL.
        double offset = nowCoin / upLimitCoin;
        if (offset < 0) {
            Debug.LogError("offset is error : " + offset);
            offset = 0.3f;
        }
        //max=0.66f  ~ 0.33f  ~0f
        if (offset > 0.66f) {
            this.m_MoneyLevel= SimpleMoneyLevel.MAX;
            _spSimpleMoney.spriteName = "coinbank_3_c";
            _spSimpleMoney.MakePixelPerfect();
        } else if (offset < 0.33f) {
            this.m_MoneyLevel= SimpleMoneyLevel.LOW;
            _spSimpleMoney.spriteName = "coinbank_3_a";
            _spSimpleMoney.MakePixelPerfect();
        } else {
            this.m_MoneyLevel= SimpleMoneyLevel.NORMAL;
            _spSimpleMoney.spriteName = "coinbank_3_b";
            _spSimpleMoney.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Starts four 1 s tweens at once: the back layer slides left, and the front layer, coin sprite
    /// and info panel move and tilt to 330 degrees.
    /// </summary>
    private void coinAni() {
        TweenParms parms = new TweenParms();
        TweenParms parms1 = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        parms.Prop("localPosition", new Vector3(-880, -14, 0));
        parms1.Prop("localPosition", new Vector3(150, -150, 0));
        parms1.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        parms2.Prop("localPosition", new Vector3(80, -335, 0));
        parms2.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        parms3.Prop("localPosition", new Vector3(150, -150, 0));
        parms3.Prop("localRotation", Quaternion.Euler(0, 0, 330));
        HOTween.To(_transfCoinBankAni[0], 1.0f, parms);
        HOTween.To(_transfCoinBankAni[1], 1.0f, parms1);
        HOTween.To(_transfCoinBankAni[2], 1.0f, parms2);
        HOTween.To(_transfInfoBg, 1.0f, parms3);
    }

    private void coinAni2() {
        // coinAni2, coinAni3 and coinAni4 step the coin sprite from full through middle to low and
        // then hide it, as hitBroken calls them.
        _spSimpleMoney.spriteName = "coinbank_3_b";
        _spSimpleMoney.MakePixelPerfect();
    }

    private void coinAni3() {
        _spSimpleMoney.spriteName = "coinbank_3_a";
        _spSimpleMoney.MakePixelPerfect();
    }

    private void coinAni4() {
        _spSimpleMoney.enabled = false;
    }

    private void finishCoinAni() {
        TweenParms parms = new TweenParms();
        TweenParms parms2 = new TweenParms();
        TweenParms parms3 = new TweenParms();
        // The drop targets are 550 units below the positions read at call time, so this has to run
        // after coinAni's tweens have finished.
        Vector3 aniTransf1 = new Vector3(_transfCoinBankAni[1].localPosition.x, _transfCoinBankAni[1].localPosition.y - 550f, _transfCoinBankAni[1].localPosition.z);
        Vector3 aniTransf2 = new Vector3(_transfCoinBankAni[2].localPosition.x, _transfCoinBankAni[2].localPosition.y - 550f, _transfCoinBankAni[2].localPosition.z);
        Vector3 aniTransf3 = new Vector3(_transfInfoBg.localPosition.x, _transfInfoBg.localPosition.y - 550f, _transfInfoBg.localPosition.z);
        parms.Prop("localPosition", aniTransf1);
        parms2.Prop("localPosition", aniTransf2);
        parms3.Prop("localPosition", aniTransf3);
        HOTween.To(_transfCoinBankAni[1], 1.0f, parms);
        HOTween.To(_transfCoinBankAni[2], 1.0f, parms2);
        HOTween.To(_transfInfoBg, 1.0f, parms3);
    }

    private void resetCoinAni() {
        // Restores the layout that coinAni moved. These values have to match the prefab, or the
        // next break starts from somewhere else.
        _transfCoinBankAni[0].localPosition = new Vector3(-352, -14, 0);
        _transfCoinBankAni[0].localRotation = Quaternion.Euler(0, 0, 0);
        _transfCoinBankAni[1].localPosition = new Vector3(0.5f, -14, 0);
        _transfCoinBankAni[1].localRotation = Quaternion.Euler(0, 0, 0);
        _transfCoinBankAni[2].localPosition = new Vector3(60, -254, 0);
        _transfCoinBankAni[2].localRotation = Quaternion.Euler(0, 0, 0);
        _transfInfoBg.localPosition = new Vector3(0, 0, 0);
        _transfInfoBg.localRotation = Quaternion.Euler(0, 0, 0);
    }

    private void openSetButton() {
        _button_enter.SetActive(true);
        _button_x.SetActive(true);
    }

    //======================================
    public void updateData() {
        double nowCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
        double upLimitCoin = cs_main.getInstance.getCsCBManager.getCoinBankData[0].UpLimitCoin;
        // Shows NowCoin as digit sprites and UpLimitCoin as comma-grouped text.
        setInfo(nowCoin);
        this.setMaxInfo(upLimitCoin);
    }

    public void setCoinMoney(string _coin){
		if(GameConfig.DEBUG){
			// Only logs the value; nothing on the panel changes.
			UnityEngine.Debug.Log("撲滿內的錢: "+_coin);
		}
    }

    public void updateVipTexture() {
        int vipIndex = 15;
        int point_range_vip = 5;
        int level_vip = cs_player_self_data.getInstance.vip_level;
        // Levels up to 10 add 15 and higher levels add 20, so level 3 gives "vip_icon_18" and
        // level 11 gives "vip_icon_31".
        int offset = (level_vip) <= 10 ? vipIndex : vipIndex + point_range_vip;
        _vipIcon.spriteName = "vip_icon_" + (level_vip + offset);
    }
	
	//被打破撲滿用的動畫
	public void hitBroken(){
		if(GameConfig.DEBUG){
			UnityEngine.Debug.Log("作打破撲滿動畫...");
		}
		this._button_enter.SetActive(false);
		this._button_x.SetActive(false);
		double nowCoin=cs_main.getInstance.getCsCBManager.getCoinBankData[0].NowCoin;
		// The 5 s digit scroll runs alongside the sequence below and starts from the count stored
		// before the break.
		_coinTextureAni.playScrollTexture(nowCoin, 5.0f);  //留下撲滿最原始的數字
		//轉出幣出來
		Sequence aniOpenBigBank=null;
		// AutoKill releases the sequence when it completes. Timeline for MAX: coinAni at 0 s,
		// particles at 1 s, coinAni2 at 2 s, coinAni3 at 3 s, coinAni4 at 3.5 s, drop at 4.5 s,
		// reset at 5.7 s, hide at 6.2 s. NORMAL and LOW skip sprite stages but reach coinAni4 at
		// 3.5 s too, so they end at the same time.
		aniOpenBigBank = new Sequence (new SequenceParms().AutoKill(true));
		aniOpenBigBank.AppendCallback(coinAni);
		aniOpenBigBank.AppendInterval(1.0f);
		aniOpenBigBank.AppendCallback(playCoinEffect);
		// m_MoneyLevel comes from the last checkNeedSimpleMoneyObj call; with NON none of these
		// branches apply and the drop runs at 2 s.
		if (m_MoneyLevel == SimpleMoneyLevel.MAX) {
			aniOpenBigBank.AppendInterval(1.0f);
			aniOpenBigBank.AppendCallback(coinAni2);
			aniOpenBigBank.AppendInterval(1.0f);
			aniOpenBigBank.AppendCallback(coinAni3);
			aniOpenBigBank.AppendInterval(0.5f);
			aniOpenBigBank.AppendCallback (coinAni4);
		} else if (m_MoneyLevel == SimpleMoneyLevel.NORMAL) {
			aniOpenBigBank.AppendInterval(2.0f);
			aniOpenBigBank.AppendCallback(coinAni3);
			aniOpenBigBank.AppendInterval(0.5f);
			aniOpenBigBank.AppendCallback (coinAni4);
		} else if (m_MoneyLevel == SimpleMoneyLevel.LOW) {
			aniOpenBigBank.AppendInterval (2.5f);
			aniOpenBigBank.AppendCallback (coinAni4);
		}
		aniOpenBigBank.AppendInterval(1.0f);
		aniOpenBigBank.AppendCallback(finishCoinAni);
		aniOpenBigBank.AppendInterval(1.2f);
		aniOpenBigBank.AppendCallback(closeBigCoinBankHit);
		aniOpenBigBank.AppendCallback(resetCoinAni);
		aniOpenBigBank.AppendInterval(0.5f);
		aniOpenBigBank.AppendCallback(finishBigCoinBankScaleHit);

		aniOpenBigBank.Play(); //啟動動畫 
	}
	
	//改變撲滿顯示的icon
	public void changeTexture(string _texID){
		// Only logs the id; the icon shown does not change.
		if(GameConfig.DEBUG){
			UnityEngine.Debug.Log("根據VIP等級來決定撲滿顯示的ICON: "+_texID);
		}
	}
}
