// Stand-in for the Unity engine: Transform (local and world placement through the parent chain, children)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World }

	public class Transform : Component, IEnumerable {
		internal Transform up;
		internal List<Transform> kids = new List<Transform>();
		internal Transform () { localScale = Vector3.one; localRotation = Quaternion.identity; }
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; }
		public Vector3 position {
			get { return up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = up == null ? value : up.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 TransformPoint (Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return up == null ? p : up.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint (Vector3 p) {
			if (up != null) p = up.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
		public Transform parent {
			get { return up; }
			// World position and rotation are kept, but localScale stays as it was, unlike Unity,
			// which also adjusts it so the world scale holds.
			set {
				if ((object)value == up) return;
				Vector3 p = position; Quaternion r = rotation;
				var was = Host.LiveStates(gameObject);
				if (up != null) up.kids.Remove(this);
				up = value;
				if (value != null) value.kids.Add(this);
				position = p; rotation = r;
				Host.Changed(was);
			}
		}
		public Transform root { get { return up == null ? this : up.root; } }
		public Transform FindChild (string name) {
			Transform t = this;
			foreach (string n in name.Split('/')) if ((t = t.kids.Find(k => k.name == n)) == null) return null;
			return t;
		}
		public void Rotate (Vector3 axis, float angle, Space relativeTo) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
		public IEnumerator GetEnumerator () { return kids.ToArray().GetEnumerator(); }
	}
}
