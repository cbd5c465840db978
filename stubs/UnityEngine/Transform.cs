// Stand-in for Unity's Transform and RectTransform: the hierarchy, local and world position,
// rotation and scale, and the anchored layout values the project's UI code reads and sets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public void SetAsLastSibling() { if (_parent != null) { _parent.children.Remove(this); _parent.children.Add(this); } }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			SetParentRaw(p);
			if (worldPositionStays) position = world;
			gameObject.Activated(null);
		}
		internal void SetParentRaw(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}
		internal void MoveTo(Transform t)
		{
			t.localPosition = localPosition;
			t.localScale = localScale;
			t.localRotation = localRotation;
			Transform p = _parent;
			if (p != null) { int i = p.children.IndexOf(this); p.children[i] = t; t._parent = p; _parent = null; }
			foreach (Transform c in children) { c._parent = t; t.children.Add(c); }
			children.Clear();
		}
		internal virtual void CopyTo(Transform t)
		{
			t.localPosition = localPosition;
			t.localScale = localScale;
			t.localRotation = localRotation;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			// This assigns localRotation directly, so under a rotated parent the resulting world
			// rotation differs from the value given, unlike Unity, which converts from world
			// space.
			set { localRotation = value; }
		}
		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Quaternion r = rotation;
			Vector3 d = new Quaternion(-r.x, -r.y, -r.z, r.w) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis { Horizontal, Vertical }
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition
		{
			// This is read straight from localPosition with no anchor offset, which Unity applies
			// when the anchors are not at the parent's pivot.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		Vector2 ParentSize
		{
			get { RectTransform p = parent as RectTransform; return p == null ? Vector2.zero : p.rect.size; }
		}
		public Rect rect
		{
			get
			{
				Vector2 ps = ParentSize;
				Vector2 size = new Vector2(sizeDelta.x + (anchorMax.x - anchorMin.x) * ps.x, sizeDelta.y + (anchorMax.y - anchorMin.y) * ps.y);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 ps = ParentSize;
			if (axis == Axis.Horizontal) sizeDelta.x = size - (anchorMax.x - anchorMin.x) * ps.x;
			else sizeDelta.y = size - (anchorMax.y - anchorMin.y) * ps.y;
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				Vector2 d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				Vector2 d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}
		internal override void CopyTo(Transform t)
		{
			base.CopyTo(t);
			RectTransform r = t as RectTransform;
			if (r == null) return;
			r.anchorMin = anchorMin; r.anchorMax = anchorMax; r.pivot = pivot; r.sizeDelta = sizeDelta;
		}
	}
}
