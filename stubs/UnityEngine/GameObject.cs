// Stand-in for UnityEngine's GameObject: a named object in the scene with a Transform and components,
// Unity 3 activation (active, SetActiveRecursively), lookups, Find over the loaded scene, and the
// deep copy that Object.Instantiate makes of an object tree, with the scenes' setup of the copy (Player.Setup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform mTransform;
		bool mActive = true;
		// Part of the loaded scene (not a loaded prefab asset).
		internal bool inScene;
		// A blank placeholder: it answers a lookup of a child or component it lacks with a new blank one.
		internal bool blank;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true, Player.building)
		{
		}

		internal GameObject(string name, bool inScene, bool blank)
		{
			this.name = name;
			this.inScene = inScene;
			this.blank = blank;
			mTransform = new Transform();
			mTransform.go = this;
			components.Add(mTransform);
			if (inScene)
				Player.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		// Unity 3: the object's own flag; its children keep theirs.
		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value)
					return;
				mActive = value;
				if (inScene && !destroyed)
					Player.ActiveChanged(this, value);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in mTransform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)Add(typeof(T), false);
		}

		// A component that stands for scene or prefab content: made by a lookup on a blank placeholder.
		internal Component LookupAdd(Type type)
		{
			return Add(type, true);
		}

		Component Add(Type type, bool content)
		{
			type = Placeholders.Concrete(type);
			if (type == null)
				return null;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (Own(req.type) == null)
					Add(req.type, content);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (Player.building)
				Player.AddedWhileBuilding(c);
			else if (content)
				Placeholders.Fill(c);
			if (inScene && c is MonoBehaviour)
				Player.Register((MonoBehaviour)c);
			return c;
		}

		internal Component Own(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		/// <summary>
		/// On a blank object, a missing component is created and returned. Unity's GetComponent
		/// returns null when the object has none.
		/// </summary>
		Component GetComponent(Type type)
		{
			Component c = Own(type);
			if (c == null && blank && !destroyed)
				c = LookupAdd(type);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			if (all.Length > 0)
				return all[0];
			return blank ? GetComponent<T>() : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (go.mActive || includeInactive)
				list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.mTransform.children)
				Collect(child.gameObject, includeInactive, list);
		}

		// Calls the named method on every script of this active object, as Unity's SendMessage.
		public void SendMessage(string methodName, object value)
		{
			if (!mActive || destroyed)
				return;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				mb.Call(methodName, value);
		}

		// An active object of the loaded scene by name, or by path ("A/B/C"; a leading '/' starts at a root).
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split(new char[] { '/' }, 2);
			foreach (GameObject root in Player.roots.ToArray())
			{
				GameObject go = FindIn(root, parts, fromRoot);
				if (go != null)
					return go;
			}
			return null;
		}

		static GameObject FindIn(GameObject go, string[] parts, bool rootOnly)
		{
			if (go.destroyed)
				return null;
			if (go.name == parts[0])
			{
				if (parts.Length == 1)
				{
					if (go.mActive)
						return go;
				}
				else
				{
					Transform t = go.mTransform.Find(parts[1]);
					if (t != null && t.gameObject.mActive)
						return t.gameObject;
				}
			}
			if (rootOnly)
				return null;
			foreach (Transform child in go.mTransform.children.ToArray())
			{
				GameObject found = FindIn(child.gameObject, parts, false);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Every shape except Sphere gets a BoxCollider plus a bare Renderer here. Unity instead
		/// gives Capsule and Cylinder a CapsuleCollider and Plane a MeshCollider, and adds a
		/// MeshFilter and MeshRenderer.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			if (type == PrimitiveType.Sphere)
				go.AddComponent<SphereCollider>();
			else
				go.AddComponent<BoxCollider>();
			go.AddComponent<Renderer>();
			return go;
		}

		internal override void DestroyNow()
		{
			if (destroyed)
				return;
			foreach (Transform child in mTransform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray())
			{
				c.destroyed = true;
				if (c is MonoBehaviour)
					Player.Unregister((MonoBehaviour)c);
			}
			mTransform.SetParentRaw(null);
			Player.roots.Remove(this);
			destroyed = true;
		}
	}

	// The deep copy behind Object.Instantiate: the object tree with its components and their serialized
	// field values; references into the copied tree point at the copies.
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject;
			if (original is Component)
				src = ((Component)original).gameObject;
			if ((object)src == null)
				return (object)original == null ? null : original.CloneAsset();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			copy.transform.localScale = src.transform.localScale;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(true))
				Player.Register(mb);
			Action<GameObject> setup;
			// A setup stored in Player.Setup under the source object's name runs on the copy.
			// Unity's Instantiate has no such step.
			if (Player.Setup.TryGetValue(src.name, out setup))
				setup(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true, src.blank);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null)
				go.transform.SetParentRaw(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
					continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f) || t.Assembly == typeof(Object).Assembly)
						if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
							f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		// Fields Unity keeps in a scene or prefab: public or [SerializeField], and not [NonSerialized].
		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null)
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list)
					n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}
	}
}
