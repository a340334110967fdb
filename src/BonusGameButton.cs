/*
 * Wraps a scene object as a clickable button whose enabled state is kept in a flag and mirrored
 * onto its BoxCollider. The constructor looks up the collider and a cs_TouchBox once and warns if
 * either is missing. SetButtonEnable updates both the flag and the collider, then passes the
 * change to subclasses through V_SetButtonEnable.
 */
using UnityEngine;

class BonusGameButton : BonusGameSprite,IBonusGameEventButton
{
	/// <summary>
	/// Starts false while the collider keeps its scene state; SetButtonEnable also compares
	/// the collider's own state.
	/// </summary>
	bool _ButtonEnable;
    BoxCollider _BoxCollider;
    cs_TouchBox _TouchBox;

	public BonusGameButton(UnityEngine.GameObject assign_go, params object[] param) : base(assign_go,param)
	{
        _BoxCollider = _go.GetComponent<BoxCollider>();
        _TouchBox = _go.GetComponent<cs_TouchBox>();

        if (!_BoxCollider)
            Debug.LogWarning(string.Format("BonusGameButton Initial Warning!!! Name:{0} dose not have component BoxCollider!!!", _go.name));
        if (!_TouchBox)
            Debug.LogWarning(string.Format("BonusGameButton Initial Warning!!! Name:{0} dose not have component cs_TouchBox!!!", _go.name));
	}
	public bool ButtonEnable
	{
		get { return _ButtonEnable; }
		set { SetButtonEnable(value); }
	}
    public void SetButtonEnable(bool enable)
    {
        // The second test makes a repeated value still take effect when the collider disagrees.
        // For example, if the flag is false but the collider was left enabled in the scene,
        // SetButtonEnable(false) turns it off.
        if (_ButtonEnable != enable || (_BoxCollider != null && _BoxCollider.enabled != enable))
        {
            _ButtonEnable = enable;
            if (_BoxCollider != null)
                _BoxCollider.enabled = enable;
            else
                Debug.LogError(string.Format("BonusGameButton Set Enable Error!!! Name:{0} dose not have component BoxCollider!!!", _go.name));

            // This runs even when the collider is missing, so subclass visuals still follow the
            // flag.
            V_SetButtonEnable(enable);
        }
    }
    protected virtual void V_SetButtonEnable(bool enable) 
    {
    }
	public virtual void OnPress()
	{
	}
}
