// The player that stands in for the Unity runtime: scenes registered by name and built by a callback,
// the frame loop (Start, FixedUpdate, Update, coroutines, animation events, LateUpdate, OnGUI, end-of-frame Destroy and
// level loads) on a clock that advances a fixed step per frame, the input fed by a caller, clicks on
// objects (OnPress/OnClick, as the UI library sends them) and the screen printed as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
	public static class Player
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static List<Component> pendingFill = new List<Component>();
		static string pendingLevel;
		static string runFolder;
		internal static bool building;
		static int waits;

		// Game seconds that pass in one frame (the player's clock, independent of the wall clock).
		public static float FrameTime = 1f / 30f;
		public static int ScreenWidth = 960;
		public static int ScreenHeight = 640;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsEditor;
		public static SystemLanguage Language = SystemLanguage.English;
		// The id of the device the game runs on (SystemInfo.deviceUniqueIdentifier).
		public static string DeviceId = Environment.MachineName;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Where Debug output goes (null: nowhere); Debug.Log lines only when LogMessages is set.
		public static TextWriter LogWriter = Console.Error;
		public static bool LogMessages;
		// Exceptions thrown by scripts; the player reports them and goes on, as the engine does.
		public static readonly List<Exception> Errors = new List<Exception>();
		// Scene and prefab content the code finds by searching an object's children: a blank placeholder
		// of this name (or this name and an index, as a list item) is made with blank children so named.
		public static readonly Dictionary<string, string[]> Content = new Dictionary<string, string[]>();
		// The scripts a prefab carries: a blank placeholder of this name is made with these components.
		public static readonly Dictionary<string, Type[]> Scripts = new Dictionary<string, Type[]>();
		// Serialized fields ("Class.field") that the scenes leave empty: placeholders don't fill them.
		public static readonly HashSet<string> Unset = new HashSet<string>();
		// The scenes' setup of each copy that Instantiate makes of an object of this name: what a prefab can't hold
		// (references into the scene, the events of its clips).
		public static readonly Dictionary<string, Action<GameObject>> Setup = new Dictionary<string, Action<GameObject>>();

		public static string LoadedLevel { get; private set; }

		// Work that runs on the wall clock (WWW requests, and any other background I/O that counts itself
		// here): while some is running, each frame also lets its step pass on the wall clock, so that game
		// time doesn't run ahead of the answer.
		public static void BeginWait()
		{
			Interlocked.Increment(ref waits);
		}

		public static void EndWait()
		{
			Interlocked.Decrement(ref waits);
		}

		// The folder of the run (Application.dataPath and persistentDataPath live under it): the
		// GAME_RUN_DIR environment variable, else "Run" beside the program.
		public static string RunFolder
		{
			get { return runFolder ?? Environment.GetEnvironmentVariable("GAME_RUN_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Run"); }
			set { runFolder = value; }
		}

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		// Destroys what isn't kept with DontDestroyOnLoad and builds the named scene. Objects made by the
		// builder are blank placeholders. Once the builder is done, the components it added get their
		// unassigned fields filled (Placeholders), then the scripts get Awake.
		public static void LoadScene(string name)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
				throw new ArgumentException("Scene '" + name + "' is not registered", "name");
			foreach (GameObject go in roots.ToArray())
				if (!go.keepOnLoad)
					go.DestroyNow();
			building = true;
			pendingAwake = new List<MonoBehaviour>();
			pendingFill = new List<Component>();
			try
			{
				builder();
			}
			finally
			{
				building = false;
			}
			LoadedLevel = name;
			foreach (Component c in pendingFill)
				if (!c.destroyed)
					Placeholders.Fill(c);
			foreach (MonoBehaviour mb in pendingAwake)
				if (!mb.destroyed && mb.gameObject.active && !mb.awoken)
					Wake(mb);
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
		}

		// Destroys everything, forgets the scenes and errors and sets the clock and input back to the start.
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				go.DestroyNow();
			scenes.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroys.Clear();
			Errors.Clear();
			pendingLevel = null;
			LoadedLevel = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reload();
		}

		internal static void AddedWhileBuilding(Component c)
		{
			pendingFill.Add(c);
		}

		internal static void Register(MonoBehaviour mb)
		{
			behaviours.Add(mb);
			if (building)
				pendingAwake.Add(mb);
			else if (mb.gameObject.active)
				Wake(mb);
		}

		internal static void Unregister(MonoBehaviour mb)
		{
			behaviours.Remove(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			mb.awoken = true;
			mb.Call("Awake", null);
			if (mb.enabled && !mb.destroyed && mb.gameObject.active)
				mb.Call("OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				if (active && !mb.awoken && !building)
					Wake(mb);
				else if (mb.awoken && mb.enabled)
					mb.Call(active ? "OnEnable" : "OnDisable", null);
				if (!active)
					mb.StopAllCoroutines();
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'");
				return;
			}
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void Report(Exception ex)
		{
			Errors.Add(ex);
			Debug.LogError(ex);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.active && mb.awoken;
		}

		// Sends a message of the player loop (an index of MonoBehaviour.loopMessages) to the started scripts that run.
		static void Send(int message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				MethodInfo m = mb.Loop(message);
				if (m != null && mb.started && Runs(mb))
					mb.Call(m, null);
			}
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				RunFrame();
		}

		// Runs frames until the given game seconds have passed.
		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end)
				RunFrame();
		}

		// Runs frames until the condition holds (checked before each frame); false if maxFrames ran out.
		public static bool RunUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return true;
				RunFrame();
			}
			return condition();
		}

		public static void RunFrame()
		{
			if (Volatile.Read(ref waits) > 0)
				Thread.Sleep((int)(FrameTime * 1000f));
			Time.Advance(FrameTime);
			Input.NextFrame();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					if (mb.Loop(0) != null)
						mb.Call(mb.Loop(0), null);
				}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				Time.BeginFixed();
				Send(1);
				Time.EndFixed();
			}
			Send(2);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.frame < Time.frameCount && (c.owner.destroyed || c.Ready()))
				{
					if (c.owner.destroyed)
						c.done = true;
					else
						c.Step();
				}
			coroutines.RemoveAll(c => c.done);
			Animation.SendEvents();
			Send(3);
			GUI.BeginFrame();
			Send(4);
			GUI.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					d.Key.DestroyNow();
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		// Input fed to the game (Input.mousePosition, GetMouseButton*, GetAxis).
		public static void SetMousePosition(Vector3 position)
		{
			Input.mouse = position;
		}

		// Queues a button state: each queued change shows in its own frame (so down then up is a tap).
		public static void SetMouseButton(int button, bool pressed)
		{
			Input.Queue(button, pressed);
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		// IMGUI: the next GUI.Button with this caption returns true once.
		public static void ClickGuiButton(string caption)
		{
			GUI.clicks.Add(caption);
		}

		// IMGUI: the GUI.TextField with this index (counted in the order of the OnGUI calls of a frame) returns the text once.
		public static void TypeGuiText(int index, string text)
		{
			GUI.typed[index] = text;
		}

		// The active object at a typed path (a name or "A/B/C", a leading '/' starting at a root, as GameObject.Find),
		// through whichever of several same-named objects holds the rest of the path; null if none. Unlike the
		// code's own lookups, it makes no blank placeholders.
		public static GameObject At(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject root in roots.ToArray())
			{
				GameObject go = At(root, parts, 0, path.StartsWith("/"));
				if (go != null)
					return go;
			}
			return null;
		}

		// The object at parts[i..] from go (here: go must be parts[i]; else go or one of its descendants).
		static GameObject At(GameObject go, string[] parts, int i, bool here)
		{
			if (go.destroyed)
				return null;
			if (go.name == parts[i])
			{
				if (i == parts.Length - 1)
				{
					if (go.active)
						return go;
				}
				else
					foreach (Transform child in go.transform.children.ToArray())
					{
						GameObject found = At(child.gameObject, parts, i + 1, true);
						if (found != null)
							return found;
					}
			}
			if (!here)
				foreach (Transform child in go.transform.children.ToArray())
				{
					GameObject found = At(child.gameObject, parts, i, false);
					if (found != null)
						return found;
				}
			return null;
		}

		// Presses and releases the active object at this typed path (At), sending OnPress(true),
		// OnPress(false) and OnClick to its active, enabled scripts; false if it isn't there or can't be clicked.
		public static bool Click(string path)
		{
			GameObject go = At(path);
			if (!Clickable(go))
				return false;
			Deliver(go, "OnPress", true);
			Deliver(go, "OnPress", false);
			Deliver(go, "OnClick", null);
			return true;
		}

		// Types text into the active object at this path, as the UI library sends typed characters (OnInput).
		public static bool Type(string path, string text)
		{
			GameObject go = At(path);
			if (go == null)
				return false;
			Deliver(go, "OnInput", text);
			return true;
		}

		public static bool Press(string path, bool pressed)
		{
			GameObject go = At(path);
			if (!Clickable(go))
				return false;
			Deliver(go, "OnPress", pressed);
			return true;
		}

		// A drag of the pointer by delta screen pixels, as the UI library takes it: it scrolls the draggable cameras that are on,
		// and the draggable panels whose place (their parent) is on the screen.
		public static void Drag(Vector2 delta)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb is UIDraggableCamera && Runs(mb))
					((UIDraggableCamera)mb).Drag(delta);
				else if (mb is UIDraggablePanel && Runs(mb) && Seen(mb.transform.parent.gameObject))
					((UIDraggablePanel)mb).Drag(delta);
		}

		// Clicks what the cameras see at this screen point (as the UI camera's raycast against colliders);
		// the object clicked, or null.
		public static GameObject ClickAt(Vector2 screenPoint)
		{
			GameObject go = HitAt(screenPoint);
			if (go == null)
				return null;
			Deliver(go, "OnPress", true);
			Deliver(go, "OnPress", false);
			Deliver(go, "OnClick", null);
			return go;
		}

		// The nearest collider under the screen point, trying the cameras from the top one (highest depth) down.
		public static GameObject HitAt(Vector2 screenPoint)
		{
			List<Camera> cams = Camera.Active();
			cams.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach (Camera cam in cams)
			{
				RaycastHit hit;
				if (Physics.Raycast(cam.ScreenPointToRay(screenPoint), out hit, cam.farClipPlane, cam.cullingMask))
					return hit.collider.gameObject;
			}
			return null;
		}

		static bool Clickable(GameObject go)
		{
			if (go == null)
				return false;
			Collider c = (Collider)go.Own(typeof(Collider));
			return c == null || c.enabled;
		}

		static void Deliver(GameObject go, string message, object value)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if (Runs(mb))
					mb.Call(message, value);
		}

		// The screen as text: for each active object of the scene that a camera shows, in hierarchy order, what
		// its parts show (label texts, sprite names), indented by depth; then the IMGUI controls of the last frame.
		public static string ScreenText()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in roots.ToArray())
				Print(root, 0, sb);
			foreach (string line in GUI.shown)
				sb.Append("[GUI] ").Append(line).Append('\n');
			return sb.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder sb)
		{
			if (go.active)
				foreach (Component c in go.components)
				{
					string text = c.ScreenText();
					if (text != null && Seen(go))
						sb.Append(' ', depth * 2).Append(go.name).Append(": ").Append(text).Append('\n');
				}
			foreach (Transform child in go.transform.children)
				Print(child.gameObject, depth + 1, sb);
		}

		// Whether a camera shows the object's place: one that sees the layer of its root (the UI library draws
		// widgets on the layer of their UI root's panels, whatever their own layer).
		public static bool Seen(GameObject go)
		{
			int layer = go.transform.root.gameObject.layer;
			foreach (Camera cam in Camera.Active())
				if ((cam.cullingMask & (1 << layer)) != 0 && cam.Shows(go.transform.position))
					return true;
			return false;
		}
	}
}
