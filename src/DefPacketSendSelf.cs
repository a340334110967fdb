/// <summary>
/// Client action that saves a player setting (the auto-skip flags).
/// </summary>
public enum DefPacketSendSelf
{
	auto_skip_setting = 42,
}
