/*
 * Holds shared definitions for the bonus game: sound effect IDs, layer and mouse-mode strings,
 * note colors and types, and generic callback delegates.
 */
namespace BonusGame.Fantasia{

// 効果音 ID
public enum EffectSound
{
	Do	= 1,
	Re,
	Mi,
	Fa,
	Sol,
	StaveFin,
	GetScore,
}

// 表示レイヤー
internal static class GameLayer
{
	public const string Foreground	= "Foreground";
	public const string Middle		= "Middle";
	public const string Background	= "Background";
}

// マウス操作
internal static class MouseMode
{
	public const string DRAG		= "Drag";
	public const string MOUSE_DOWN	= "Down";
	public const string MOUSE_UP	= "Up";
}

// 音符の色
public enum NoteColor
{
	Yellow,
	Red,
	Blue,
	/// <summary>
	/// Count is 3, the number of colors before it.
	/// </summary>
	Count
}

// 音符の種類
public enum NoteType
{
	Note1,
	Note2,
	Note4,
	Note8,
	Note16,
	Count
}

// 終了イベント
public delegate void ParamsEvent<T>(T obj);
public delegate U ParamsEvent<T,U>(T obj);

}
