using UnityEngine;

/// <summary>
/// A simple interval timer: IsTimeOut is true once the interval has passed since Init (or, when it
/// loops, since the last time out).
/// </summary>
public class GameTimerSimple
{
	private float _interval;
	private bool _loop;
	private float _start;
	private float _offset;
	private bool _fired;

	public void Init(float interval, bool loop)
	{
		_interval = interval;
		_loop = loop;
		_start = Time.realtimeSinceStartup;
		_offset = 0f;
		_fired = false;
	}

	public bool IsTimeOut()
	{
		if (_fired && !_loop)
			return true;

		float now = Time.realtimeSinceStartup;
		float elapsed = now - _start;
		if (elapsed < _interval)
			return false;

		_offset = elapsed;
		_fired = true;
		if (_loop)
			_start = now;
		return true;
	}

	/// <summary>
	/// Whole seconds that had passed at the last time out.
	/// </summary>
	public int getTimeOffset()
	{
		return (int)_offset;
	}
}
