// Stand-in for UnityEngine's Resources and TextAsset: text and binary assets from the project's
// Resources folder beside the program (Resources/<path>.xml, .txt or .bytes); what the project doesn't
// hold (prefabs, particles, sounds, fonts, textures) is a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] mBytes;

		public TextAsset(byte[] bytes)
		{
			mBytes = bytes;
		}

		public byte[] bytes { get { return mBytes; } }

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(mBytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
	}

	public static class Resources
	{
		static readonly string[] extensions = { ".xml", ".txt", ".bytes" };
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object o;
			if (loaded.TryGetValue(key, out o) && o != null)
				return o;
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in extensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file))
					{
						o = new TextAsset(File.ReadAllBytes(file));
						o.name = name;
						loaded[key] = o;
						return o;
					}
				}
			o = Placeholders.Asset(systemTypeInstance, name);
			loaded[key] = o;
			return o;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}
}
