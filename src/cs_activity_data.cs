/// <summary>
/// Activity kinds as the activity events report them to the activity windows: the activity.xml ids that
/// cs_activity_manager sorts activities by. The week-icons and weekly-icon events both serve the weekly icon
/// activity.
/// </summary>
public class cs_activity_data
{
	public enum Type
	{
		TURNTABLE = cs_activity_manager.INTERFACE_TURNTABLE,
		SCRATCH = cs_activity_manager.INTERFACE_SCRATCH,
		TIMED_OFFER = cs_activity_manager.INTERFACE_TIMED_OFFER,
		WEEK_ICONS = cs_activity_manager.INTERFACE_WEEKLY_ICON,
		WEEKLY_ICON = cs_activity_manager.INTERFACE_WEEKLY_ICON,
	}
}
