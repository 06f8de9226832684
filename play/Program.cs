// The start: what the engine does on a phone, done with the engine stand-in's player. It registers the
// scenes, loads the boot scene (with --debug the debug boot scene) and runs frames, reading typed
// commands from standard input between them; "help" lists them. --server first starts the game server
// stand-in (stubs/GameServer) in this process; --log also prints Debug.Log lines; --ios runs the game as
// its iOS build (GameDefine.VERSION), whose login panel offers the account login and find password,
// --android as its Android build and --91 as its build for the 91 platform;
// --language <name> sets the phone's language (a SystemLanguage name, such as ChineseSimplified);
// --device <id> sets the device id the guest login uses, for a second player on this machine.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

public static class Program
{
	const string Help =
		"click <path>               press and release the object at the path (OnPress, OnClick)\n" +
		"press <path>, release <path>\n" +
		"tap <x> <y>                tap the screen point (pixels from the bottom left)\n" +
		"drag <x> <y> <x2> <y2>     press at the first point, move to the second (an open list scrolls), release\n" +
		"scroll <amount>            turn the mouse wheel for a frame (the zoom axis)\n" +
		"type <path> <text>         type text into the input at the path, after its text (\\b deletes a character; \"quote\" a path with spaces)\n" +
		"field <n> <text>           type text into the n-th text field of the IMGUI\n" +
		"button <caption>           click the IMGUI button with this caption\n" +
		"wait <seconds>             let game seconds pass, at the pace of the clock\n" +
		"frames <n>                 run n frames\n" +
		"screen                     print the screen\n" +
		"quit";

	public static int Main(string[] args)
	{
		Player.LogMessages = Array.IndexOf(args, "--log") >= 0;
		if (Array.IndexOf(args, "--ios") >= 0)
			GameDefine.VERSION = VERSION_TYPE.IOS;
		if (Array.IndexOf(args, "--android") >= 0)
			GameDefine.VERSION = VERSION_TYPE.ANDROID;
		if (Array.IndexOf(args, "--91") >= 0)
			GameDefine.VERSION = VERSION_TYPE.IOS_91;
		int language = Array.IndexOf(args, "--language");
		if (language >= 0)
			Player.Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[language + 1]);
		int device = Array.IndexOf(args, "--device");
		if (device >= 0)
			Player.DeviceId = args[device + 1];
		GameServer server = Array.IndexOf(args, "--server") >= 0 ? new GameServer() : null;
		if (server != null)
			server.Start();
		Scenes.Register();
		Player.LoadScene(Array.IndexOf(args, "--debug") >= 0 ? Scenes.DebugBoot : Scenes.Boot);
		Player.RunFrames(1);
		Console.WriteLine("Scene " + Player.LoadedLevel + " (type help)");
		string line;
		while ((line = Console.ReadLine()) != null && Run(line.Trim()))
		{
		}
		if (server != null)
			server.Stop();
		return 0;
	}

	// Runs one command and echoes it with what it hit; false on quit.
	public static bool Run(string line)
	{
		MatchCollection m = Regex.Matches(line, "\"([^\"]*)\"|\\S+");
		if (m.Count == 0)
			return true;
		string cmd = m[0].Value, path = Arg(m, 1), rest = m.Count > 2 ? line.Substring(m[2].Index) : "", said;
		switch (cmd)
		{
			case "help":
				said = Help;
				break;
			case "click":
			case "press":
			case "type":
				// No touch reaches what the cameras don't show (as screen prints it).
				GameObject at = Player.At(path);
				if (at != null && !Player.Seen(at))
					said = "not on the screen: " + Name(at);
				else
					said = Said(at, cmd == "click" ? Player.Click(path) : cmd == "press" ? Player.Press(path, true) : Player.Type(path, rest.Replace("\\b", "\b")));
				break;
			case "release":
				said = Said(Player.At(path), Player.Press(path, false));
				break;
			case "field":
				Player.TypeGuiText(int.Parse(path), rest);
				said = "into text field " + path;
				break;
			case "button":
				path = line.Substring(m[1].Index);
				said = Player.ScreenText().Contains("[GUI] Button: " + path + "\n") ? "clicked" : "not on the screen";
				Player.ClickGuiButton(path);
				break;
			case "tap":
				Vector2 p = Point(m, 1);
				Player.SetMousePosition(p);
				said = Name(Player.ClickAt(p));
				Player.SetMouseButton(0, true);
				Player.SetMouseButton(0, false);
				Player.RunFrames(1);
				break;
			case "drag":
				Vector2 from = Point(m, 1), to = Point(m, 3);
				GameObject hit = Player.HitAt(from);
				said = "from " + Name(hit);
				Player.SetMousePosition(from);
				Player.SetMouseButton(0, true);
				if (hit != null)
					hit.SendMessage("OnPress", true);
				for (int i = 1; i <= 10; i++)
				{
					Player.RunFrames(1);
					Player.SetMousePosition(Vector3.Lerp(from, to, i / 10f));
					Player.Drag((to - from) * 0.1f);
				}
				Player.SetMouseButton(0, false);
				if (hit != null)
					hit.SendMessage("OnPress", false);
				break;
			case "wait":
				// At the pace of the wall clock, so that the server's answers arrive in between.
				float end = Time.time + float.Parse(path, CultureInfo.InvariantCulture);
				while (Time.time < end)
				{
					Player.RunFrame();
					Thread.Sleep((int)(Player.FrameTime * 1000f));
				}
				said = "now " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s";
				break;
			case "scroll":
				Player.SetAxis("Mouse ScrollWheel", float.Parse(path, CultureInfo.InvariantCulture));
				Player.RunFrames(1);
				Player.SetAxis("Mouse ScrollWheel", 0f);
				said = "wheel turned";
				break;
			case "frames":
				Player.RunFrames(int.Parse(path));
				said = "now frame " + Time.frameCount;
				break;
			case "screen":
				said = Player.ScreenText();
				break;
			case "quit":
				return false;
			default:
				said = "unknown command (help lists them)";
				break;
		}
		if (cmd != "wait" && cmd != "frames" && cmd != "screen" && cmd != "help")
			Player.RunFrames(1);
		Console.WriteLine(said.Contains("\n") ? line + ":\n" + said.TrimEnd() : line + ": " + said);
		return true;
	}

	static string Arg(MatchCollection m, int i)
	{
		return i >= m.Count ? "" : (m[i].Groups[1].Success ? m[i].Groups[1].Value : m[i].Value);
	}

	static Vector2 Point(MatchCollection m, int i)
	{
		return new Vector2(float.Parse(Arg(m, i), CultureInfo.InvariantCulture), float.Parse(Arg(m, i + 1), CultureInfo.InvariantCulture));
	}

	static string Said(GameObject go, bool hit)
	{
		return hit ? "hit " + Name(go) : "no active object there, or its collider is off";
	}

	// The object's path and the scripts on it.
	static string Name(GameObject go)
	{
		if (go == null)
			return "nothing (no collider there)";
		string name = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent)
			name = t.name + "/" + name;
		string scripts = "";
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			scripts += (scripts.Length == 0 ? "" : ", ") + mb.GetType().Name;
		return name + " [" + scripts + "]";
	}
}
