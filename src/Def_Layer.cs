namespace DataTable
{
	/// <summary>
	/// Render layers: 30 is the layer the fever animations draw on.
	/// </summary>
	public enum Def_Layer
	{
		PACHI_LIGHT = 30,
	}
}
