// Stand-in for the company's EldaTor.AppCustomUrl (launch by custom URL scheme): as a desktop program is, the app was launched by a URL when one of its command-line arguments (or the URL a run sets as the device's) is a URL in one of the app's schemes; that URL's query parameters are then read by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EldaTor
{
	public class AppCustomUrl : MonoBehaviour
	{
		readonly Dictionary<string, string> m_params = new Dictionary<string, string>();

		public bool isLaunchedByURL { get; private set; }

		// The URL the device handed the app at its launch, when set (as the Facebook stand-in's
		// user); else a command-line argument in one of the app's schemes.
		public static string StandInLaunchUrl;

		// The URL schemes that open this app; the game's subclass names them.
		protected virtual List<string> GetAppSchemeList()
		{
			return new List<string>();
		}

		public void initialize()
		{
			m_params.Clear();
			isLaunchedByURL = false;
			List<string> schemes = GetAppSchemeList();
			string url = null;
			foreach (string arg in StandInLaunchUrl != null ? new[] { StandInLaunchUrl } : Environment.GetCommandLineArgs())
			{
				int colon = arg.IndexOf(':');
				if (colon > 0 && schemes.Contains(arg.Substring(0, colon))) { url = arg; break; }
			}
			if (url == null) return;
			isLaunchedByURL = true;
			int q = url.IndexOf('?');
			if (q < 0) return;
			foreach (string pair in url.Substring(q + 1).Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string k = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
				m_params[k] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
			}
		}

		// The value of a launch URL parameter, or "" when there is none.
		public string GetParamByID(string id)
		{
			string v;
			return id != null && m_params.TryGetValue(id, out v) ? v : string.Empty;
		}
	}
}
