/// <summary>
/// The English race announcer.
/// </summary>
public class RacingSoundEnglish : RacingSoundBase
{
	protected override string VoiceLanguage
	{
		get { return "en"; }
	}
}
