// Stand-in for UnityEngine's immediate-mode GUI (OnGUI): nothing is drawn; a Button returns true when
// the Player clicks one with that caption, a TextField returns what the Player typed into it, and the
// controls of the last frame are kept for Player.ScreenText.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static readonly List<string> clicks = new List<string>();
		internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
		internal static List<string> shown = new List<string>();
		static List<string> drawing = new List<string>();
		static int fields;

		public static bool Button(Rect position, string text)
		{
			drawing.Add("Button: " + text);
			return clicks.Remove(text);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			int index = fields++;
			string t;
			if (typed.TryGetValue(index, out t))
			{
				typed.Remove(index);
				text = t.Length > maxLength ? t.Substring(0, maxLength) : t;
			}
			drawing.Add("TextField " + index + ": " + text);
			return text;
		}

		public static void Label(Rect position, string text)
		{
			drawing.Add("Label: " + text);
		}

		internal static void BeginFrame()
		{
			drawing = new List<string>();
			fields = 0;
		}

		internal static void EndFrame()
		{
			shown = drawing;
			clicks.Clear();
			typed.Clear();
		}

		internal static void Reset()
		{
			BeginFrame();
			EndFrame();
		}
	}
}
