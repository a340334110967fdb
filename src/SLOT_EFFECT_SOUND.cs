/// <summary>
/// Index into a classic machine's pair of effect sounds: reel stop, then line win.
/// </summary>
public enum SLOT_EFFECT_SOUND
{
	STOP,
	WIN,
}
