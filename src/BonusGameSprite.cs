/*
 * Adds a PackedSprite handle to a scene object and plays its named animations with a loop count
 * and a completion callback.
 */
using UnityEngine;

class BonusGameSprite : BonusGameObject
{
	protected PackedSprite _ps;

	public PackedSprite PS
	{
		get { return _ps; }
	}

	public BonusGameSprite(UnityEngine.GameObject assign_go, params object[] param) : base(assign_go,param)
	{
		_ps = assign_go.GetComponent<PackedSprite>();
	}
    public void PlayPSAni(string sAniName,  int loop = 1, SpriteBase.AnimCompleteDelegate CompleteCallback = null)
    {
		if(_ps != null)
            {
			var ani = _ps.GetAnim(sAniName) as UVAnimation;

				// When this animation is already current, -1 is requested, and its loopCycles is
				// already -1, only the callback is swapped and the animation is not restarted.
				if (_ps.GetCurAnim() == ani && loop == -1 && ani.loopCycles == loop)
				{
                    _ps.SetAnimCompleteDelegate(CompleteCallback);
					return;
				}
                
                // loopCycles is written onto the animation object itself before it is played.
                ani.loopCycles = loop;

				_ps.PlayAnim(sAniName);

                _ps.SetAnimCompleteDelegate(CompleteCallback);
            }
		else Debug.LogWarning("PlayPSAni but PackedSprite is NULL!!!");
    }
}
