// Stand-in for the engine's Transform: local position, rotation and scale under a parent, the world values
// worked out through the parents, the children in order and Find by path ("a/b/c").
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] Transform m_Parent;
		[NonSerialized] internal List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// Internal here; in Unity scripts can read lossyScale.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		internal Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return m_Parent == null ? p : m_Parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			return Vector3.Scale(Vector3.Inverse(m_LocalScale), Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition));
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.InverseTRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
				return m_Parent == null ? local : Matrix4x4.Multiply(local, m_Parent.worldToLocalMatrix);
			}
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		// Setting the parent keeps the world position, rotation and scale, as the engine does.
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (value == m_Parent)
					return;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				SetParentLocal(value);
				position = p;
				rotation = r;
				m_LocalScale = value == null ? s : Vector3.Scale(s, Vector3.Inverse(value.lossyScale));
				if (was != gameObject.activeInHierarchy)
					World.Activate(gameObject, !was);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent = value;
			value?.m_Children.Add(this);
		}

		/// <summary>
		/// Internal here; in Unity root is public.
		/// </summary>
		internal Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public int childCount { get { return m_Children.Count; } }

		public int GetChildCount()
		{
			return m_Children.Count;
		}

		public Transform GetChild(int index)
		{
			return m_Children[index];
		}

		public Transform Find(string name)
		{
			return FindPath(name, false);
		}

		public Transform FindChild(string name)
		{
			return FindPath(name, false);
		}

		// The first segment names this transform when fromSelf is set, else one of its children.
		internal Transform FindPath(string path, bool fromSelf)
		{
			if (fromSelf)
			{
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				return first != name ? null : slash < 0 ? this : FindPath(path.Substring(slash + 1), false);
			}
			foreach (Transform child in m_Children)
				if (child.FindPath(path, true) is Transform found)
					return found;
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(m_Children).GetEnumerator();
		}
	}
}
