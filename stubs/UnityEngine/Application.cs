// Stand-in for UnityEngine's Application, its enums and PlayerPrefs: level loading through the Player,
// the folders of the run, the platform and language settings, and preferences kept in a file under
// persistentDataPath so a later start sees what an earlier one saved.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public static class Application
	{
		static string Folder(string name)
		{
			string path = Path.Combine(Player.RunFolder, name);
			Directory.CreateDirectory(path);
			return path;
		}

		// The editor's Assets folder, which holds the Resources: the program's folder.
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath { get { return Folder("Persistent"); } }
		public static RuntimePlatform platform { get { return Player.Platform; } }
		public static SystemLanguage systemLanguage { get { return Player.Language; } }
		public static NetworkReachability internetReachability { get { return Player.Reachability; } }

		// Loads the scene the start registered under this name, at the end of the frame.
		public static void LoadLevel(string name)
		{
			Player.RequestLevel(name);
		}
	}

	// The device's id: Player.DeviceId, this machine's name unless set.
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Player.DeviceId; } }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		static Dictionary<string, string> Values
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (values == null || f != file)
				{
					file = f;
					values = new Dictionary<string, string>();
					if (File.Exists(f))
						foreach (string line in File.ReadAllLines(f))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return values;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
				lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(file, lines);
		}

		internal static void Reload()
		{
			values = null;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string s;
			return Values.TryGetValue(key, out s) ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}
	}
}
