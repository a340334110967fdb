// Stand-in for Unity's Resources and TextAsset: the text assets the build carries in its Resources folder (the
// program's folder's Resources/, a file named as the asset with any extension); other assets load as blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) != typeof(TextAsset))
				return (T)EngineHost.LoadPlaceholder(path, typeof(T));
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length == 0 ? null : (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
		}
	}
}
