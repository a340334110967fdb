/*
 * Base class for NGUI windows: it builds a panel object under a scene anchor, wires it to the
 * window, and offers helpers that subclasses use to fill and drive it. doCreate instantiates the
 * panel from one of three sources: a resources prefab named by _prefabName, the asset manager's
 * data_buffer, or the prefab passed to the constructor. It then binds the panel through
 * FenmeRel_UIPanel.BindBridgeWnd and calls the V_Create hook. Observers attached with
 * attachObesrvCb all call onNguiBridge under one callback key; the first notification builds the
 * panel hidden, and then V_OnNguiBridge runs. destroy detaches those observers, runs V_Destroy and
 * removes the panel, so the window can be created again. The other members bind child components,
 * lay out digit sprites, fill message labels and act on message-box confirm and cancel by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FenralioDll;
using System;

public abstract class cs_ngui_base
{
	/// <summary>
	/// Starts as "None", but the constructor sets it to empty; create assigns the real id, which is
	/// then used in log messages.
	/// </summary>
	protected string _nameID = "None";
	public string nameID 
	{
		get
		{
			return _nameID;
		}
	}

	protected string _prefabName;
	protected GameObject _panelGameObj;
	public GameObject panelGameObj
	{ 
		get
		{
			return _panelGameObj;
		}
	}

	protected bool _createFinished = false;
	public bool createFinished
	{
		get
		{
			return _createFinished;
		}
	}

	protected bool _beDestroyed = false;
	public bool beDestroyed {
		get {
			return _beDestroyed;
		}
	}
	
	/// <summary>
	/// Starts true and changes only through ApplyVisible while a panel exists, so a window created
	/// with hide=true goes from true to false once and V_postVisible(false) runs.
	/// </summary>
	private bool _visible = true;
    private FenmeRel_UIPanel _panel;
	protected bool _pixelPerfect = false; 
	private float _order = 0;
    /// <summary>
    /// TweenPosition components on the panel root, or null when there are none; ApplyVisible
    /// replays them each time the window becomes visible.
    /// </summary>
    private TweenPosition[] _tws = null;

	public float order {
		get {
			return _order;
		}
	}

	public bool visible {
		get {
			return _visible;
		}
		set {
			ApplyVisible(value);
		}
	}

	/// <summary>
	/// Does nothing before the panel exists, and nothing if the state is unchanged. The base class
	/// never toggles the GameObject itself: actual hiding is left to V_postVisible overrides. When
	/// the window turns visible, each cached tween is rewound and played forward, so the entry
	/// motion repeats on every show.
	/// </summary>
	public void ApplyVisible(bool visible)
	{
		if ( _panelGameObj == null)
		{
			if (GameConfig.DEBUG)
			{
					Debug.LogWarning ("null panelObject, name=" + nameID);
			}
			
			return;
		}
		if (_visible != visible) 
		{
			_visible = visible;
			V_postVisible (_visible);
            if (_visible && _tws != null) {
                foreach (var tw in _tws) {
                    tw.ResetToBeginning();
                    tw.PlayForward();
                }
            }
		}
	}

	protected virtual void V_postVisible(bool isVisible)
	{
	}
	
	private bool _isMsg = false;
    private bool _isBundlePrefab = false;
    private GameObject _panelPrefab = null;

	/// <summary>
	/// msg picks the MessageBox anchor tree instead of UILayer. bundle switches doCreate to the
	/// asset-manager path, where panelPrefab is the fallback source.
	/// </summary>
	public cs_ngui_base( bool msg = false, bool bundle = false, GameObject panelPrefab = null )
	{
		_prefabName = string.Empty;
		_panelGameObj = null;
		_nameID = string.Empty;
		_isMsg = msg;
        _isBundlePrefab = bundle;
        _panelPrefab = panelPrefab;
	}

	/// <summary>
	/// The order is kept even when there is no panel, but depths change only if the panel and its
	/// UIPanel exist.
	/// </summary>
	public void setOrder(float newOrder)
	{
		_order = newOrder;
		
		if( _panelGameObj != null )
		{
			UIPanel UIP = _panelGameObj.GetComponent<UIPanel>();
            if( UIP != null )
            {
                // The cast binds before the negation, so an order of 2.9 truncates to 2 and gives
                // depth -2.
                UIP.depth = (int)newOrder * -1;
               
                // The true argument includes inactive objects. Each UIPanel found has the root's
                // new depth added to its current depth rather than set, so the offset builds on
                // whatever depth it already holds.
                UIPanel[] UIPChilds = _panelGameObj.GetComponentsInChildren<UIPanel>(true);
                foreach (UIPanel childUIP in UIPChilds) {
                    childUIP.depth += UIP.depth;
                }
            } else {
                Debug.LogError("[setOrder] UIPanel is null");
            }
		} else {
            Debug.LogError("[setOrder] _panelGameObj is null");
        }
	}

	/// <summary>
	/// Requires a created panel; z is carried over so only the 2D placement changes.
	/// </summary>
	public void setPosition( float x , float y )
	{
		_panelGameObj.transform.localPosition = new Vector3( x , y , _panelGameObj.transform.localPosition.z );
	}

	public void setScale( float x , float y )
	{
		_panelGameObj.transform.localScale = new Vector3( x , y , _panelGameObj.transform.localScale.z );
	}

	/// <summary>
	/// With bCreateFinish false, only the id is stored and construction waits for a later doCreate,
	/// such as the one onNguiBridge makes on the first notification.
	/// </summary>
	public void create( string nameID , bool bCreateFinish = true)
	{
		_nameID = nameID;
		if( bCreateFinish )
		 {
			if (GameConfig.DEBUG)
			{
					Debug.Log("CreateWnd wnd=" + nameID);
			}
			doCreate( false );
		 }
	}
	
	/// <summary>
	/// A second call returns at once, so the panel is never built twice. hide makes the new window
	/// invisible through the visible setter after V_Create has run.
	/// </summary>
	public void doCreate(bool hide)
	{
		if (_createFinished)
			return;
		
        // For example, msg=true yields "MessageBox_Root/MessageBox_Camera/MessageBox_Anchor";
        // otherwise the UILayer tree of the same shape is searched.
        string parent = string.Format("{0}_Root/{0}_Camera/{0}_Anchor", _isMsg ? "MessageBox" : "UILayer");
		GameObject gameRoot = GameObject.Find(parent);
		if (gameRoot == null)
		{
			Debug.LogError(string.Format("Not Find {0}", parent));
			return;
		}

        if( !_isBundlePrefab ) {
		    GameObject prefab = null;
		    if (prefab == null)
		    {
			    // _prefabName is empty after construction, so it has to be set before this runs
			    // for the path to name a prefab.
			    string pfPath = "_prefab/ngui/" + _prefabName;
			    if (GameConfig.DEBUG)
			        Debug.Log("_prefabName: "+ _prefabName);
			    prefab = ResourcesBundleLoader.Load( pfPath, typeof(GameObject)) as GameObject;
			
			    if (prefab == null)
			    {
				    Debug.LogError(string.Format("missing prefab: {0}", pfPath));
			    }
		    }
		
		
		    if (prefab != null)
		    {
			    // In this branch the window counts as created only once a prefab has actually
			    // loaded.
			    _createFinished = true;
			
			    _panelGameObj = GameObject.Instantiate(prefab) as GameObject;
			    _panelGameObj.transform.parent = gameRoot.transform;
			    // The prefab's own local transform is copied after re-parenting, so the layout
			    // authored in the prefab is kept under the anchor.
			    _panelGameObj.transform.localScale = prefab.transform.localScale;
			    _panelGameObj.transform.localPosition = prefab.transform.localPosition;
			    _panelGameObj.transform.localRotation = prefab.transform.localRotation;

			    _panel = _panelGameObj.GetComponent<FenmeRel_UIPanel>();
			    if (_panel != null)
			    {
			        _panel.BindBridgeWnd(this);
			    }
			    else
			    {
			        Debug.LogError(string.Format("missing FenmeRel_UIPanel in {0}", _panelGameObj.ToString()));
			    }
			
			    _tws = _panelGameObj.transform.GetComponents<TweenPosition>();
			
                // An empty array is turned into null so ApplyVisible can skip the tween loop with
                // a single check.
                if (_tws.Length < 1)
                {
                    _tws = null;
                }
			
			    V_Create();
		    }
        } else {
            // Here the flag is set before either source is checked, so when neither applies the
            // window stays marked created without a panel and later doCreate calls return at once.
            _createFinished = true;
            cs_g_assetbundle_manager assetManager = cs_main.getInstance.getCsAM;
            // data_buffer takes priority; _panelPrefab is used only when the manager exists but
            // its buffer is null.
            if ( assetManager != null && assetManager.data_buffer != null )
            {
                _panelGameObj = GameObject.Instantiate(assetManager.data_buffer.getUi) as GameObject;
                _panelGameObj.transform.parent = gameRoot.transform;
                // Unlike the resources path, the transform is reset to unit scale, zero position
                // and no rotation instead of being copied from the source.
                _panelGameObj.transform.localScale = new Vector3(1, 1, 1);
                _panelGameObj.transform.localPosition = Vector3.zero;
                _panelGameObj.transform.localRotation = Quaternion.identity;


                _panel = _panelGameObj.GetComponent<FenmeRel_UIPanel>();
                if (_panel != null)
                {
                    _panel.BindBridgeWnd(this);
                }
                else
                {
                    Debug.LogError(string.Format("missing FenmeRel_UIPanel in {0}", _panelGameObj.ToString()));
                }

                _tws = _panelGameObj.transform.GetComponents<TweenPosition>();

                if (_tws.Length < 1)
                {
                    _tws = null;
                }

                V_Create();
            } else if ( assetManager != null && assetManager.data_buffer == null && _panelPrefab != null ) {
                _panelGameObj = GameObject.Instantiate(_panelPrefab) as GameObject;
                _panelGameObj.transform.parent = gameRoot.transform;
                _panelGameObj.transform.localScale = new Vector3(1, 1, 1);
                _panelGameObj.transform.localPosition = Vector3.zero;
                _panelGameObj.transform.localRotation = Quaternion.identity;


                _panel = _panelGameObj.GetComponent<FenmeRel_UIPanel>();
                if (_panel != null)
                {
                    _panel.BindBridgeWnd(this);
                }
                else
                {
                    Debug.LogError(string.Format("missing FenmeRel_UIPanel in {0}", _panelGameObj.ToString()));
                }

                _tws = _panelGameObj.transform.GetComponents<TweenPosition>();

                if (_tws.Length < 1)
                {
                    _tws = null;
                }
                V_Create();
            }
        }

		if (hide)
		{
			visible = false;
		}
	}
	
	protected virtual void V_Create()
	{
	}

	/// <summary>
	/// The flag is set and observers are detached first, so no notification can rebuild the panel
	/// mid-teardown. V_Destroy runs while _panelGameObj still exists, so overrides can still reach
	/// it. Clearing _createFinished lets a later doCreate build it again.
	/// </summary>
	public void destroy()
	{
		_beDestroyed = true;
		destroyObserver();
		
		V_Destroy();
		
		if (_panelGameObj != null)
		{
			GameObject.Destroy(_panelGameObj);
			_panelGameObj = null;
		}
		
		_createFinished = false;
	}
	
	protected virtual void V_Destroy()
	{
	}

    /// <summary>
    /// Every attached observer is registered under the same key held in _obsrvCb.
    /// </summary>
    private List<Observer> _obsrv = new List<Observer>();
    private string _obsrvCb = string.Empty;
	/// <summary>
	/// Detaches using the current _obsrvCb, so the key must not change between attach and detach;
	/// the list is emptied so a repeat call does nothing.
	/// </summary>
	public void destroyObserver()
	{
        foreach (Observer obsrv in _obsrv)
        {
            obsrv.DetachOpCb(_obsrvCb);
        }
        _obsrv.Clear();
	}

	/// <summary>
	/// The hook's boolean result is only logged in debug builds; it does not change anything else.
	/// </summary>
	public void onNguiWndEvent( aNguiEvent e )
	{
        bool isEventHandling = V_OnNguiWndEvent(e);

        if (GameConfig.DEBUG)
        {
            Debug.Log("NGUI 事件處理是否成功 : " + isEventHandling.ToString());
        }
	}
	
	protected virtual bool V_OnNguiWndEvent( aNguiEvent e )
	{
        return false;
	}

    /// <summary>
    /// The first notification to a window not yet built creates it hidden. The subclass hook is
    /// still called whether or not creation succeeded.
    /// </summary>
    protected void onNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (!createFinished)
        {
            doCreate(true);
        }
        V_OnNguiBridge(suject, notify_kind, args);
    }
    
    protected virtual void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
        // A non-empty key means an observer was attached, so reaching this default means the
        // subclass is receiving notifications it does not handle.
        if (!_obsrvCb.Equals(string.Empty))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("not override virtual function, nameID=" + nameID);
        }
	}
	
	protected void attachObesrvCb(Observer ujObsrv)
	{
		// The key is rebuilt from _prefabName on every call, so _prefabName should be set before
		// the first attach. An observer already in the list is not registered twice.
		_obsrvCb = _prefabName + "_cbOp_NguiBridge";
        if (_obsrv.Contains(ujObsrv))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("attach observer duplicate, Observer = " + ujObsrv);
            return;
        }
        _obsrv.Add(ujObsrv);
        ujObsrv.AttachOpCb(_obsrvCb , onNguiBridge);
	}
	
	/// <summary>
	/// Looks up the child at path under the panel and logs an error when nothing is found.
	/// </summary>
	protected GameObject bindGameObject( string path )
	{
		GameObject go = GMethod.bindGameObject( _panelGameObj , path );
		if( go == null )
			Debug.LogError( path + " is null" );
		return go;
	}

	protected UILabel bindLabel( string path )
	{
		UILabel comp = GMethod.bindComponent<UILabel>( _panelGameObj , path );
		if( comp == null )
			Debug.LogError( path + " does not have UILabel" );
		return comp;
	}

    protected UIInput bindInput(string path)
    {
        UIInput comp = GMethod.bindComponent<UIInput>(_panelGameObj, path);
        if (comp == null)
            Debug.LogError(path + " does not have UIInput");
        return comp;
    }

    protected WebGLNativeInputField bindWebGlInput(string path) {
        WebGLNativeInputField comp = GMethod.bindComponent<WebGLNativeInputField>(_panelGameObj, path);
        if (comp == null)
            Debug.LogError(path + " does not have WebGLNativeInputField");
        return comp;
    }
	
	/// <summary>
	/// Unlike the label, input and WebGL input binders, this one and the binders after it return
	/// null silently.
	/// </summary>
	protected UISprite bindSprite( string path )
	{
		return GMethod.bindComponent<UISprite>( _panelGameObj , path );
	}

	protected UIToggle bindToggle( string path )
	{
		return GMethod.bindComponent<UIToggle>( _panelGameObj , path );
	}

    protected UITexture bindTexture(string path)
    {
        return GMethod.bindComponent<UITexture>(_panelGameObj, path);
    }
	
	protected UITable bindTable( string path )
	{
		return GMethod.bindComponent<UITable>( _panelGameObj , path );
	}
	
	protected UIScrollView bindScrollView( string path )
	{
		return GMethod.bindComponent<UIScrollView>( _panelGameObj , path );
	}
	
	/// <summary>
	/// Builds one sprite per decimal digit of num from the prefab at "_prefab/ngui/number/" +
	/// num_name, centred on x = 0 under parent.
	/// </summary>
	protected void createNumber( string num_name , int num ,  float offset_x , GameObject parent , int depth = 0 )
	{
		GameObject prefab = null;
		
			string pfPath = "_prefab/ngui/number/" + num_name;
			prefab = ResourcesBundleLoader.Load( pfPath, typeof(GameObject)) as GameObject;
		
		if (prefab == null)
		{
			Debug.LogError(string.Format("missing prefab: {0}", pfPath));
			return;
		}
		
        // This sets the layer on the loaded prefab asset itself, and it happens before the
        // negative check, so _panelGameObj must exist even when num is negative.
        prefab.layer = _panelGameObj.layer;
		
		if( num < 0 )
			return;
		
        List<int> ll = new List<int>();
        int stand = num;
        int count = 0;
        // Digits are collected least significant first and the loop runs at least once, so 305
        // gives [5,0,3] with count 3, and 0 gives a single "0".
        while (true)
        {
            ll.Add(stand % 10);
            stand /= 10;
            ++count;
            if ( stand == 0 )
                break;
        }
		
        int count_pos = count / 2;
        float each_width = prefab.GetComponent<UIWidget>().width;
		float start;
		
        // start is the x of the rightmost digit. For width 20 and offset 2: with count 3 (odd),
        // start = 10 + 0 + 2 + 10 = 22, giving digits at 22, 0 and -22. With count 2 (even), start
        // = 1 + 0 + 0 + 10 = 11, giving 11 and -11.
        if ( (count % 2) == 0 )
			start = offset_x / 2f + each_width * ( count_pos - 1 ) + offset_x * ( count_pos - 1 ) + each_width / 2f;
        else
			start = each_width / 2f + each_width * ( count_pos - 1 ) + offset_x * ( count_pos ) + each_width / 2f;
		
        for( int i = 0 ; i < count ; ++i )
        {
            GameObject num_prefab = GameObject.Instantiate(prefab) as GameObject;
            num_prefab.transform.parent = parent.transform;
            num_prefab.transform.localScale = Vector3.one;
            num_prefab.transform.localPosition = new Vector3(start, prefab.transform.localPosition.y, prefab.transform.localPosition.z);
            num_prefab.transform.localRotation = prefab.transform.localRotation;

            // Sprite names follow num_name + "_" + digit; because ll[0] is the ones digit and
            // start moves left, the number reads correctly from left to right.
            num_prefab.GetComponent<UISprite>().spriteName = string.Format("{0}_{1}", num_name, ll[i]);
            num_prefab.GetComponent<UISprite>().depth = depth;

			start -= ( offset_x + each_width );
        }
	}

	
	/// <summary>
	/// content[0] selects the source. For types 0 and 1, content[1] is a string id, content[2] says
	/// whether parameters follow, and content[3] holds them as object[]. For type 2, content[1] is
	/// the text itself. The label must be a child at path "label".
	/// </summary>
	protected void loadMsgContent( ArrayList content )
	{
		UILabel txt = bindLabel( "label" );
		txt.text = string.Empty;
		
		int type = (int)content[0];
		
		if( type == 0 )
		{
			string id_sring = string.Empty + (int)content[1];
			
			//this is client's string
			txt.text = GMethod.getLocalizeString( id_sring );
		
			if( (bool)content[2] )
			{
				object[] param = (object[])content[3];
				txt.text = string.Format( txt.text , param );
			}
		} else if( type == 1 )
		{
			int id = (int)content[1];
			
			//this is server's string
			string str = cs_xml_data.getInstance.getStr ( id );
			// An unknown id still shows something: the numeric id becomes the label text.
			if( string.IsNullOrEmpty( str ) )
			{
				Debug.LogError( "未知的string id " + id );
				txt.text = string.Empty + id;
			} else
			{
				// Literal backslash-n text and real newlines are removed first, so only the "#n"
				// marker produces line breaks.
				str = str.Replace("\\n" , string.Empty);
				str = str.Replace("\n", string.Empty);
				
				// The order matters: "%s1" and "%s2" must be replaced before bare "%s", or "%s1"
				// would become "{0}1". For example, "Win %s1 of %s2#n" becomes "Win {0} of {1}"
				// followed by a newline.
				str = str.Replace("%s1", "{0}");
				str = str.Replace("%s2", "{1}");
				str = str.Replace("%s", "{0}");
				str = str.Replace("#n", "\n");
				
				txt.text = str;
			}
			
			if( (bool)content[2] )
			{
				object[] param = (object[])content[3];
				param = postProcessParam(id, param);
				
				txt.text = string.Format( txt.text , param );
			}
		} else if( type == 2 ) {
            string slotname = (string)content[1];

            txt.text = slotname;
		}
		if( GameConfig.DEBUG )
			Debug.Log( txt.text );
	}

    /// <summary>
    /// Ids other than 76 return their parameters unchanged.
    /// </summary>
    protected object[] postProcessParam(int id, object[] content)
    {
        if (id == 76)
        {
            string result = string.Empty;

            int per = (int)content[0];
            double vipScale = 0.0;
            double chips = 0.0;
            cs_vip_factor_data_xml vipd = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);
            // For example, FreeChipsScale 20 with per = 1000 gives a scale of 1.2 and 1200 chips,
            // producing "1000 X 1.2 = 1200 (VIP)" as the only format argument.
            vipScale = (vipd.FreeChipsScale + 100) / 100.0;
            chips = vipScale * per;

            result = per + " X " + vipScale + " = " + chips + " (VIP)";

            return new object[] { result };
        }
        return content;
    }
	
	/// <summary>
	/// Runs on a message box's confirm. Type 1 switches on a server string id and type 0 on a
	/// client string id, both taken from content[1]; ids not listed do nothing.
	/// </summary>
	protected void enterMsgCallback( ArrayList content )
	{
		//this is server's msg
		int type = (int)content[0];
		
		if( type == 1 )
		{
			int id = (int)content[1];
			switch( id )
			{
			
            case 41:
                DailyQuestSubject.Instance.SubjectNotify(1005, null);
                break;

			case 60://claim cordie succ
				
				if (cs_player_self_data.getInstance.table_Info.game_id == 5)
				{
					if( cs_net_sender.getInstance.isNetConnected() )
						cs_net_sender.getInstance.sendClientAction(9, 3, 0);
					
                    cs_player_self_data.getInstance.lastGameTypeID = cs_player_self_data.getInstance.table_Info.game_id;
				}
				
				break;
				
			case 553://claim cordie succ if enter table then return lobby
				if( cs_net_sender.getInstance.isNetConnected() )
					cs_net_sender.getInstance.sendClientAction(9, 3, 1);
				
				break;
				
				case 7015://delete friend
                    if( cs_net_sender.getInstance.isNetConnected() )
					    cs_net_sender.getInstance.sendDelFriend ( cs_lobby_main.getInstance.getNguiFriendsMenu.GetSelectDeleteFriends );
				break;
				
				case 7254://coinbank
				case 7265:
					if( GameConfig.DEBUG )
						Debug.Log("=================執行撲滿儲值=================");
				
					// content[4] is the key into the coin bank data; a PaymentItem of 0 sends a
					// free claim, and anything else starts an in-app purchase.
					int topfID = (int)content[4];
				bool payForFree = cs_main.getInstance.getCsCBManager.getCoinBankData[topfID].PaymentItem == 0 ? true : false;
					
					if (payForFree)
					{
						cs_net_sender.getInstance.sendCoinBankFree(topfID);
					} else 
					{
					cs_main.getInstance.getCsIAP.readyPurchaseProduct(cs_main.getInstance.getCsIAP.getPurchaseID(12000249), -1);
					}
				break;

            case 9562:
                if (GameConfig.DEBUG)
                    Debug.Log("================= 刮刮樂退出卡片=================");
                if (cs_net_sender.getInstance.isNetConnected())
                {
                    cs_net_sender.getInstance.sendClientAction(9, 3, 1);
                    // The scratch message is removed only when the action could be sent.
                    cs_main.getInstance.getCsMM.removeScratchRewardMsg();
                }
                break;

            case 10771:
                cs_net_sender.getInstance.sendClientAction(72, 0, 0);
                break;
			}
		} else if( type == 0)
		{
			int uiID = (int)content[1];
			switch(uiID)
			{
				case 472://Coloring desk bullet lambing
					 cs_mario_main.getInstance.goMinStake();
					 cs_mario_main.getInstance.onSpin( cs_main.getInstance.getCsMc.isAutoSpin );
					break;
                case 2018://click logout
                case 2019:
                    {
                        cs_main.getInstance.logout();
                        break;
                    }
                case 2022://click logout
                    {
                        GiftSubject.Instance.SubjectNotify(1002, null);
                        break;
                    }
                case 2023:
                    GMethod.gotoRateUs(); break;
                case 2024: 
                     cs_main.getInstance.getCsIAP.BuyingPurchase.onStart();
                     break;
                case 2026:
                    {
                        cs_net_sender.getInstance.sendGetBindToken();

                        break;
                    }
                case 2030:
                    {
                        cs_player_self_data pSelfData = cs_player_self_data.getInstance;
                        if (pSelfData != null)
                        {
                            // The flag is set before requestPayment, so it is already in place
                            // when the payment flow starts.
                            pSelfData.isReadyOpenFirstpay = true;
                        }

                        cs_main.getInstance.getCsIAP.requestPayment();
                        break;
                    }
                case 2050:
                    {
                        GMethod.gotoRateUs();
                        break;
                    }
                case 2051:
                    {
                        GMethod.gotoFanPage();
                        break;
                    }
                case 9058:
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.Log("=================執行換桌====================");
                        }

                        // isChangeRoom is set before tryJoinOtherRoom so the join attempt runs
                        // with the flag already raised.
                        cs_main.getInstance.getCsBjc.isChangeRoom = true;
                        cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
                    }
                    break;
                case 2006:
                case 2007://re connect retry
                    {
                        // Setting retryReConnectSec to zero is the whole confirm action for these
                        // two ids.
                        cs_main.getInstance.getReConnectData.retryReConnectSec = 0f;

                        break;
                    }
                case 40052:
                    cs_pachiSlot_main.getInstance.setBetOpen();
                    break;
			}
		}
	}
	
	/// <summary>
	/// Runs on a message box's cancel. Id 41 sends the same notification here as on confirm; for
	/// the reconnect ids, reconnecting is disabled before initGameData(true) runs.
	/// </summary>
	protected void cancelMsgCallback( ArrayList content )
	{
		int type = (int)content[0];
		
		if( type == 1 )
		{
			int id = (int)content[1];
			
			switch( id )
			{
                case 41:
                    DailyQuestSubject.Instance.SubjectNotify(1005, null);
                    break;
            }
        }
        else if( type == 0 )
        {
            int uiID = (int)content[1];
            switch( uiID )
            {
                case 2024:
                    {
                        cs_main.getInstance.getCsIAP.cancelPurchaseProduct();

                        break;
                    }
                case 2006:
                case 2007://re connect cancel
                    {
                        cs_main.getInstance.getReConnectData.DisableReConnect();
                        cs_main.getInstance.initGameData(true);
                        break;
                    }
			}
		}
	}
	
	/// <summary>
	/// DefCommon.Growup selects the alternate prefab. The prefab's local transform is copied after
	/// re-parenting, and NGUITools.SetLayer applies the layer, 30 by default, to the new object and
	/// its children.
	/// </summary>
	protected void createBunnyGirlInCircle( GameObject parent_obj , int layer = 30 )
	{
		string pf_path = "_prefab/ngui/BunnyGirlInCircle";
        if (DefCommon.Growup)
        {
            pf_path = "_prefab/ngui/BunnyGirlGrowInCircle";
        }
		
		GameObject pf_bunnyCircle = ResourcesBundleLoader.Load(pf_path, typeof(GameObject)) as GameObject;
		if( pf_bunnyCircle == null )
		{
			Debug.LogError( string.Format("missing prefab: {0}" , pf_path ) );
			return;
		}
				
		GameObject circle_player = GameObject.Instantiate(pf_bunnyCircle) as GameObject;
		circle_player.transform.parent = parent_obj.transform;
		circle_player.transform.localScale = pf_bunnyCircle.transform.localScale;
		circle_player.transform.localPosition = pf_bunnyCircle.transform.localPosition;
		circle_player.transform.localRotation = pf_bunnyCircle.transform.localRotation;
		
		NGUITools.SetLayer( circle_player , layer );
	}

	/// <summary>
	/// Does nothing on iPhone players. id indexes the DefCommon tables, so it must be in range for
	/// each table used. The Growup branch sets only body and ears, with a shared "ears" sprite and
	/// body depth 5 above ears depth 4, and leaves spFace untouched; the other branch fills all
	/// three sprites from the mapping tables.
	/// </summary>
	protected void createBunnyGirlInUI(UISprite spBody, UISprite spEars, UISprite spFace, int id)
	{
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return;

        if (DefCommon.Growup)
        {
            spBody.spriteName = "t" + DefCommon.TOTO_BODY_MAPPING[id];
            spEars.spriteName = "ears";

            spBody.transform.localPosition = DefCommon.TOTO_BODY_POS[id];
            spEars.transform.localPosition = DefCommon.TOTO_EARS_POS[id];

            spBody.transform.localEulerAngles = DefCommon.TOTO_BODY_EUL[id];
            spEars.transform.localEulerAngles = DefCommon.TOTO_EARS_EUL[id];

            spBody.transform.localScale = DefCommon.TOTO_BODY_SCA[id];
            spEars.transform.localScale = DefCommon.TOTO_EARS_SCA[id];

            spBody.depth = 5;
            spEars.depth = 4;
        }
        else
        {
            spBody.spriteName = "b" + DefCommon.TOTO_BODY_MAPPING[id];
            spEars.spriteName = "e" + DefCommon.TOTO_EARS_MAPPING[id];
            spFace.spriteName = "f" + DefCommon.TOTO_FACE_MAPPING[id];

            spBody.transform.localPosition = DefCommon.TOTO_BODY_POS[id];
            spEars.transform.localPosition = DefCommon.TOTO_EARS_POS[id];
            spFace.transform.localPosition = DefCommon.TOTO_FACE_POS[id];

            spBody.transform.localEulerAngles = DefCommon.TOTO_BODY_EUL[id];
            spEars.transform.localEulerAngles = DefCommon.TOTO_EARS_EUL[id];
            spFace.transform.localEulerAngles = DefCommon.TOTO_FACE_EUL[id];

            spBody.transform.localScale = DefCommon.TOTO_BODY_SCA[id];
            spEars.transform.localScale = DefCommon.TOTO_EARS_SCA[id];
            spFace.transform.localScale = DefCommon.TOTO_FACE_SCA[id];
        }


	}

    protected UjEventListener UIEvent(Component comp)
    {
        return UIEvent(comp.gameObject);
    }

    /// <summary>
    /// Reuses an existing UjEventListener and adds one only if missing, so repeated calls on the
    /// same object share one listener.
    /// </summary>
    protected UjEventListener UIEvent(GameObject go)
    {
        UjEventListener comp = go.GetComponent<UjEventListener>();
        if (comp != null)
        {
            return comp;
        }
        comp = go.AddComponent<UjEventListener>();
        return comp;
    }

    /// <summary>
    /// Uses GMethod.bindChildComponent on obj rather than a path under the panel, and leaves a
    /// missing label unchanged.
    /// </summary>
    protected UILabel SetLabel(GameObject obj, int stringID)
    {
        UILabel txt = GMethod.bindChildComponent<UILabel>(obj);
        if (txt != null)
        {
            txt.text = cs_xml_data.getInstance.getStr(stringID);
        }

        return txt;
    }

    /// <summary>
    /// Resolves the id through cs_xml_data and then defers to the path overload, which logs when
    /// the path has no label.
    /// </summary>
    protected UILabel SetLabel(string path, int stringID)
    {
        return SetLabel(path, cs_xml_data.getInstance.getStr(stringID));
    }

    protected UILabel SetLabel(string path, string text)
    {
        UILabel txt = bindLabel(path);
        if (txt != null)
        {
            txt.text = text;
        }
        return txt;
    }
}
