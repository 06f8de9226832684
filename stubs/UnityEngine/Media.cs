// Stand-in for UnityEngine's Animation, AudioSource, ParticleSystem, Renderer, Material, Shader,
// Texture and clips: nothing is drawn or heard; they keep plain state (what plays, since when, for how
// long) on the player's clock. A blank placeholder's Animation answers a clip it lacks with a blank
// one; blank clips, particle systems and sounds last one second. A clip's events (a scene's art sets
// them) call their function on the object's scripts when their time comes in the frame loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
			events.Sort((a, b) => a.time.CompareTo(b.time));
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		readonly Queue<AnimationClip> queued = new Queue<AnimationClip>();
		static readonly List<Animation> withEvents = new List<Animation>();
		AnimationClip playing;
		float start;
		int fired;

		public AnimationClip GetClip(string name)
		{
			AnimationClip c;
			if (!clips.TryGetValue(name, out c) && clip != null && clip.name == name)
				c = clip;
			if (c == null && gameObject.blank)
			{
				c = new AnimationClip();
				c.name = name;
				clips[name] = c;
			}
			return c;
		}

		// Moves on to queued clips whose turn has come; the clip playing now, or null.
		AnimationClip Current()
		{
			while (playing != null && Time.time >= start + playing.length)
			{
				start += playing.length;
				playing = queued.Count > 0 ? queued.Dequeue() : null;
			}
			return playing;
		}

		public bool isPlaying { get { return Current() != null; } }

		public bool IsPlaying(string name)
		{
			AnimationClip c = Current();
			return c != null && c.name == name;
		}

		public bool Play()
		{
			return Begin(clip);
		}

		public bool Play(string animation)
		{
			return Begin(GetClip(animation));
		}

		bool Begin(AnimationClip c)
		{
			queued.Clear();
			if (c == null)
				return false;
			playing = c;
			start = Time.time;
			fired = 0;
			if (c.events.Count > 0 && !withEvents.Contains(this))
				withEvents.Add(this);
			return true;
		}

		// Sends the events of the clips playing whose time has come (the player calls it each frame).
		internal static void SendEvents()
		{
			foreach (Animation a in withEvents.ToArray())
			{
				AnimationClip c = a.playing;
				while (c != null && !a.destroyed && a.fired < c.events.Count && Time.time >= a.start + c.events[a.fired].time)
					a.gameObject.SendMessage(c.events[a.fired++].functionName, null);
				if (a.playing == c && (c == null || a.destroyed || a.fired >= c.events.Count))
					withEvents.Remove(a);
			}
		}

		public AnimationState PlayQueued(string animation)
		{
			AnimationClip c = GetClip(animation);
			if (c == null)
				return null;
			if (Current() == null)
				Begin(c);
			else
				queued.Enqueue(c);
			AnimationState s = new AnimationState();
			s.clip = c;
			s.name = animation;
			return s;
		}

		public void Stop()
		{
			playing = null;
			queued.Clear();
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool played;
		float start;

		public bool isPlaying
		{
			get { return played && clip != null && Time.time < start + clip.length; }
		}

		public void Play()
		{
			played = true;
			start = Time.time;
		}

		public void Stop()
		{
			played = false;
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public float startLifetime = 1f;
		bool played;
		float start;

		public bool isPlaying
		{
			get { return played && Time.time < start + duration; }
		}

		public void Play()
		{
			played = true;
			start = Time.time;
		}

		public void Stop()
		{
			played = false;
		}

		public void Clear()
		{
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;

		// A renderer always has a material: a blank one until one is set.
		public Material material
		{
			get
			{
				if (sharedMaterial == null)
					sharedMaterial = new Material();
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		// New materials draw with the default shader.
		public Shader shader = Shader.Find("Diffuse");
		public Texture mainTexture;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		// One shader object per name, so that shaders found twice compare equal.
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Texture : Object
	{
	}
}
