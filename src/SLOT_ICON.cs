/// <summary>
/// Symbol ids of the classic reels.
/// </summary>
public enum SLOT_ICON
{
	JQH2_CLASSIC_WILD,
}
