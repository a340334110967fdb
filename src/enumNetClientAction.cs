/// <summary>
/// 幸運寶箱送給伺服器的 client action 種類.
/// </summary>
public enum enumNetClientAction : uint
{
	LuckyBox = 94,		// 0 = 更新進度, 1 = 大獎後確認
}
