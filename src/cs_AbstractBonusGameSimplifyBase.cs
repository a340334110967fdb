/// <summary>
/// Re-declares the inherited Create, Play, Close, Reset and SetAutoEndScore abstract so each
/// subclass must implement them.
/// </summary>
public abstract class cs_AbstractBonusGameSimplifyBase : cs_BonusGameSimplifyBase {

    public abstract override void Create();

    public abstract override void Play();

    public abstract override void Close();

    public abstract override void Reset();

    public abstract override void SetAutoEndScore();
}
