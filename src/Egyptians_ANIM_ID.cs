/// <summary>
/// Animations of the Egypt bonus game's catapult crew (PackedSprite.PlayAnim index).
/// </summary>
public enum Egyptians_ANIM_ID
{
	GO,
	ARROW,
}
