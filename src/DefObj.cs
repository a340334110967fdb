/// <summary>
/// Small value types shared by the game windows.
/// </summary>
public static class DefObj
{
	/// <summary>
	/// A float paired with an int.
	/// </summary>
	public struct float_int
	{
		public float f;
		public int i;
	}
}
