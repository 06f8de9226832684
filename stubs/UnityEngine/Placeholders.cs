// The placeholder rule that stands in for the scene and prefab content the project doesn't hold.
// Objects a scene builder makes, prefabs from Resources and what is made below are blank placeholders:
// a blank object answers a lookup of a child (Find, GetChild) or component (GetComponent, camera,
// collider...) it lacks with a new blank one. A component that stands for scene or prefab content
// (added by a scene builder, or made by such a lookup) gets its unassigned serialized fields (public or
// [SerializeField]) of any Object type filled: a single field with a blank object named after the field
// (a GameObject or component on a new blank child; a plain Object field, a prefab reference, with a
// blank prefab outside the scene; a texture, material... with a blank one), a list or array that is null or empty with ListSize
// blank items. The blank components made for fields are filled the same way, one level further; a field
// whose type is a component already being filled on the way gets that component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Placeholders
	{
		// Enough items for the highest constant index the code reads (NewbieGuidDisableBtnList[56]).
		public const int ListSize = 57;
		const int Depth = 2;

		static readonly List<Component> chain = new List<Component>();

		// The type to make for a lookup of this type (a Collider is made as a BoxCollider); null if none.
		public static Type Concrete(Type type)
		{
			if (type == typeof(Collider))
				return typeof(BoxCollider);
			return type.IsAbstract || type.IsInterface || type.ContainsGenericParameters ? null : type;
		}

		// A loaded asset the project doesn't hold: a prefab (blank GameObject outside the scene), a
		// component on one, or a plain asset object.
		public static Object Asset(Type type, string name)
		{
			if (type == typeof(Object) || type == typeof(GameObject))
				return AddContent(new GameObject(name, false, true));
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = AddContent(new GameObject(name, false, true));
				return go.LookupAdd(type);
			}
			Type t = Concrete(type);
			if (t == null)
				return null;
			Object o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		public static void Fill(Component c)
		{
			if (chain.Count >= Depth || chain.Contains(c))
				return;
			chain.Add(c);
			try
			{
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Cloner.Serialized(f) && !f.IsInitOnly && !Player.Unset.Contains(t.Name + "." + f.Name))
							FillField(c, f);
			}
			finally
			{
				chain.Remove(c);
			}
		}

		static void FillField(Component c, FieldInfo f)
		{
			Type ft = f.FieldType;
			object v = f.GetValue(c);
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if ((object)v == null)
					f.SetValue(c, Blank(ft, f.Name, c));
				return;
			}
			Type elem = ft.IsArray ? ft.GetElementType() : (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null);
			if (elem == null || !typeof(Object).IsAssignableFrom(elem) || (v != null && ((ICollection)v).Count > 0))
				return;
			if (ft.IsArray)
			{
				Array a = Array.CreateInstance(elem, ListSize);
				for (int i = 0; i < ListSize; i++)
					a.SetValue(Blank(elem, f.Name + i, c), i);
				f.SetValue(c, a);
			}
			else
			{
				IList list = (IList)(v ?? Activator.CreateInstance(ft));
				for (int i = 0; i < ListSize; i++)
					list.Add(Blank(elem, f.Name + i, c));
				f.SetValue(c, list);
			}
		}

		// Gives a new blank object the blank children that Player.Content names for it, and the scripts
		// that Player.Scripts names.
		internal static GameObject AddContent(GameObject go)
		{
			Type[] scripts;
			if (Player.Scripts.TryGetValue(go.name, out scripts))
				foreach (Type t in scripts)
					go.LookupAdd(t);
			string[] children;
			if (Player.Content.TryGetValue(go.name, out children) || Player.Content.TryGetValue(go.name.TrimEnd("0123456789".ToCharArray()), out children))
				foreach (string child in children)
					go.transform.Find(child);
			return go;
		}

		static Object Blank(Type type, string name, Component owner)
		{
			bool component = typeof(Component).IsAssignableFrom(type);
			if (component)
				foreach (Component on in chain)
					if (type.IsInstanceOfType(on) && !(on is Transform))
						return on;
			if (!component && type != typeof(GameObject))
				return Asset(type, name);
			GameObject go = new GameObject(name, owner.gameObject.inScene, true);
			go.layer = owner.gameObject.layer;
			go.transform.SetParentRaw(owner.transform);
			AddContent(go);
			if (type == typeof(GameObject))
				return go;
			if (type == typeof(Transform))
				return go.transform;
			return go.LookupAdd(type);
		}
	}
}
