using System.Collections;
using System.IO;
using LitJson;

/// <summary>
/// The settings file (settings.json, looked for in the working folder and the folders above it):
/// the login web service's URL and the accounts of the console and external-account routes.
/// </summary>
public static class cs_setting_file
{
	public const string FILE_NAME = "settings.json";

	/// <summary>
	/// The file read; when empty, FILE_NAME is looked for upward from the working folder.
	/// </summary>
	public static string path = string.Empty;

	public static string getString(string key)
	{
		JsonData data = load();
		if (data == null || !((IDictionary)data).Contains(key) || data[key] == null)
			return string.Empty;
		return data[key].ToString();
	}

	private static JsonData load()
	{
		string file = path;
		if (string.IsNullOrEmpty(file))
		{
			DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, FILE_NAME)))
				dir = dir.Parent;
			if (dir == null)
				return null;
			file = Path.Combine(dir.FullName, FILE_NAME);
		}
		return JsonMapper.ToObject(File.ReadAllText(file));
	}
}
