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
		public Vector3 localEulerAngles { get { return QMath.ToEuler(lrot); } set { lrot = QMath.Euler(value); } }
		public Vector3 eulerAngles { get { return QMath.ToEuler(rotation); } set { rotation = QMath.Euler(value); } }

		public Quaternion rotation
		{
			get { return parentT == null ? lrot : QMath.Mul(parentT.rotation, lrot); }
			set { lrot = QMath.Norm(parentT == null ? value : QMath.Mul(QMath.Inverse(parentT.rotation), value)); }
		}
		public Vector3 lossyScale
		{
			get { return parentT == null ? lscale : QMath.Scale(parentT.lossyScale, lscale); }
		}
		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = QMath.Rotate(lrot, QMath.Scale(lscale, p)) + lpos;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = QMath.Rotate(QMath.Inverse(lrot), p - lpos);
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return QMath.Rotate(rotation, d); }
		public Vector3 InverseTransformDirection(Vector3 d) { return QMath.Rotate(QMath.Inverse(rotation), d); }

		public Vector3 forward { get { return TransformDirection(new Vector3(0f, 0f, 1f)); } }
		public Vector3 up { get { return TransformDirection(new Vector3(0f, 1f, 0f)); } }
		public Vector3 right { get { return TransformDirection(new Vector3(1f, 0f, 0f)); } }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = QMath.Euler(eulers);
			if (relativeTo == Space.Self) lrot = QMath.Norm(QMath.Mul(lrot, q));
			else rotation = QMath.Mul(q, rotation);
		}
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) axis = TransformDirection(axis);
			rotation = QMath.Mul(QMath.AngleAxis(angle, axis), rotation);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = QMath.AngleAxis(angle, axis);
			position = point + QMath.Rotate(q, position - point);
			rotation = QMath.Mul(q, rotation);
		}
		public void LookAt(Transform target) { LookAt(target.position, new Vector3(0f, 1f, 0f)); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, new Vector3(0f, 1f, 0f)); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = QMath.LookRotation(worldPosition - position, worldUp); }
	}

	public enum Space { World, Self }

	// Quaternion arithmetic used by Transform and Camera (kept here so the engine does not depend
	// on which members the math stand-ins carry).
	internal static class QMath
	{
		internal static Quaternion Mul(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		internal static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		internal static Quaternion Norm(Quaternion q)
		{
			float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? new Quaternion(0f, 0f, 0f, 1f) : new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}
		internal static Vector3 Rotate(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
		internal static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			float m = (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			if (m < 1e-6f) return new Quaternion(0f, 0f, 0f, 1f);
			float h = degrees * (float)Math.PI / 360f, s = (float)Math.Sin(h) / m;
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}
		// Unity order: Z first, then X, then Y.
		internal static Quaternion Euler(Vector3 e)
		{
			return Mul(AngleAxis(e.y, new Vector3(0f, 1f, 0f)), Mul(AngleAxis(e.x, new Vector3(1f, 0f, 0f)), AngleAxis(e.z, new Vector3(0f, 0f, 1f))));
		}
		internal static Vector3 ToEuler(Quaternion q)
		{
			const float R = 180f / (float)Math.PI;
			float sx = 2f * (q.w * q.x - q.y * q.z);
			float x = Math.Abs(sx) >= 1f ? Math.Sign(sx) * 90f : (float)Math.Asin(sx) * R;
			float y = (float)Math.Atan2(2f * (q.w * q.y + q.x * q.z), 1f - 2f * (q.x * q.x + q.y * q.y)) * R;
			float z = (float)Math.Atan2(2f * (q.w * q.z + q.x * q.y), 1f - 2f * (q.x * q.x + q.z * q.z)) * R;
			return new Vector3(Wrap(x), Wrap(y), Wrap(z));
		}
		static float Wrap(float a) { a %= 360f; if (a < 0f) a += 360f; return Math.Abs(a - 360f) < 1e-4f || Math.Abs(a) < 1e-4f ? 0f : a; }
		internal static Quaternion LookRotation(Vector3 f, Vector3 up)
		{
			float m = (float)Math.Sqrt(f.x * f.x + f.y * f.y + f.z * f.z);
			if (m < 1e-6f) return new Quaternion(0f, 0f, 0f, 1f);
			float yaw = (float)Math.Atan2(f.x, f.z) * 180f / (float)Math.PI;
			float pitch = -(float)Math.Asin(f.y / m) * 180f / (float)Math.PI;
			return Euler(new Vector3(pitch, yaw, 0f));
		}
	}
}
