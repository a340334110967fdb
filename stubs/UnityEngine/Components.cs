// Stand-in for Unity's UnityEngine built-in components and assets: Camera, Animation, Animator, AudioSource, ParticleSystem,
// Renderer, Material, Shader, Texture, Collider, Rigidbody, GUITexture, GUIText. Nothing is drawn or simulated but trigger contacts; they keep
// their values, and playing things run on game time (blank clips have no length).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { SolidColor = 2, Depth = 3 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.SolidColor;
		public RenderTexture targetTexture { get; set; }
		public Color backgroundColor { get; set; }
		public float orthographicSize { get; set; } = 1f;
		/// <summary>
		/// Read-only here, worked out from Screen, and 1 when the screen height is 0; Unity's
		/// aspect can also be set.
		/// </summary>
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Runtime.SceneObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
					{
						Camera c = go.FindComponent(typeof(Camera)) as Camera;
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		// Orthographic mapping: the screen's height spans twice orthographicSize around the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// This is always an orthographic mapping over the whole screen, whatever the camera;
			// Unity uses each camera's own projection and pixel rect.
			float half = Screen.height * 0.5f;
			float unit = half == 0f ? 0f : orthographicSize / half;
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unit, (position.y - half) * unit, position.z);
			return transform.TransformPoint(new Vector3(local.x / Nz(transform.lossyScale.x), local.y / Nz(transform.lossyScale.y), local.z / Nz(transform.lossyScale.z)));
		}
		static float Nz(float f) { return f == 0f ? 1f : f; }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			// The ray starts on the camera's own plane, where Unity's starts on the near clip
			// plane.
			return new Ray(p, transform.forward);
		}
	}

	public enum WrapMode { Default = 0, Loop = 2 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public sealed class AnimationClip : Object
	{
		public float length { get; internal set; }
	}

	public sealed class AnimationState
	{
		internal AnimationClip m_clip;
		internal float m_start, m_time;
		internal bool m_enabled;
		internal Animation m_owner;
		public string name { get; internal set; }
		public float length { get { return m_clip.length; } }
		public bool enabled { get { return m_enabled; } set { if (value && !m_enabled) m_start = Time.time - m_time; m_enabled = value; } }
		public float time
		{
			get { return m_enabled ? Time.time - m_start : m_time; }
			set { m_time = value; m_start = Time.time - value; }
		}
		internal bool playing
		{
			get { return m_enabled && (m_owner.wrapMode == WrapMode.Loop || time < m_clip.length); }
		}
	}

	// Clips are found by name; a clip the project doesn't ship is a blank one made on first use.
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { return State(name); } }
		public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

		/// <summary>
		/// An unknown name makes and keeps a blank state with a zero-length clip, so the indexer
		/// and GetClip never give null as Unity's do.
		/// </summary>
		AnimationState State(string name)
		{
			foreach (AnimationState s in m_states)
				if (s.name == name) return s;
			AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
			AnimationState st = new AnimationState { name = name, m_clip = c, m_owner = this };
			m_states.Add(st);
			return st;
		}

		public AnimationClip GetClip(string name) { return State(name).m_clip; }
		public bool isPlaying { get { foreach (AnimationState s in m_states) if (s.playing) return true; return false; } }
		public bool IsPlaying(string name) { foreach (AnimationState s in m_states) if (s.name == name) return s.playing; return false; }

		public bool Play() { return clip != null ? Play(clip.name) : m_states.Count > 0 && Play(m_states[0].name); }
		public bool Play(string animation)
		{
			AnimationState st = State(animation);
			foreach (AnimationState s in m_states) if (s != st) s.m_enabled = false;
			st.m_time = 0f;
			st.m_start = Time.time;
			st.m_enabled = true;
			return true;
		}
		/// <summary>
		/// There is no fading or queueing: all three start the clip at once and stop the others.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return State(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
		public void Stop() { foreach (AnimationState s in m_states) { s.m_enabled = false; s.m_time = 0f; } }
		public void Sample() { }
	}

	public struct AnimatorStateInfo
	{
		internal float m_length, m_normalizedTime;
		public float length { get { return m_length; } }
		public float normalizedTime { get { return m_normalizedTime; } }
	}

	// States are blank, one second long; normalizedTime runs on game time times speed.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		string m_state;
		float m_start, m_startNormalized;
		public float speed { get; set; } = 1f;
		public void SetBool(string name, bool value) { m_bools[name] = value; }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_state = stateName;
			m_start = Time.time;
			m_startNormalized = normalizedTime;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// Any layer gives a one-second state, and the bools that are set never change it, as
			// no controller runs.
			return new AnimatorStateInfo { m_length = 1f, m_normalizedTime = m_state == null ? 0f : m_startNormalized + (Time.time - m_start) * speed };
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		bool m_playing;
		float m_start;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		/// <summary>
		/// With loop set, it counts as playing even with no clip, and Pause here is Stop: the next
		/// Play starts over, where Unity's Pause keeps the position.
		/// </summary>
		public bool isPlaying { get { return m_playing && (loop || clip != null && Time.time - m_start < clip.length); } }
		public void Play() { m_playing = true; m_start = Time.time; }
		public void Stop() { m_playing = false; }
		public void Pause() { m_playing = false; }
	}

	public class ParticleSystem : Component
	{
		internal bool m_loop = true, m_playing;
		internal float m_duration = 5f, m_start;
		internal MinMaxCurve m_startSpeed = 5f, m_startDelay = 0f, m_startLifetime = 5f;

		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		// A view on the system: setting a property sets it on the system.
		public struct MainModule
		{
			readonly ParticleSystem m_ps;
			internal MainModule(ParticleSystem ps) { m_ps = ps; }
			public bool loop { get { return m_ps.m_loop; } set { m_ps.m_loop = value; } }
			public float duration { get { return m_ps.m_duration; } set { m_ps.m_duration = value; } }
			public MinMaxCurve startSpeed { get { return m_ps.m_startSpeed; } set { m_ps.m_startSpeed = value; } }
			public MinMaxCurve startDelay { get { return m_ps.m_startDelay; } set { m_ps.m_startDelay = value; } }
			public MinMaxCurve startLifetime { get { return m_ps.m_startLifetime; } set { m_ps.m_startLifetime = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }
		public float time { get { return m_playing ? Time.time - m_start : 0f; } }
		public bool isPlaying { get { return m_playing && (m_loop || time < m_duration + m_startDelay.constant); } }
		/// <summary>
		/// Liveness is timed from the duration, delay and lifetime constants, as no particles
		/// exist.
		/// </summary>
		public bool IsAlive() { return m_playing && (m_loop || time < m_duration + m_startDelay.constant + m_startLifetime.constant); }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren)) { ps.m_playing = true; ps.m_start = Time.time; }
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.m_playing = false; }
		public void Pause() { m_playing = false; }
		ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
	}

	public class Renderer : Component
	{
		Material m_material;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Hands back the very object sharedMaterial holds; Unity's material gives the renderer its
		/// own copy.
		/// </summary>
		public Material material { get { return m_material ?? (m_material = new Material((Shader)null) { name = name }); } set { m_material = value; } }
		public Material sharedMaterial { get { return m_material; } set { m_material = value; } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader; Unity's Find gives null for a shader it lacks.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; renderQueue = source.renderQueue; mainTexture = source.mainTexture; name = source.name; }
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }
		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; else m_textures[name] = value; }
	}

	public enum TextureFormat { RGBA32 = 4 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public TextureFormat format { get; internal set; } = TextureFormat.RGBA32;
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return new Color[blockWidth * blockHeight]; }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture { width = width, height = height }; }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public class Collider : Component
	{
		static readonly List<Collider> s_all = new List<Collider>();
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();
		Bounds? m_last;

		public Collider() { s_all.Add(this); }

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// The physics step, no more of it than triggers: a trigger collider whose bounds (swept from where they were
		// at the last step) come to overlap another collider's, one of the two objects with a Rigidbody, sends
		// OnTriggerEnter to the scripts of both objects, once until they part.
		internal static void Step()
		{
			s_all.RemoveAll(c => c.m_destroyed || c.m_gameObject == null || c.m_gameObject.m_destroyed || c.m_gameObject.m_asset);
			List<Collider> live = s_all.FindAll(c => c.enabled && c.m_gameObject.activeInHierarchy);
			if (!live.Exists(c => c.isTrigger))
			{
				foreach (Collider c in live) c.m_last = null;
				s_touching.Clear();
				return;
			}
			Dictionary<Collider, Bounds> swept = new Dictionary<Collider, Bounds>();
			foreach (Collider c in live)
			{
				Bounds b = c.bounds, now = b;
				if (c.m_last.HasValue) { b.Encapsulate(c.m_last.Value.min); b.Encapsulate(c.m_last.Value.max); }
				c.m_last = now;
				swept[c] = b;
			}
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			foreach (Collider t in live)
			{
				if (!t.isTrigger) continue;
				foreach (Collider o in live)
				{
					if (o == t || o.m_gameObject == t.m_gameObject || (o.isTrigger && o.m_id < t.m_id)) continue;
					if (t.m_gameObject.FindComponent(typeof(Rigidbody)) == null && o.m_gameObject.FindComponent(typeof(Rigidbody)) == null) continue;
					if (!swept[t].Intersects(swept[o])) continue;
					touching.Add((t, o));
					if (s_touching.Contains((t, o))) continue;
					// Only OnTriggerEnter is sent; OnTriggerStay, OnTriggerExit and the collision
					// messages, which Unity sends, never come.
					Deliver(t.m_gameObject, "OnTriggerEnter", o);
					Deliver(o.m_gameObject, "OnTriggerEnter", t);
				}
			}
			s_touching = touching;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class CharacterController : Collider { }

	public enum CollisionDetectionMode { Discrete = 0, ContinuousDynamic = 2 }

	public class Rigidbody : Component
	{
		/// <summary>
		/// Nothing moves the body: velocity and useGravity are only kept.
		/// </summary>
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;
		public CollisionDetectionMode collisionDetectionMode { get; set; }
	}

	public class GUITexture : Behaviour
	{
		public Color color { get; set; }
		public Rect pixelInset { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}
}
