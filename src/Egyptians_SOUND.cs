/// <summary>
/// Effect sounds of the Egypt bonus game, played as "bonus_{n}"; numbered from 1 like the other
/// bonus games' sounds, in the order the game plays them.
/// </summary>
public enum Egyptians_SOUND
{
	BUILDING = 1,
	ARROW,
	HIT_PYRAMID,
	LAND,
	GET_BONUS_WIN,
}
