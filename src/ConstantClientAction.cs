/// <summary>
/// Client action types sent by the message windows.
/// </summary>
public class ConstantClientAction
{
	/// <summary>
	/// Leaving the horse race for the lobby (the same request as CliProtocol.CS_HORSERACE_OUT).
	/// </summary>
	public const uint HORSERACING_BETRESPONSE = (uint)CliProtocol.CS_HORSERACE_OUT;
}
