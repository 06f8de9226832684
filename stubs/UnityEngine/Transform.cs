// Stand-in for UnityEngine's Transform: the hierarchy (parent, children, Find by name or path) and
// local vs world position, rotation and scale through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 mPos;
		Quaternion mRot = Quaternion.identity;
		Vector3 mScale = Vector3.one;
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentRaw(value);
				position = p;
				rotation = r;
				Vector3 ps = mParent == null ? Vector3.one : mParent.lossyScale;
				mScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		// Changes the parent and keeps the local values.
		internal void SetParentRaw(Transform value)
		{
			if (mParent == value)
				return;
			if (mParent != null)
				mParent.children.Remove(this);
			else
				Player.roots.Remove(go);
			mParent = value;
			if (value != null)
				value.children.Add(this);
			else if (go.inScene && !go.destroyed)
				Player.roots.Add(go);
		}

		internal Transform root
		{
			get { return mParent == null ? this : mParent.root; }
		}

		public Vector3 localPosition
		{
			get { return mPos; }
			set { mPos = value; }
		}

		public Quaternion localRotation
		{
			get { return mRot; }
			set { mRot = value; }
		}

		public Vector3 localScale
		{
			get { return mScale; }
			set { mScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return mRot.eulerAngles; }
			set { mRot = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return mParent == null ? mPos : mParent.TransformPoint(mPos); }
			set { mPos = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mRot : mParent.rotation * mRot; }
			set { mRot = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 lossyScale
		{
			get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mPos + mRot * Vector3.Scale(mScale, p);
			return mParent == null ? v : mParent.TransformPoint(v);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (mParent != null)
				p = mParent.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(mRot) * (p - mPos);
			return new Vector3(Div(v.x, mScale.x), Div(v.y, mScale.y), Div(v.z, mScale.z));
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		// On a blank placeholder, a missing index is answered with new blank children.
		public Transform GetChild(int index)
		{
			while (go.blank && index >= children.Count && index >= 0)
				NewBlankChild("Child" + children.Count);
			if (index < 0 || index >= children.Count)
				throw new System.ArgumentOutOfRangeException("index", "Transform child out of bounds");
			return children[index];
		}

		// A child by name, or a descendant by path "a/b/c"; a blank placeholder answers a missing one with a new blank child.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part && !c.go.destroyed)
					{
						next = c;
						break;
					}
				if (next == null && t.go.blank && !t.go.destroyed)
					next = t.NewBlankChild(part);
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		Transform NewBlankChild(string name)
		{
			GameObject child = new GameObject(name, go.inScene, true);
			child.layer = go.layer;
			child.transform.SetParentRaw(this);
			return Placeholders.AddContent(child).transform;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			mRot = mRot * Quaternion.Euler(eulerAngles);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		// Moves along the object's own axes, as Unity's default Space.Self.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public IEnumerator GetEnumerator()
		{
			// Children are copied to an array before enumeration, so reparenting or destroying
			// children inside a foreach neither skips nor repeats any of them, unlike Unity, whose
			// enumerator reads the live children by index.
			return children.ToArray().GetEnumerator();
		}
	}
}
