// Stand-in for NGUI's interactive controls (UIWidgetContainer, UIButtonColor, UIButton, UIToggle, UIProgressBar, UISlider, UIScrollBar, UIInput, UIPopupList): values kept and read back.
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

public class UIToggle : UIWidgetContainer
{
	[SerializeField] bool mValue;

	public bool value { get { return mValue; } set { mValue = value; } }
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

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";
	[SerializeField] string mDefaultText = "";

	public string value { get { return mValue; } set { mValue = value ?? ""; } }
	public string defaultText { get { return mDefaultText; } set { mDefaultText = value ?? ""; } }
}

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public int fontSize = 16;

	[SerializeField] string mSelectedItem;

	public string value { get { return mSelectedItem; } set { mSelectedItem = value; } }
}
