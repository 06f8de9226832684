// Stand-in for UnityEngine's Component and Behaviour: a part of a GameObject, with the lookups and
// shortcut properties (camera, collider, audio...) passed on to its GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		// Unity 3: the GameObject's own activation.
		public bool active
		{
			get { return go.active; }
			set { go.active = value; }
		}

		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Camera camera { get { return go.camera; } }
		public Collider collider { get { return go.collider; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public Renderer renderer { get { return go.renderer; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		// What this part shows on the screen (a label's text, a sprite's name), for Player.ScreenText; null if nothing.
		public virtual string ScreenText()
		{
			return null;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			base.DestroyNow();
			if (this is Transform)
				return;
			go.components.Remove(this);
			if (this is MonoBehaviour)
				Player.Unregister((MonoBehaviour)this);
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value)
					return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && go.active && go.inScene)
					mb.Call(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}
}
