/*
 * Implements the coin bank for a limited activity by forwarding each cs_coinbank_base operation to
 * one NGUI view created in the constructor with "lobby_main". Each override first logs a message
 * when GameConfig.DEBUG is set, then calls the matching view method and passes any string argument
 * through. createUI asks the view to create DefNguiNameID.COINBANK with true. getNguiCoinBankA
 * exposes the view, and test only logs.
 */
using UnityEngine;

public class cs_coinbank_limitedActivity : cs_coinbank_base, Icoinbank_limitedActivity
{
	private cs_ngui_coinbank_limitedActivity _ngui_coinbank_limitedActivity;
	
	public cs_coinbank_limitedActivity ()
	{
		_ngui_coinbank_limitedActivity = new cs_ngui_coinbank_limitedActivity ("lobby_main");
	}
	
	public cs_ngui_coinbank_limitedActivity getNguiCoinBankA { get { return _ngui_coinbank_limitedActivity; }	}
	
	public override void createUI ()
	{
		if(GameConfig.DEBUG)	Debug.Log("創立UI介面(活動)");
		_ngui_coinbank_limitedActivity.create (DefNguiNameID.COINBANK,true);
	}
	
	public override void destoryUI ()
	{
		if(GameConfig.DEBUG)	Debug.Log("移除UI介面(活動)");
		_ngui_coinbank_limitedActivity.destroy ();
	}
	
	public override void setCoinMoney (string _coin)
	{
		if(GameConfig.DEBUG)	Debug.Log("目前小豬撲滿內的錢(活動)");
		_ngui_coinbank_limitedActivity.setCoinMoney (_coin);
	}
	
	public override void updateData ()
	{
		if(GameConfig.DEBUG)	Debug.Log("更新目前小豬撲滿資料(活動)");
		_ngui_coinbank_limitedActivity.updateData ();
	}
	
	public override void hitBroken ()
	{
		if(GameConfig.DEBUG)	Debug.Log("打破小豬撲滿(活動)");
		_ngui_coinbank_limitedActivity.hitBroken ();
	}
	
	public override void changeTexture (string _texID)
	{
		if(GameConfig.DEBUG)	Debug.Log("小豬撲滿換圖(活動)");
		_ngui_coinbank_limitedActivity.changeTexture (_texID);
	}
	
	public override void updateVipTexture ()
	{
		if(GameConfig.DEBUG)	Debug.Log("小豬撲滿VIP換圖(活動)");
		_ngui_coinbank_limitedActivity.updateVipTexture ();
	}

	public virtual void test()
	{
		if(GameConfig.DEBUG)	Debug.Log("小豬撲滿測試獨有的功能(活動)");
	}
}
