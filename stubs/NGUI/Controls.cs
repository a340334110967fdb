// Stand-in for NGUI's interactive controls (UIWidgetContainer, UIButtonColor, UIButton, UIToggle, UIProgressBar, UISlider, UIScrollBar, UIInput, UIPopupList): values kept and read back; a toggle flips on
// click, an input shows its value in its label.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	[SerializeField] GameObject mTweenTarget;
	public Color disabledColor = Color.grey;

	[SerializeField] Color mDefaultColor;
	[SerializeField] bool mInitDone;

	// The object whose widget takes the button's colours; unset, the button's own object.
	public GameObject tweenTarget { get { return mTweenTarget != null ? mTweenTarget : gameObject; } set { mTweenTarget = value; } }

	// The colour the target widget had when the button first looked at it.
	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		UIWidget w = TargetWidget();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	UIWidget TargetWidget()
	{
		GameObject go = tweenTarget;
		return go != null ? Existing.Get<UIWidget>(go) : null;
	}

	// Shows the enabled state on the target widget: the default colour, or the disabled colour.
	protected void ShowState(bool on)
	{
		Init();
		UIWidget w = TargetWidget();
		if (w != null) w.color = on ? mDefaultColor : disabledColor;
	}
}

public class UIButton : UIButtonColor
{
	[SerializeField] bool mDisabled;

	// Disabling a button turns off its collider (so it takes no touches) and greys it; enabling undoes both.
	public override bool isEnabled
	{
		get { return enabled && !mDisabled; }
		set
		{
			if (mDisabled == !value) return;
			mDisabled = !value;
			Collider col = Existing.Get<Collider>(gameObject);
			if (col != null) col.enabled = value;
			ShowState(value);
		}
	}
}

// A click flips the toggle; in a group (group != 0) turning one on turns the others of the group off, and the one on
// stays on unless the group may have none on.
public class UIToggle : UIWidgetContainer
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
	public bool optionCanBeNone = false;

	[SerializeField] bool mValue;

	public bool value
	{
		get { return mValue; }
		set { if (group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (mValue == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mValue = state;
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public delegate void OnDragFinished();

	// Called when the player lets go of the bar after dragging it.
	public OnDragFinished onDragFinished;

	[SerializeField] protected float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

// What is typed shows in the input's label (unset, the label under the input), and the default text while nothing is:
// the label's first text, as NGUI takes it.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit = 0;

	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";
	[SerializeField] bool mDoInit = true;

	public string value
	{
		get { return mValue; }
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			Init();
			mValue = v;
			UpdateLabel();
		}
	}

	public string defaultText { get { Init(); return mDefaultText; } set { Init(); mDefaultText = value ?? ""; UpdateLabel(); } }

	void Init()
	{
		if (!mDoInit) return;
		if (label == null)
		{
			UILabel[] labels = GetComponentsInChildren<UILabel>(true);
			if (labels.Length > 0) label = labels[0];
		}
		if (label == null) return;
		mDoInit = false;
		if (mDefaultText.Length == 0) mDefaultText = label.text;
	}

	void UpdateLabel()
	{
		if (label != null) label.text = mValue.Length > 0 ? mValue : mDefaultText;
	}
}

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public int fontSize = 16;

	[SerializeField] string mSelectedItem;

	public string value { get { return mSelectedItem; } set { mSelectedItem = value; } }
}
