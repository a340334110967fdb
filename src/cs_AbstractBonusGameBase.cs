/*
 * Forces subclasses to supply their own Create, Play, End, Close, Reset and SetAutoEndScore by
 * redeclaring the base virtuals abstract.
 */
using UnityEngine;

public abstract class cs_AbstractBonusGameBase : cs_BonusGameBase{
	public abstract override void Create();
	
	public abstract override void Play();
	
	public abstract override void End();
	
	public abstract override void Close();
	
	public abstract override void Reset();
	
	public abstract override void SetAutoEndScore();
}
