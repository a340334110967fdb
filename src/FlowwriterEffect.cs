using UnityEngine;

/// <summary>
/// Writes its label's text out a character at a time. Whenever something else sets the label's text, the
/// writing starts again with that text; when all of it is shown, the finish callback runs (and usually sets
/// the next text).
/// </summary>
public class FlowwriterEffect : MonoBehaviour
{
	public float charsPerSecond = 10f;

	private UILabel _label;
	private System.Action _finishCallback;
	private string _fullText = string.Empty;
	private string _shownText = null;
	private float _shownCount = 0f;

	public void SetFinishCallback(System.Action callback)
	{
		_finishCallback = callback;
	}

	void Update()
	{
		if (_label == null)
		{
			_label = GetComponent<UILabel>();
			if (_label == null)
				return;
		}

		if (_label.text != _shownText)
		{
			_fullText = _label.text ?? string.Empty;
			_shownCount = 0f;
		}

		_shownCount += charsPerSecond * Time.deltaTime;
		int count = Mathf.Min(_fullText.Length, (int)_shownCount);
		_shownText = _fullText.Substring(0, count);
		_label.text = _shownText;

		if (count >= _fullText.Length)
		{
			// Written out: the next text set (or this one again) starts a new pass.
			_shownText = null;
			if (_finishCallback != null)
				_finishCallback();
		}
	}
}
