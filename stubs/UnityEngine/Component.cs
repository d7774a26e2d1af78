// Stand-in for the engine's Component, Behaviour and MonoBehaviour: parts of a GameObject. MonoBehaviour gets
// the engine's messages from World and runs coroutines, Invoke and SendMessage by reflection.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.BroadcastMessage(methodName, parameter, options);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (this is MonoBehaviour behaviour && !m_Destroyed && gameObject.activeInHierarchy)
					World.Enable(behaviour, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Begin(routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object routine = World.Call(this, methodName, value, out bool found);
			if (!found)
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return routine is IEnumerator e ? Begin(e, methodName) : null;
		}

		internal Coroutine Begin(IEnumerator routine, string name)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + this.name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine, name);
			World.s_Coroutines.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in World.s_Coroutines.Where(c => c.m_Owner == this && c.m_Name == methodName))
				c.m_Done = true;
		}

		/// <summary>
		/// Invokes run as coroutines of this behaviour whose names start with "\0", so in this stub
		/// this also cancels pending Invoke and InvokeRepeating calls, unlike Unity, where
		/// StopAllCoroutines leaves them and only CancelInvoke stops them.
		/// </summary>
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in World.s_Coroutines.Where(c => c.m_Owner == this))
				c.m_Done = true;
		}

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Begin(Invoking(methodName, time, repeatRate), "\0" + methodName);
		}

		IEnumerator Invoking(string methodName, float time, float repeatRate)
		{
			for (float wait = time; wait >= 0f; wait = repeatRate)
			{
				yield return new WaitForSeconds(wait);
				// A method name that is not found is passed over without a message in this stub,
				// where Unity logs an error that the method couldn't be called.
				World.Call(this, methodName, null, out bool found);
			}
		}

		public void CancelInvoke()
		{
			foreach (Coroutine c in World.s_Coroutines.Where(c => c.m_Owner == this && c.m_Name != null && c.m_Name.StartsWith("\0")))
				c.m_Done = true;
		}

		public void CancelInvoke(string methodName)
		{
			StopCoroutine("\0" + methodName);
		}
	}
}
