using UnityEngine;

/// <summary>
/// Counts Sec down once a second and shows it on the UILabel of its object.
/// </summary>
public class FenmeRel_Timer : MonoBehaviour
{
	private long _sec;
	private float _tick;

	public long Sec
	{
		get { return _sec; }
		set
		{
			_sec = value;
			_tick = 0f;
			show();
		}
	}

	void Update()
	{
		if (_sec <= 0)
			return;

		_tick += Time.deltaTime;
		if (_tick >= 1f)
		{
			_tick -= 1f;
			_sec--;
			show();
		}
	}

	private void show()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null)
			label.text = GMethod.getTimeFromSec(_sec > 0 ? _sec : 0);
	}
}
