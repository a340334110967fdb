/*
 * Sprite wrapper that also caches its object's FenmeRel_SM2_Localization component and logs a
 * warning when the object lacks one.
 */
using UnityEngine;

class BonusGameTextSprite : BonusGameSprite
{
    private FenmeRel_SM2_Localization _Localization;

	public BonusGameTextSprite(UnityEngine.GameObject assign_go, params object[] param)
        : base(assign_go, param)
	{
        _Localization = _go.GetComponent<FenmeRel_SM2_Localization>();
        if (!_Localization)
            Debug.LogWarning(string.Format("BonusGameTextSprite Initial Warning!!! Name:{0} dose not have component FenmeRel_SM2_Localization!!!",_go.name));
	}
}
