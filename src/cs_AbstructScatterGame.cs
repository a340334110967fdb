/*
 * Re-declares every lifecycle hook of cs_ScatterGameBase as abstract, so any concrete scatter game
 * built on this class must supply its own result, setup, start, play, skip, end, close and reset
 * behaviour.
 */
using System.Collections;

public abstract class cs_AbstructScatterGame : cs_ScatterGameBase
{
	protected override abstract ScatterGameResult GetDefaultGameResult();

	protected override abstract void OnInit();

	protected override abstract void OnCreate();

	protected override abstract IEnumerator OnStarGame();

	protected override abstract void OnPlay();

	protected override abstract IEnumerator OnSkip();

	protected override abstract IEnumerator OnEnd(ScatterGameResult gameScript);

	protected override abstract void OnClose();

	protected override abstract void OnReset();
}
