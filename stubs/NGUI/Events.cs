// Stand-in for NGUI's input side (UICamera, UIEventListener, UIButtonMessage, UILocalize, UIPlaySound, Localization, RealTime): the touch state callers read, event delegates fired by the OnClick/OnPress/OnDrag... messages sent to an object, localized text looked up by key in the Resources' "Localization" CSV.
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

// Localized strings by key for the current language, read as NGUI reads them on first use: the text asset
// "Localization" of the build's Resources, a CSV whose first row names the languages ("KEY,English") and each further row
// gives a key and its text in each language (the last column may hold commas). A key it lacks stands for itself.
public static class Localization
{
	static Dictionary<string, Dictionary<string, string>> s_languages;
	static string s_language = "English";

	public static string language
	{
		get { return s_language; }
		set { s_language = value ?? "English"; }
	}

	public static string Get(string key) { return Get(key, true); }

	public static string Get(string key, bool warnIfMissing)
	{
		if (string.IsNullOrEmpty(key)) return null;
		if (s_languages == null) Load();
		Dictionary<string, string> dict;
		string val;
		if (s_languages.TryGetValue(s_language, out dict) && dict.TryGetValue(key, out val)) return val;
		return key;
	}

	static void Load()
	{
		s_languages = new Dictionary<string, Dictionary<string, string>>();
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == null) return;
		string[] lines = asset.text.Replace("\r", "").Split('\n');
		string[] header = lines[0].Split(',');
		for (int i = 1; i < header.Length; i++) s_languages[header[i]] = new Dictionary<string, string>();
		for (int l = 1; l < lines.Length; l++)
		{
			string[] cells = lines[l].Split(new[] { ',' }, header.Length);
			for (int i = 1; i < cells.Length; i++) s_languages[header[i]][cells[0]] = cells[i];
		}
	}
}

// Time that does not scale with Time.timeScale, as NGUI's UI runs by.
public class RealTime : MonoBehaviour
{
	public static float time { get { return Time.unscaledTime; } }
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
