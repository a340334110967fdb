// Stand-in for NGUI's input side (UICamera, UIEventListener, UIButtonMessage, UILocalize, UIPlaySound, Localization, RealTime): the touch state callers read, event delegates fired by the OnClick/OnPress/OnDrag... messages sent to an object, localized text looked up by key.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	// The touch being handled, its id and camera: set by whoever sends the event (Notify's touch comes through the UI's camera).
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static int currentTouchID = -1;
	public static Camera currentCamera;
	public static List<MouseOrTouch> activeTouches = new List<MouseOrTouch>();

	static readonly List<UICamera> s_list = new List<UICamera>();

	// The camera of the first enabled UICamera.
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in s_list)
				if (c != null) return c.GetComponent<Camera>();
			return null;
		}
	}

	void OnEnable() { s_list.Add(this); }
	void OnDisable() { s_list.Remove(this); }

	// Sends an event by name (OnClick, OnPress, OnDrag, ...) to every script on an active object, as a touch on it
	// would; obj is the event's argument, or null for none. A touch does not reach an object whose collider is off
	// or whose button is disabled.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		Collider col = Existing.Get<Collider>(go);
		if (col != null && !col.enabled) return;
		UIButton button = Existing.Get<UIButton>(go);
		if (button != null && !button.isEnabled) return;
		// the touch comes through the UI's camera
		if (currentCamera == null) currentCamera = mainCamera ?? Camera.main;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			if (mb == null) continue;
			System.Reflection.MethodInfo m = obj != null ? Runtime.FindMethod(mb.GetType(), funcName, 1) : null;
			if (m == null) m = Runtime.FindMethod(mb.GetType(), funcName, 0);
			if (m == null) continue;
			Runtime.Call(mb, m, m.GetParameters().Length == 1 ? new object[] { obj } : null);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	// The listener on the object, added if it has none.
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener found = Existing.Get<UIEventListener>(go);
		return found != null ? found : go.AddComponent<UIEventListener>();
	}
}

// A click on its object sends the named message, with the object, to the target (unset, its own object).
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled && !string.IsNullOrEmpty(functionName))
			Component.Deliver(target != null ? target : gameObject, functionName, gameObject);
	}
}

// Shows the localized text for a key on the label (or the sprite name on the sprite) of its object.
public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted;

	public string value
	{
		set
		{
			if (string.IsNullOrEmpty(value)) return;
			UILabel label = Existing.Get<UILabel>(gameObject);
			if (label != null) { label.text = value; return; }
			UISprite sprite = Existing.Get<UISprite>(gameObject);
			if (sprite != null) sprite.spriteName = value;
		}
	}

	void OnEnable() { if (mStarted) OnLocalize(); }
	void Start() { mStarted = true; OnLocalize(); }

	void OnLocalize()
	{
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;
	public float pitch = 1f;
}

// Localized strings by key for the current language. Until a language's strings are set, a key stands for itself.
public static class Localization
{
	static readonly Dictionary<string, Dictionary<string, string>> s_languages = new Dictionary<string, Dictionary<string, string>>();
	static string s_language = "English";

	public static string language
	{
		get { return s_language; }
		set { s_language = value ?? "English"; }
	}

	// Gives the strings of one language (key to text).
	public static void Set(string languageName, Dictionary<string, string> dictionary)
	{
		s_languages[languageName] = dictionary;
	}

	public static string Get(string key) { return Get(key, true); }

	public static string Get(string key, bool warnIfMissing)
	{
		if (string.IsNullOrEmpty(key)) return null;
		Dictionary<string, string> dict;
		string val;
		if (s_languages.TryGetValue(s_language, out dict) && dict != null && dict.TryGetValue(key, out val)) return val;
		return key;
	}
}

// Time that does not scale with Time.timeScale, as NGUI's UI runs by.
public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
