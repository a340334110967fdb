/*
 * Normal piggy-bank display. It builds its NGUI panel object against "lobby_main" when
 * constructed, and each override passes the call straight to that panel, logging a line first only
 * when GameConfig.DEBUG is set. The manager reaches it through cs_coinbank_base.
 */
using UnityEngine;

public class cs_coinbank_normal : cs_coinbank_base, Icoinbank_normal
{
    /**
     * 小豬UI
     */
    private cs_ngui_coinbank_normal _ngui_coinBank_normal;

    public cs_coinbank_normal()
    {
        // Only the panel wrapper is built here. The widgets themselves appear when createUI runs,
        // so the manager must call doCreateUI before the panel shows anything.
        _ngui_coinBank_normal = new cs_ngui_coinbank_normal("lobby_main");
    }

    public cs_ngui_coinbank_normal getNguiCoinBank
    {
        get { return _ngui_coinBank_normal; }
    }

    //-----------------------------------------
    public override void createUI()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("創立UI介面(一般)");
        }
        // The panel is created under the COINBANK ID, which is the same ID every instance of this
        // class uses.
        _ngui_coinBank_normal.create(DefNguiNameID.COINBANK, true);
    }

    //-----------------------------------------
    public override void destoryUI()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("移除UI介面(一般)");
        }
        _ngui_coinBank_normal.destroy();
    }

    //-----------------------------------------
    public override void setCoinMoney(string _coin)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("目前小豬撲滿內的錢(一般)");
        }
        _ngui_coinBank_normal.setCoinMoney(_coin);
    }

    //-----------------------------------------
    public override void updateData()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("更新小豬撲資料(一般)");
        }
        _ngui_coinBank_normal.updateData();
    }

    //-----------------------------------------
    public override void hitBroken()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("打破小豬撲滿(一般)");
        }
        _ngui_coinBank_normal.hitBroken();
    }

    //-----------------------------------------
    public override void changeTexture(string _texID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("小豬撲滿換圖(一般)");
        }
        _ngui_coinBank_normal.changeTexture(_texID);
    }

    //-----------------------------------------
    public override void updateVipTexture()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("小豬撲滿VIP換圖(一般)");
        }
        _ngui_coinBank_normal.updateVipTexture();
    }

    //-----------------------------------------
    public virtual void test()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("小豬撲滿測試獨有的功能(一般)");
        }
        
    }
}
