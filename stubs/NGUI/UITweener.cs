// Stand-in for the NGUI kit's tweens: UITweener and TweenAlpha, TweenPosition, TweenScale. A
// playing tween moves its value from 'from' to 'to' over duration seconds of real time (a paused
// game still tweens), then calls onFinished and callWhenFinished on eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public float duration = 1f;

	public OnFinished onFinished;

	public GameObject eventReceiver;

	public string callWhenFinished;

	float m_Factor;
	float m_AmountPerDelta = 1f;
	float m_LastTime = -1f;

	protected void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (m_LastTime < 0f) ? 0f : now - m_LastTime;
		m_LastTime = now;

		m_Factor += ((duration > 0f) ? m_AmountPerDelta / duration : m_AmountPerDelta * 1000f) * delta;

		if (m_Factor > 1f || m_Factor < 0f)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			OnUpdate(m_Factor);
			enabled = false;

			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			OnUpdate(m_Factor);
		}
	}

	/// <summary>
	/// Plays towards 'to' (forward) or back towards 'from'.
	/// </summary>
	public void Play(bool forward)
	{
		m_AmountPerDelta = forward ? 1f : -1f;
		m_LastTime = -1f;
		enabled = true;
	}

	/// <summary>
	/// Goes back to the start of the current direction and shows it.
	/// </summary>
	public void Reset()
	{
		m_Factor = (m_AmountPerDelta < 0f) ? 1f : 0f;
		m_LastTime = -1f;
		OnUpdate(m_Factor);
	}

	/// <summary>
	/// Plays in the other direction from where it is.
	/// </summary>
	public void Toggle()
	{
		Play(m_Factor <= 0f);
	}

	/// <summary>
	/// Sets the tweened value for factor 0 (from) to 1 (to).
	/// </summary>
	protected abstract void OnUpdate(float factor);

	static protected T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		comp.duration = duration;
		comp.m_Factor = 0f;
		comp.m_AmountPerDelta = 1f;
		comp.m_LastTime = -1f;
		comp.onFinished = null;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>
/// Tweens the alpha of the widget on its object, or else of the panel.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;

	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float a = Mathf.Lerp(from, to, factor);

		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = a;
			return;
		}

		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = a;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;

	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	/// <summary>
	/// Tweens the object's scale from where it is to scale over duration seconds.
	/// </summary>
	static public TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;

		if (duration <= 0f)
		{
			comp.OnUpdate(1f);
			comp.enabled = false;
		}
		return comp;
	}
}
