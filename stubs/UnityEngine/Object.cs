// Stand-in for UnityEngine's Object: names, Unity's null semantics (a destroyed object equals null),
// Destroy at the end of the frame, Instantiate as a deep copy, DontDestroyOnLoad.
namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool destroyed;
		internal bool keepOnLoad;

		public virtual string name
		{
			get { return mName; }
			set { mName = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public override bool Equals(object o)
		{
			return (o == null || o is Object) && this == (Object)o;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		// Takes effect at the end of the frame, or t seconds of game time later.
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null)
				Player.ScheduleDestroy(obj, t);
		}

		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.keepOnLoad = true;
			else if ((object)target != null)
				target.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}

		// A copy of an asset that isn't part of an object tree (texture, material, clip...).
		internal virtual Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.name = name + "(Clone)";
			o.keepOnLoad = false;
			return o;
		}
	}
}
