using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Runs the program as the start does (its scene table, its first scene, the user's click on the login
	/// screen), against the server stand-in in this process on free loopback ports.
	/// </summary>
	public static class Harness
	{
		static GameServer.Server s_server;

		public static GameServer.Server Server
		{
			get
			{
				if (s_server == null)
				{
					string root = FindRoot();
					s_server = new GameServer.Server();
					s_server.Log = _ => { };
					s_server.Start(0, 0, Path.Combine(root, "data"));
					string settings = Path.Combine(Path.GetTempPath(), "game-tests-settings-" + Environment.ProcessId + ".json");
					File.WriteAllText(settings, File.ReadAllText(Path.Combine(root, cs_setting_file.FILE_NAME))
						.Replace(":17480/", ":" + s_server.HttpPort + "/"));
					cs_setting_file.path = settings;
					s_server.SettingsFile = settings;
				}
				return s_server;
			}
		}

		/// <summary>
		/// The account the guest route logs in as from the next start: settings.json's console_account, as a user
		/// sets it to try an account the settings name (guest001 as shipped).
		/// </summary>
		public static void UseAccount(string account)
		{
			string settings = Server.SettingsFile;
			// written aside and moved over, so the server, reading it on its own threads, never reads it half written
			File.WriteAllText(settings + ".new", System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(settings),
				"\"console_account\":\\s*\"[^\"]*\"", "\"console_account\": \"" + account + "\""));
			File.Move(settings + ".new", settings, true);
		}

		/// <summary>Starts the program, logs in as the given account of settings.json and runs it to the lobby.</summary>
		public static void StartToLobbyAs(string account)
		{
			UseAccount(account);
			try { StartToLobby(); }
			finally { UseAccount("guest001"); }
		}

		/// <summary>Starts the program afresh and runs it to the login screen.</summary>
		public static void StartToLogin()
		{
			GameServer.Server server = Server;
			// the last run's leftovers are finalized first (its timers stop by id, its sockets close), as a new process has none
			GC.Collect();
			GC.WaitForPendingFinalizers();
			EngineHost.Reset();
			ResetGameStatics();
			Start.SceneTable.Register();
			SceneManager.LoadScene(Start.SceneTable.FIRST_SCENE);
			Assert.True(Until(() => GameObject.Find("button_guest") != null), "login screen");
		}

		/// <summary>Starts the program, logs in by the guest route and runs it to the lobby.</summary>
		public static void StartToLobby()
		{
			StartToLogin();
			Click("button_guest");
			Assert.True(Until(() => Scene == "_Lobby" && cs_lobby_main.getInstance != null, 6000), "lobby, now " + Scene);
			EngineHost.RunFrames(20);
		}

		/// <summary>From the lobby, joins the game through the game's own tryJoinGameArea and waits for its scene.</summary>
		public static void JoinGame(int gameId, int betId, string scene)
		{
			cs_main.getInstance.tryJoinGameArea(gameId, betId);
			Assert.True(Until(() => Scene == scene, 6000), scene + ", now " + Scene);
			EngineHost.RunFrames(20);
		}

		public static string Scene { get { return SceneManager.GetActiveScene().name; } }

		public static bool Until(Func<bool> done, int maxFrames = 3000) { return EngineHost.RunUntil(done, maxFrames); }

		/// <summary>The user's click on the named object, as NGUI delivers it.</summary>
		public static void Click(string name)
		{
			GameObject go = GameObject.Find(name);
			Assert.True(go != null, name);
			Click(go);
		}

		public static void Click(GameObject go)
		{
			UICamera.Notify(go, "OnClick", null);
		}

		/// <summary>The user's typing into the named input: NGUI's UIInput takes the text as its value.</summary>
		public static void TypeInto(GameObject input, string text)
		{
			input.GetComponent<UIInput>().value = text;
		}

		/// <summary>Requests received by the server since the mark, with the given command id, each read from its start.</summary>
		public static GameServer.Request[] Sent(int cmd, int mark = 0)
		{
			lock (Server.Received) return Server.Received.Skip(mark).Where(r => r.Cmd == cmd).Select(r => new GameServer.Request(r.Payload)).ToArray();
		}

		/// <summary>
		/// The count of requests the server has received, once what the client sent so far has arrived (the client
		/// sends at once; the server reads on its own threads): the count must hold still for 30 ms.
		/// </summary>
		public static int Mark()
		{
			int count = -1;
			for (int i = 0; i < 20; i++)
			{
				int now;
				lock (Server.Received) now = Server.Received.Count;
				if (now == count)
					break;
				count = now;
				System.Threading.Thread.Sleep(30);
			}
			return count;
		}

		static Dictionary<FieldInfo, object> s_pristine;

		/// <summary>
		/// A new program run starts with the game's static state as a new process has it: the values the game's
		/// static fields held before the first run (taken once, after their initializers ran) are put back,
		/// each collection and object a fresh copy of the first one.
		/// </summary>
		static void ResetGameStatics()
		{
			const BindingFlags STATIC = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			bool first = s_pristine == null;
			if (first)
			{
				s_pristine = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(cs_main).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
				{
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(STATIC).Where(f => !f.IsLiteral))
						s_pristine[f] = Copy(f.GetValue(null));
				}
				return;
			}
			foreach (KeyValuePair<FieldInfo, object> kv in s_pristine)
			{
				if (!kv.Key.IsInitOnly)
					kv.Key.SetValue(null, Copy(kv.Value));
				else if (kv.Value is IDictionary && kv.Key.GetValue(null) is IDictionary dict)
				{
					dict.Clear();
					foreach (DictionaryEntry e in (IDictionary)kv.Value) dict[e.Key] = e.Value;
				}
				else if (kv.Value is IList && !(kv.Value is Array) && kv.Key.GetValue(null) is IList list)
				{
					list.Clear();
					foreach (object o in (IList)kv.Value) list.Add(o);
				}
			}
		}

		static object Copy(object v)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsValueType || v is Type) return v;
			if (v is Array a) return a.Clone();
			Type t = v.GetType();
			if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in d) copy[e.Key] = e.Value;
				return copy;
			}
			if (v is IList l && t.GetConstructor(Type.EmptyTypes) != null)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object o in l) copy.Add(o);
				return copy;
			}
			if (v is UnityEngine.Object) return v;
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		}

		// The checkout this file was built from, wherever the build's output went.
		static string FindRoot([CallerFilePath] string source = null)
		{
			DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(source));
			while (dir != null && !File.Exists(Path.Combine(dir.FullName, cs_setting_file.FILE_NAME)))
				dir = dir.Parent;
			return dir.FullName;
		}
	}
}
