using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads prefabs, atlases, fonts and textures by their Resources path, and scenes by name.
/// </summary>
public static class ResourcesBundleLoader
{
	public static Object Load(string path)
	{
		return Load(path, typeof(Object));
	}

	public static Object Load(string path, System.Type type)
	{
		return EngineHost.LoadPlaceholder(path, type);
	}

	public static T Load<T>(string path) where T : Object
	{
		return Load(path, typeof(T)) as T;
	}

	public static void LoadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}
}
