/// <summary>
/// Defines the contract for coin bank variants: UI creation and removal, money display, data
/// refresh, breaking and texture swaps.
/// </summary>
public abstract class cs_coinbank_base
{
	public abstract void createUI ();
	public abstract void destoryUI ();
	public abstract void setCoinMoney (string str);
	public abstract void updateData ();
	public abstract void hitBroken ();
	public abstract void changeTexture (string str);
	public abstract void updateVipTexture ();
}
