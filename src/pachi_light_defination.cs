/// <summary>
/// 和互动编辑器一致
/// </summary>
public class NotationEditorDef {

	/// <summary>
	/// None of the negative note types starts a tween in the bulb's Play.
	/// </summary>
	public static readonly int	NoteType_None	= -1;
	public static readonly int	NoteType_Choice	= -2;
	public static readonly int	NoteType_ClearLine	= -3;
	public static readonly int	NoteType_End	= -4;

	//ON
	public static readonly int	NoteType_OnOff	= 0;
	/// <summary>
	/// With OnOff, these choose the bulb's stages: OnOff rises, holds and falls; On only rises; Off
	/// only falls.
	/// </summary>
	public static readonly int	NoteType_On	= 1;
	public static readonly int	NoteType_Off	= 2;
	public static readonly int	NoteType_FromTo	= 3;


	public static readonly uint NoteStrong_Level	= 9;

	public static readonly float	DEFAULT_SPEED	= 0.06f;
	public static readonly uint	DEFAULT_COLOR	= 0;
	public static readonly float	DEFAULT_ALPHA	= 1f;
	/// <summary>
	/// Times are tween durations in seconds, so a default OnOff pattern lasts 0.1 + 0.05 + 0.1 =
	/// 0.25s.
	/// </summary>
	public static readonly float	DEFAULT_TIME_TO_MAX	= 0.1f;
	public static readonly float	DEFAULT_TIME_TO_KEEP = 0.05f;
	public static readonly float	DEFAULT_TIME_TO_MIN	= 0.1f;
	public static readonly uint	DEFAULT_STRONG_FROM	= 0;
	public static readonly uint	DEFAULT_STRONG_TO	= 9;
	public static readonly float	DEFAULT_OFFSET	= 0.0f;
}

/// <summary>
/// One bulb's step, referenced by ID from a LightEvent's notation; nColor goes through
/// GMethod.hexToRGB when played.
/// </summary>
public class Pattern
{
	public int nNoteType	= NotationEditorDef.NoteType_None;
	public uint nColor	= NotationEditorDef.DEFAULT_COLOR;
	public float fAlpha	= NotationEditorDef.DEFAULT_ALPHA;
	public float fTimeToMax	= NotationEditorDef.DEFAULT_TIME_TO_MAX;
	public float fTimeToKeep	= NotationEditorDef.DEFAULT_TIME_TO_KEEP;
	public float fTimeToMin	= NotationEditorDef.DEFAULT_TIME_TO_MIN;
	public uint nStrongFrom	= NotationEditorDef.DEFAULT_STRONG_FROM;
	public uint nStrongTo	= NotationEditorDef.DEFAULT_STRONG_TO;
	public float fOffset	= NotationEditorDef.DEFAULT_OFFSET;
}
