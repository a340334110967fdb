/// <summary>
/// Which runner a bait path is laid for.
/// </summary>
public class TYPE_FOR
{
	public const int RABBIT = 0;
}
