// Stands in for Unity's Transform and RectTransform: a parent/child tree with local and world placement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] internal Vector3 localPos;
		[NonSerialized] internal Quaternion localRot = Quaternion.identity;
		[NonSerialized] internal Vector3 localScl = Vector3.one;

		public virtual Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRot * Vector3.Scale(localScl, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRot) * (p - localPosition);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public Transform parent { get { return parentT; } set { SetParent(value); } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			EngineLoop.ActiveChanged(gameObject, was);
		}

		/// <summary>
		/// A root always gives 0 and SetSiblingIndex leaves it in place, unlike Unity, which orders
		/// root objects within their scene too.
		/// </summary>
		public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			if (parentT == null) return;
			List<Transform> list = parentT.children;
			list.Remove(this);
			list.Insert(Mathf.Clamp(index, 0, list.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
	}

	public class RectTransform : Transform
	{
		[NonSerialized] internal Vector2 anchoredPos;
		[NonSerialized] internal Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);

		public Vector2 anchoredPosition { get { return anchoredPos; } set { anchoredPos = value; } }
		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(anchoredPos.x, anchoredPos.y, localPos.z); }
			set { anchoredPos = value; localPos.z = value.z; }
		}
		public Vector2 anchorMin { get { return min; } set { min = value; } }
		public Vector2 anchorMax { get { return max; } set { max = value; } }
		public Vector2 pivot { get { return piv; } set { piv = value; } }
		public Vector2 sizeDelta { get { return size; } set { size = value; } }

		public Vector2 offsetMin
		{
			get { return anchoredPos - Vector2.Scale(size, piv); }
			set { Vector2 d = value - offsetMin; size -= d; anchoredPos += Vector2.Scale(d, Vector2.one - piv); }
		}

		public Rect rect
		{
			get
			{
				Vector2 s = size + Vector2.Scale(max - min, ParentSize());
				return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
			}
		}

		Vector2 ParentSize()
		{
			var p = parentT as RectTransform;
			// A root or non-rect parent counts as size zero here, while in Unity a root canvas
			// takes its size from the screen.
			if (p == null) return Vector2.zero;
			Rect r = p.rect;
			return new Vector2(r.width, r.height);
		}

		// The point in the parent's rect that anchoredPosition is measured from.
		Vector2 AnchorReference()
		{
			var p = parentT as RectTransform;
			if (p == null) return Vector2.zero;
			Rect r = p.rect;
			Vector2 a = min + Vector2.Scale(max - min, piv);
			return new Vector2(r.x + a.x * r.width, r.y + a.y * r.height);
		}

		public override Vector3 localPosition
		{
			get { Vector2 v = AnchorReference() + anchoredPos; return new Vector3(v.x, v.y, localPos.z); }
			set { anchoredPos = (Vector2)value - AnchorReference(); localPos.z = value.z; }
		}
	}
}
