// Stand-in for Unity's UnityEngine.SceneManagement (SceneManager, Scene) and UnityEngine.AsyncOperation: scenes come from EngineHost's scene table.
using UnityEngine;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string m_scene;
		internal bool m_sync, m_done;
		internal float m_progress;
		public bool allowSceneActivation { get; set; } = true;
		public virtual bool isDone { get { return m_done; } }
		public virtual float progress { get { return m_progress; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_name;
		public string name { get { return m_name; } }
	}

	// A scene loads at the start of the next frame; the objects not kept with DontDestroyOnLoad go first.
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { m_name = Runtime.s_activeScene }; }

		public static void LoadScene(string sceneName) { Queue(sceneName, true); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName, false); }

		static AsyncOperation Queue(string sceneName, bool sync)
		{
			if (sceneName == null || !Runtime.s_scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			AsyncOperation op = new AsyncOperation { m_scene = sceneName, m_sync = sync };
			Runtime.s_loads.Add(op);
			return op;
		}
	}
}
