using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Queues the hints (a friend passed you in the ranking, an achievement reached) and shows them
/// one at a time through HintSubject while started; cs_ngui_hint closes each one.
/// </summary>
public class cs_hint_manager
{
	public const int TYPE_RANK_OVER = 1;
	public const int TYPE_ACHIEVEMENT = 2;

	private class HintData
	{
		public int type;
		public ArrayList args;
	}

	private List<HintData> _hints = new List<HintData>();
	private bool _started = false;
	private bool _showing = false;

	/// <summary>
	/// Queues a hint; it shows at once if the manager is started and nothing is showing.
	/// </summary>
	public void addHint(int type, ArrayList args)
	{
		HintData data = new HintData();
		data.type = type;
		data.args = args;
		_hints.Add(data);
		showNext();
	}

	/// <summary>
	/// Starts showing queued hints. With clear, a hint left marked as showing (its window gone with
	/// the last scene) no longer blocks the queue.
	/// </summary>
	public void start(bool clear = false)
	{
		_started = true;
		if (clear)
			_showing = false;
		showNext();
	}

	public void stop()
	{
		_started = false;
	}

	/// <summary>
	/// The hint on screen is done; the next one in the queue shows.
	/// </summary>
	public void closeHint()
	{
		_showing = false;
		showNext();
	}

	/// <summary>
	/// Shows the hints held back while the game kept them waiting.
	/// </summary>
	public void showDelayHint()
	{
		start(true);
	}

	/// <summary>
	/// Drops the achievement hints still waiting.
	/// </summary>
	public void cleatAchClientControlList()
	{
		_hints.RemoveAll(h => h.type == TYPE_ACHIEVEMENT);
	}

	private void showNext()
	{
		if (!_started || _showing || _hints.Count == 0)
			return;

		HintData data = _hints[0];
		_hints.RemoveAt(0);
		_showing = true;
		if (data.type == TYPE_ACHIEVEMENT)
			HintSubject.Instance.SubjectNotify(HintSubject.NotifyKind_ShowAchiHint, data.args);
		else
			HintSubject.Instance.SubjectNotify(HintSubject.NotifyKind_ShowOverRankHint, data.args);
	}
}
