/// <summary>
/// Lists table states; open is 0, so default(eTableState) is open.
/// </summary>
public enum eTableState{
	open, //openは必ず最初にしておく事
	lvlocked,
	viplocked,
	downloading,
    canDownload,
	comingsoon,
}
