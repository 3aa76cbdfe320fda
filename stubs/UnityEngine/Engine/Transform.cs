// Stand-in for UnityEngine.Transform (Unity 4 engine API): parent/children hierarchy with local
// position, rotation and scale; world values are composed through the parents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lpos, lscale = new Vector3(1f, 1f, 1f);
		Quaternion lrot = new Quaternion(0f, 0f, 0f, 1f);

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		internal bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

		void SetParent(Transform p)
		{
			if (p == parentT || p != null && p.IsChildOf(this)) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			position = wp; rotation = wr;
			Vector3 ps = p == null ? new Vector3(1f, 1f, 1f) : p.lossyScale;
			lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			Runtime.ActivityChanged(go, was);
		}
		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part && !c.destroyed) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = QMath.Norm(value); } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		/// <summary>
		/// Both Euler properties can only be set in this stub; Unity also lets them be read back as
		/// angles in degrees.
		/// </summary>
		public Vector3 localEulerAngles { set { lrot = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }

		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = QMath.Norm(parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value); }
		}
		public Vector3 lossyScale
		{
			// Multiplies the local scales down the parent chain axis by axis and ignores rotation,
			// so under a rotated, non-uniformly scaled parent it can differ from Unity's
			// lossyScale.
			get { return parentT == null ? lscale : QMath.Scale(parentT.lossyScale, lscale); }
		}
		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lrot * QMath.Scale(lscale, p) + lpos;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(lrot) * (p - lpos);
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public Vector3 forward { get { return TransformDirection(new Vector3(0f, 0f, 1f)); } }
		public Vector3 up { get { return TransformDirection(new Vector3(0f, 1f, 0f)); } }
		public Vector3 right { get { return TransformDirection(new Vector3(1f, 0f, 0f)); } }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) lrot = QMath.Norm(lrot * q);
			else rotation = q * rotation;
		}
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) axis = TransformDirection(axis);
			rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0f, 1f, 0f)); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }
	}

	public enum Space { World, Self }

	// Per-axis scale and normalising, used by Transform.
	internal static class QMath
	{
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Quaternion Norm(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? Quaternion.identity : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
	}
}
