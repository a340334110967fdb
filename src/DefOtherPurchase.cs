using UnityEngine;

/// <summary>
/// Third-party payment channel codes 0 to 7.
/// </summary>
internal class DefOtherPurchase {
	public const int MyCard = 0; //橘熊
	public const int Mol = 1; //神話幣官網
	public const int WaveWallet = 2; //wave錢包
	public const int Paypal = 3; //paypal
	public const int Fortumo = 4; //印度 電信
	public const int WalkCash = 5; //筆筆購(無人商店)
	public const int FunPay = 6;
	public const int FunAPP = 7;
}
