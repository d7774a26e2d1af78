// Stand-in for the NGUI kit's NGUITools: helpers that work on the object tree (children, layers,
// colliders sized to the widgets below an object).
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// Sets the layer of the object and of everything below it.
	/// </summary>
	static public void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;

		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			SetLayer(t.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// The first component of type T on the object or on one of its parents, or null.
	/// </summary>
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;

		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.gameObject.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	/// <summary>
	/// Gives the object a box collider that covers the widgets on it and below it.
	/// </summary>
	static public BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;

		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();

		Vector3 min, max;
		if (CalculateBounds(go.transform, out min, out max))
		{
			box.center = (min + max) * 0.5f;
			box.size = new Vector3(max.x - min.x, max.y - min.y, 0f);
		}
		return box;
	}

	static public void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	/// <summary>
	/// Instantiates the prefab under the parent with an identity local transform and the parent's
	/// layer.
	/// </summary>
	static public GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;

		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Adds a child object holding a sprite of the atlas, drawn above the widgets already below
	/// the parent.
	/// </summary>
	static public UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
		{
			depth = Mathf.Max(depth, w.depth + 1);
		}

		GameObject child = new GameObject("Sprite");
		Transform t = child.transform;
		t.parent = go.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = new Vector3(100f, 100f, 1f);
		child.layer = go.layer;

		UISprite sprite = child.AddComponent<UISprite>();
		sprite.depth = depth;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The point p of t's local space expressed in root's local space (root must be above t).
	/// </summary>
	static internal Vector3 ToRoot(Transform t, Transform root, Vector3 p)
	{
		for (; t != null && t != root; t = t.parent)
		{
			Vector3 s = t.localScale;
			p = t.localRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z) + t.localPosition;
		}
		return p;
	}

	/// <summary>
	/// The box around the active widgets on root and below it, in root's local space. False when
	/// there are none.
	/// </summary>
	static internal bool CalculateBounds(Transform root, out Vector3 min, out Vector3 max)
	{
		min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		bool found = false;

		foreach (UIWidget w in root.gameObject.GetComponentsInChildren<UIWidget>())
		{
			Vector3 size = w.relativeSize;
			Vector2 po = w.pivotOffset;
			float x0 = -po.x * size.x;
			float y1 = po.y * size.y;

			for (int c = 0; c < 4; ++c)
			{
				Vector3 corner = new Vector3((c & 1) == 0 ? x0 : x0 + size.x, (c & 2) == 0 ? y1 : y1 - size.y, 0f);
				Vector3 p = ToRoot(w.transform, root, corner);
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
			found = true;
		}

		if (!found)
		{
			min = Vector3.zero;
			max = Vector3.zero;
		}
		return found;
	}
}
