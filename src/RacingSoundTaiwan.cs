/// <summary>
/// The Taiwanese race announcer (Chinese and Simplified players).
/// </summary>
public class RacingSoundTaiwan : RacingSoundBase
{
	protected override string VoiceLanguage
	{
		get { return "tw"; }
	}
}
