using UnityEngine;

namespace Game.Core.Common
{
	/// <summary>
	/// A component of which one instance lives for the whole run: Instance finds it, or makes it on a new
	/// GameObject kept across scene loads.
	/// </summary>
	public class SingletonBase<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<T>();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Whether the instance exists, without making it.
		/// </summary>
		public static bool CheckExist()
		{
			return _instance != null;
		}
	}
}
