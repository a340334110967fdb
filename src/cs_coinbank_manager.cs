/*
 * Holds the piggy-bank data list and at most one display object, picked by selectCoinBankType as
 * the normal or the limited kind. Callers pick a type first; until then, and after doDestory
 * clears it, checkNeedCreateObj reports true and every do* call returns without effect. addData
 * merges incoming records by ID and then asks the display to refresh. Purchase failures are not
 * handled here: they are packed into a message for the message manager.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public class cs_coinbank_manager
{
    /**一般小豬*/
    const int NORMAL = 0;

    /**限時小豬*/
    const int LIMITED = 1;

    private cs_coinbank_base _coinbank_base;

    /**
     *是否開啟小豬撲滿活動介面 
     */
    private bool _isOpenActivityUI = false;

    /**
     * 小豬撲滿資料
     */
    private List<cs_coinbank_data> _coinbankData = new List<cs_coinbank_data>();

    /**小豬撲滿類型*/
    private int _activityType = -1;

    /**
     * 小豬撲滿貼圖類型
     */
    private int _textureType = 1; //貼圖類型

    /**
     * 小豬撲滿是否啟用
     */
    private int _isEnable = 1;

    /**
     * 取的小豬撲滿資料
     */
    public List<cs_coinbank_data> getCoinBankData
    {
        get { return _coinbankData; }
    }

    /**設定小豬撲滿類型*/
    public int ActivityType
    {
        get { return _activityType; }
        set { _activityType = value; }
    }

    public int TextureType {
        get { return _textureType; }
        set { _textureType = value; }
    }

    /**
     * 小豬撲滿介面是否開啟
     */
    public bool IsOpenActivityUI
    {
        get { return _isOpenActivityUI; }
        set { _isOpenActivityUI = value; }
    }

    /**小豬撲滿活動是否啟用*/
    public int IsEnable
    {
        get { return _isEnable; }
        set { _isEnable = value; }
    }

    /**新增小豬撲滿資料*/
    public void addData(cs_coinbank_data data)
    {
        if (data == null)
        {
            Debug.LogError("data info is null");
            
            return;
        }

        // The first record is added without calling doUpdateData, so the display refreshes only
        // from the second call on.
        if (_coinbankData.Count == 0)
        {
            _coinbankData.Add(data);
        }
        else
        {
            bool isFound = false;
            // The loop does not stop at the first match, so every stored entry with the same ID
            // gets overwritten.
            for (int i = 0; i < _coinbankData.Count; i++)
            {
                if (_coinbankData[i].ID == data.ID)
                {
                    _coinbankData[i].ID = data.ID;
                    _coinbankData[i].LimitTime = data.LimitTime;
                    _coinbankData[i].NowCoin = data.NowCoin;
                    _coinbankData[i].UpLimitCoin = data.UpLimitCoin;
                    _coinbankData[i].PaymentItem = data.PaymentItem;
                    isFound = true;
                }
            }

            if (!isFound)
                _coinbankData.Add(data);

            doUpdateData();
        }
        
    }

    /**初始化*/
    public void init()
    {

    }

    /**
     * 是否需要重新創立小豬
     */
    public bool checkNeedCreateObj()
    {
        bool isCreate = false;   //先判斷是否需要重新產生新的小豬

        //尚未產生小豬
        if (_coinbank_base == null)
        {
            isCreate = true;
        }

        return isCreate;
    }

    //依照類型產生
    public void selectCoinBankType(int _type)
    {
        _activityType = _type;
        // NORMAL and LIMITED each build their own display, and any other
        // value resets the type to -1.
        switch (_activityType)
        {
            case NORMAL://一般小豬
                _coinbank_base = new cs_coinbank_normal();
                break;
            case LIMITED://限時小豬
                _coinbank_base = new cs_coinbank_limitedActivity();
                break;
            default:
                // When the type is not valid, _coinbank_base is not touched, so any display built
                // earlier stays in use.
                Debug.LogError("error coinbank act ID: " + _activityType);
                _activityType = -1;
                break;
        }
    }

    //付款返回的Message
    public void onPurchaseFailedForFree(int error_code, object[] error)
    {
        // The receiver reads the four values by position: index 0 is the error kind, 1 is the
        // code, 2 is the remove flag and 3 is the raw error array.
        ArrayList param = new ArrayList();
        param.Add(0);           //錯誤類型
        param.Add(error_code);  //錯誤代號
        param.Add(true);        //直接移除
        param.Add(error);       //返回的參數(錯誤資訊 + 請求資訊)
        cs_main.getInstance.getCsMM.addMessage(1, param, MsgUniqueType.NORMAL);
    }

    /**產生UI*/
    public void doCreateUI()
    {
        if (_coinbank_base == null)
            return;

        //產生UI
        _coinbank_base.createUI();
    }

    /**移除UI*/
    public void doDestory()
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.destoryUI();
        // Clearing the reference makes checkNeedCreateObj report true again, so a new display can
        // be built by calling selectCoinBankType.
        _coinbank_base = null;
    }

    /**執行儲值UI資訊*/
    public void doSetCoinMoney(string _coin)
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.setCoinMoney(_coin);
    }

    /**執行更新小豬撲滿資訊*/
    public void doUpdateData()
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.updateData();
    }

    /**執行更新小豬物件(打破)*/
    public void doHitBroken()
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.hitBroken();
    }

    /**執行更換小豬貼圖*/
    public void doChangeTexture(string _texID)
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.changeTexture(_texID);
    }

    /**執行更換小豬VIP貼圖*/
    public void doUpdateVipTexture()
    {
        if (_coinbank_base == null)
            return;

        _coinbank_base.updateVipTexture();
    }

    /**測試一般小豬是否需要Update?*/
    public void doTestNormal()
    {
        // The `as` cast gives null when no display exists or when it is the limited kind, so test
        // runs only for the normal kind.
        cs_coinbank_normal _cn = _coinbank_base as cs_coinbank_normal;
        if (_cn != null)
        {
            _cn.test();
        }
    }

    /**測試限時小豬是否需要Update?*/
    public void doTestLimit()
    {
        // The same pattern as doTestNormal: nothing runs unless the current display is the limited
        // kind.
        cs_coinbank_limitedActivity _cn = _coinbank_base as cs_coinbank_limitedActivity;
        if (_cn != null)
        {
            _cn.test();
        }
    }
}
