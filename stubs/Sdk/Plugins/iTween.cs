// Stand-in for the iTween plug-in's move and scale tweens: a tween is a component on its target
// that eases the position (world or local) or the local scale towards the given values over
// "time" seconds after "delay", then sends "oncomplete" (with "oncompleteparams") to
// "oncompletetarget". Keys are matched without regard to case, as the client spells them both ways.
// A new tween replaces a running one of the same kind on the same object. Loops are not kept:
// "looptype" is taken as none.

using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInExpo, easeOutExpo, easeInOutExpo,
	}

	private string m_Kind;
	private Hashtable m_Args;
	private float m_Delay;
	private float m_Time;
	private float m_Elapsed;
	private bool m_Started;
	private bool m_IsLocal;
	private EaseType m_Ease;
	private Vector3 m_From;
	private Vector3 m_To;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = true;
		}
	}

	private static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (target == null)
			return;
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.m_Kind == kind)
				running.Dispose();
		}
		// keys matched without regard to case, also when the caller built the table itself
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args)
			hash[e.Key] = e.Value;

		iTween tween = target.AddComponent<iTween>();
		tween.m_Kind = kind;
		tween.m_Args = hash;
		tween.m_Time = hash.Contains("time") ? Convert.ToSingle(hash["time"]) : 1f;
		tween.m_Delay = hash.Contains("delay") ? Convert.ToSingle(hash["delay"]) : 0f;
		tween.m_IsLocal = hash.Contains("islocal") && (bool)hash["islocal"];
		tween.m_Ease = EaseType.easeOutExpo;
		object ease = hash["easetype"];
		if (ease is EaseType)
			tween.m_Ease = (EaseType)ease;
		else if (ease is string)
			tween.m_Ease = (EaseType)Enum.Parse(typeof(EaseType), (string)ease, true);
	}

	/// <summary>
	/// Ends the tween at once: the component is gone at the end of the frame.
	/// </summary>
	private void Dispose()
	{
		m_Args = null;
		Destroy(this);
	}

	private Vector3 Current
	{
		get
		{
			if (m_Kind == "scale")
				return transform.localScale;
			return m_IsLocal ? transform.localPosition : transform.position;
		}
		set
		{
			if (m_Kind == "scale")
				transform.localScale = value;
			else if (m_IsLocal)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	/// <summary>
	/// The start values are read when the delay is over, as the plug-in does.
	/// </summary>
	private void Begin()
	{
		m_Started = true;
		m_From = Current;
		m_To = m_From;
		object whole = m_Args[m_Kind == "scale" ? "scale" : "position"];
		if (whole is Vector3)
			m_To = (Vector3)whole;
		else if (whole is Transform)
			m_To = m_Kind == "scale" ? ((Transform)whole).localScale : (m_IsLocal ? ((Transform)whole).localPosition : ((Transform)whole).position);
		if (m_Args.Contains("x")) m_To.x = Convert.ToSingle(m_Args["x"]);
		if (m_Args.Contains("y")) m_To.y = Convert.ToSingle(m_Args["y"]);
		if (m_Args.Contains("z")) m_To.z = Convert.ToSingle(m_Args["z"]);
	}

	private void Update()
	{
		if (m_Args == null)
			return;
		if (m_Delay > 0f)
		{
			m_Delay -= Time.deltaTime;
			if (m_Delay > 0f)
				return;
		}
		if (!m_Started)
			Begin();

		m_Elapsed += Time.deltaTime;
		float t = m_Time <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Time);
		Current = m_From + (m_To - m_From) * Ease(m_Ease, t);
		if (t < 1f)
			return;

		Hashtable args = m_Args;
		Dispose();
		Complete(args);
	}

	private void Complete(Hashtable args)
	{
		string method = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = args["oncompletetarget"] as GameObject;
		if (receiver == null)
			receiver = gameObject;
		if (args.Contains("oncompleteparams"))
			receiver.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else
			receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	private static float Ease(EaseType ease, float t)
	{
		if (ease == EaseType.linear)
			return t;
		int kind = ((int)ease - 1) % 3;        // 0 in, 1 out, 2 in-out
		int power = ((int)ease - 1) / 3 + 2;   // quad 2 .. quint 5, expo 6
		Func<float, float> easeIn = power == 6
			? (Func<float, float>)(x => x <= 0f ? 0f : Mathf.Pow(2f, 10f * x - 10f))
			: (x => Mathf.Pow(x, power));
		if (kind == 0)
			return easeIn(t);
		if (kind == 1)
			return 1f - easeIn(1f - t);
		return t < 0.5f ? easeIn(2f * t) / 2f : 1f - easeIn(2f - 2f * t) / 2f;
	}
}
