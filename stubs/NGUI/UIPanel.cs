// Stand-in for the NGUI kit's panels and layout: UIRoot, UIAnchor, UICamera, UIPanel, the
// draggable (scrolling) panel with SpringPanel and UICenterOnChild, and UIGrid. Panels hold their
// clipping and alpha; scrolling moves the panel's transform and shifts its clip range back, as the
// kit does. Also the kit's local extra UIDraggablePanel.onSpringBackFinished.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
	}

	public Scaling scalingStyle = Scaling.PixelPerfect;

	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		Top,
		Center,
	}

	public Side side = Side.Center;
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	/// <summary>
	/// The touch or mouse being handled now; null outside event handling.
	/// </summary>
	static public MouseOrTouch currentTouch = null;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// The visible area in the panel's local space: centre x, y and size z, w. A zero size does
	/// not clip.
	/// </summary>
	public Vector4 clipRange = Vector4.zero;

	public bool widgetsAreStatic = false;

	float m_Alpha = 1f;

	public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }

	/// <summary>
	/// Rebuilds the panel's draw calls; the stand-in draws nothing, so there is nothing to rebuild.
	/// </summary>
	public void Refresh()
	{
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public enum DragEffect
	{
		Momentum,
		MomentumAndSpring,
	}

	public delegate void OnDragFinished();

	public DragEffect dragEffect = DragEffect.MomentumAndSpring;

	public OnDragFinished onDragFinished;

	/// <summary>
	/// Called when the spring that pulls the panel back inside its bounds comes to rest.
	/// </summary>
	public SpringPanel.OnFinished onSpringBackFinished;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>
	/// Moves the contents by relative, keeping the clip range over the same area of the screen.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;

		UIPanel p = panel;
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= relative.x;
			cr.y -= relative.y;
			p.clipRange = cr;
		}
	}

	/// <summary>
	/// Pulls the contents back inside the clip range (or over all of it, when larger), springing
	/// there unless instant or dragEffect is Momentum. True when they had to move.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		Vector3 min, max;
		if (p == null || p.clipRange.z <= 0f || p.clipRange.w <= 0f || !NGUITools.CalculateBounds(transform, out min, out max)) return false;

		Vector4 cr = p.clipRange;
		Vector2 offset = new Vector2(Constrain(min.x, max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f),
									 Constrain(min.y, max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f));
		if (offset.magnitude <= 0.001f) return false;

		Vector3 move = new Vector3(offset.x, offset.y, 0f);
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
		{
			SpringPanel.Begin(gameObject, transform.localPosition + move, 13f).onFinished = onSpringBackFinished;
		}
		else
		{
			MoveRelative(move);
		}
		return true;
	}

	/// <summary>
	/// The move that keeps the content span [min, max] inside the area [areaMin, areaMax], or, when
	/// the content is the larger, makes it cover the area.
	/// </summary>
	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		float extra = (max - min) - (areaMax - areaMin);
		if (extra > 0f)
		{
			areaMin -= extra;
			areaMax += extra;
		}
		if (min < areaMin) return areaMin - min;
		if (max > areaMax) return areaMax - max;
		return 0f;
	}

	/// <summary>
	/// Scrolls to the top left.
	/// </summary>
	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	/// <summary>
	/// Scrolls so the clip range sits at x of the way from the left to the right end of the contents
	/// and y of the way from the top to the bottom. There are no scroll bars, so updateScrollbars
	/// changes nothing.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		Vector3 min, max;
		if (p == null || !NGUITools.CalculateBounds(transform, out min, out max)) return;
		if (min.x == max.x || min.y == max.y) return;

		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;

		Vector4 cr = p.clipRange;
		float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
		float ox = Mathf.Lerp(min.x + hx, max.x - hx, x);
		float oy = Mathf.Lerp(max.y - hy, min.y + hy, y);
		MoveRelative(new Vector3(cr.x - ox, cr.y - oy, 0f));
	}

	/// <summary>
	/// A press on the contents stops the spring; the release pulls them back inside and reports
	/// the drag finished.
	/// </summary>
	public void Press(bool pressed)
	{
		if (pressed)
		{
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
			return;
		}

		RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	public void Drag(Vector2 delta)
	{
		MoveRelative(new Vector3(delta.x, delta.y, 0f));
	}
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnPress(bool pressed)
	{
		if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
	}
}

/// <summary>
/// Moves a panel's transform to target a little more each frame (clip range shifted back, as
/// MoveRelative does), then turns itself off and calls onFinished. Runs in real time, so a paused
/// game still scrolls.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;

	public float strength = 10f;

	public OnFinished onFinished;

	float m_Threshold;
	float m_LastTime = -1f;

	protected void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (m_LastTime < 0f) ? 0f : Mathf.Min(now - m_LastTime, 1f);
		m_LastTime = now;

		Vector3 before = transform.localPosition;
		if (m_Threshold == 0f) m_Threshold = (target - before).magnitude * 0.005f;

		float f = 1f - (float)System.Math.Exp(-strength * delta);
		Vector3 after = before + (target - before) * f;

		bool finished = false;
		if ((after - target).magnitude <= m_Threshold)
		{
			after = target;
			finished = true;
			enabled = false;
		}

		transform.localPosition = after;

		UIPanel p = GetComponent<UIPanel>();
		if (p != null)
		{
			Vector4 cr = p.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			p.clipRange = cr;
		}

		if (finished && onFinished != null) onFinished();
	}

	static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();

		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.m_Threshold = 0f;
		sp.m_LastTime = -1f;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Springs the draggable panel above it so that the child of this object nearest the centre of
/// the clip range comes to the centre.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		UIPanel p = (drag != null) ? drag.panel : null;
		if (p == null) return;

		Transform dt = p.transform;
		Vector3 center = new Vector3(p.clipRange.x, p.clipRange.y, 0f);
		Vector3 offset = Vector3.zero;
		float best = float.MaxValue;

		for (int i = 0; i < transform.childCount; ++i)
		{
			Vector3 d = NGUITools.ToRoot(transform.GetChild(i), dt, Vector3.zero) - center;
			d.z = 0f;
			if (d.sqrMagnitude < best)
			{
				best = d.sqrMagnitude;
				offset = d;
			}
		}

		if (best < float.MaxValue)
		{
			SpringPanel.Begin(drag.gameObject, dt.localPosition - offset, 8f).onFinished = onFinished;
		}
	}
}

/// <summary>
/// Lays out its active children in cells of cellWidth by cellHeight, left to right then downwards,
/// maxPerLine to a row (0: one row).
/// </summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 0;

	public float cellWidth = 200f;

	public float cellHeight = 200f;

	void Start()
	{
		Reposition();
	}

	public void Reposition()
	{
		int x = 0, y = 0;

		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;

			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
