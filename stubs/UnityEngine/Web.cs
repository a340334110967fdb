// Stand-in for Unity's UnityEngine.Networking (UnityWebRequest, DownloadHandler, DownloadHandlerAssetBundle) and UnityEngine.AssetBundle:
// real HTTP through HttpClient (file:// read from disk), polled by isDone each frame; a downloaded bundle is a placeholder bundle.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// A bundle the project doesn't ship: any asset asked for is a blank placeholder of that name.
	public class AssetBundle : Object
	{
		internal string m_file = "";
		readonly System.Collections.Generic.List<Object> m_loaded = new System.Collections.Generic.List<Object>();
		public Object LoadAsset(string name) { return LoadAsset(name, typeof(GameObject)); }
		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		/// <summary>
		/// Any name gives a placeholder asset here, while Unity's LoadAsset gives null for a name
		/// the bundle does not hold.
		/// </summary>
		public Object LoadAsset(string name, Type type)
		{
			if (m_destroyed) return null;
			Object asset = Placeholders.Load(m_file + "/" + name, type);
			m_loaded.Add(asset);
			return asset;
		}
		// One asset, named as the bundle's file.
		public string[] GetAllAssetNames() { return m_file.Length == 0 ? new string[0] : new[] { m_file.ToLowerInvariant() }; }
		/// <summary>
		/// Gives true for every name until Unload, unlike Unity, which gives true only for assets
		/// the bundle holds.
		/// </summary>
		public bool Contains(string name) { return !m_destroyed; }
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_destroyed = true;
			if (unloadAllLoadedObjects)
				foreach (Object o in m_loaded) DestroyImmediate(o);
			m_loaded.Clear();
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_data;
		public byte[] data { get { return m_data; } }
		public string text
		{
			get
			{
				if (m_data == null) return null;
				int skip = m_data.Length >= 3 && m_data[0] == 0xEF && m_data[1] == 0xBB && m_data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_data, skip, m_data.Length - skip);
			}
		}
		/// <summary>
		/// This stub's Dispose does nothing, while Unity's Dispose frees the handler's native
		/// memory.
		/// </summary>
		public void Dispose() { }
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		internal AssetBundle m_bundle;
		internal string m_file;

		public static AssetBundle GetContent(UnityWebRequest www)
		{
			DownloadHandlerAssetBundle h = www.downloadHandler as DownloadHandlerAssetBundle;
			if (h == null || !www.isDone || www.isError || www.responseCode >= 400) return null;
			if (h.m_bundle == null) h.m_bundle = new AssetBundle { m_file = h.m_file, name = h.m_file };
			return h.m_bundle;
		}
	}

	sealed class UnityWebRequestAsyncOperation : AsyncOperation
	{
		readonly UnityWebRequest m_request;
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { m_request = request; }
		public override bool isDone { get { return m_request.isDone; } }
		public override float progress { get { return m_request.downloadProgress; } }
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();

		volatile bool m_done;
		long m_received, m_total = -1;
		bool m_isError;
		string m_error;
		long m_responseCode;
		AsyncOperation m_op;

		public string url { get; set; }
		public DownloadHandler downloadHandler { get; set; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandler() }; }
		/// <summary>
		/// This stub ignores version and crc, while Unity uses the version for its bundle cache and
		/// reports an error when the downloaded bundle's CRC does not match a nonzero crc.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc)
		{
			return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerAssetBundle { m_file = FileName(uri) } };
		}

		static string FileName(string uri)
		{
			string path = uri ?? "";
			int q = path.IndexOf('?');
			if (q >= 0) path = path.Substring(0, q);
			path = path.TrimEnd('/');
			int slash = path.LastIndexOf('/');
			if (slash >= 0) path = path.Substring(slash + 1);
			int dot = path.LastIndexOf('.');
			return dot > 0 ? path.Substring(0, dot) : path;
		}

		public AsyncOperation Send()
		{
			if (m_op != null) return m_op;
			m_op = new UnityWebRequestAsyncOperation(this);
			Task.Run(Fetch);
			return m_op;
		}

		async Task Fetch()
		{
			try
			{
				byte[] bytes;
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				}
				else
				{
					using (HttpResponseMessage resp = await s_http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
					{
						m_responseCode = (long)resp.StatusCode;
						if (m_responseCode >= 400) m_error = "HTTP/1.1 " + m_responseCode + " " + resp.ReasonPhrase;
						m_total = resp.Content.Headers.ContentLength ?? -1;
						using (Stream s = await resp.Content.ReadAsStreamAsync())
						using (MemoryStream ms = new MemoryStream())
						{
							byte[] buf = new byte[16384];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0)
							{
								ms.Write(buf, 0, n);
								m_received += n;
							}
							bytes = ms.ToArray();
						}
					}
				}
				if (downloadHandler != null) downloadHandler.m_data = bytes;
			}
			catch (Exception e)
			{
				m_isError = true;
				m_error = "Cannot connect to destination host (" + e.GetBaseException().Message + ")";
			}
			m_done = true;
		}

		public bool isDone { get { return m_done; } }
		public bool isError { get { return m_done && m_isError; } }
		public string error { get { return m_done ? m_error : null; } }
		public long responseCode { get { return m_done || m_total >= 0 ? m_responseCode : 0; } }
		public float downloadProgress
		{
			get
			{
				if (m_done) return 1f;
				return m_total > 0 ? (float)m_received / m_total : 0f;
			}
		}

		public void Dispose() { if (downloadHandler != null) downloadHandler.Dispose(); }
	}
}
