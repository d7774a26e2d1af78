// Stand-in for the engine's player loop (internal): every live GameObject, MonoBehaviour and coroutine, the
// messages sent by reflection as the engine sends them (an exception in one is logged and the frame goes
// on), destruction at the end of the frame and the change of scene that Application.LoadLevel asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Object> s_ToDestroy = new List<Object>();
		internal static string s_PendingLevel, s_LoadedLevelName = "";
		internal static bool s_Quit;
		static List<string> s_Levels = new List<string>();
		static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Roots()
		{
			return s_Objects.Where(go => go.transform.parent == null);
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
			{
				try
				{
					return a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					return e.Types.Where(t => t != null).ToArray();
				}
			}).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		static MethodInfo Method(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo method))
				return method;
			for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
			return s_Methods[(type, name)] = method;
		}

		// Calls a method by name with no argument or with the one given; what it throws is logged.
		internal static object Call(MonoBehaviour behaviour, string name, object value, out bool found)
		{
			MethodInfo method = Method(behaviour.GetType(), name);
			found = method != null;
			if (method == null)
				return null;
			try
			{
				return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// An engine message; one that returns an IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
		static void Message(MonoBehaviour behaviour, string name)
		{
			if (Call(behaviour, name, null, out bool found) is IEnumerator routine)
				behaviour.Begin(routine, null);
		}

		internal static bool Send(IEnumerable<GameObject> targets, string name, object value)
		{
			bool found = false;
			foreach (GameObject go in targets.Where(go => go.activeInHierarchy).ToList())
				foreach (MonoBehaviour behaviour in go.m_Components.OfType<MonoBehaviour>().ToList())
					if (!behaviour.m_Destroyed)
					{
						Call(behaviour, name, value, out bool one);
						found |= one;
					}
			return found;
		}

		static bool Live(MonoBehaviour b)
		{
			return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Awake, then OnEnable: as AddComponent or activation does in an active tree.
		internal static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Message(behaviour, "Awake");
			}
			if (!behaviour.m_Destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				Message(behaviour, "OnEnable");
		}

		internal static void Enable(MonoBehaviour behaviour, bool on)
		{
			if (on)
				Wake(behaviour);
			else if (behaviour.m_Awoken)
				Message(behaviour, "OnDisable");
		}

		// The tree under go became active (on) or inactive: Awake/OnEnable or OnDisable, and its coroutines end.
		internal static void Activate(GameObject go, bool on)
		{
			foreach (MonoBehaviour behaviour in go.m_Components.OfType<MonoBehaviour>().ToList())
			{
				if (behaviour.m_Destroyed)
					continue;
				if (on)
					Wake(behaviour);
				else
				{
					Stop(behaviour);
					if (behaviour.enabled && behaviour.m_Awoken)
						Message(behaviour, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToList())
				if (child.gameObject.m_ActiveSelf)
					Activate(child.gameObject, on);
		}

		static void Stop(MonoBehaviour behaviour)
		{
			foreach (Coroutine c in s_Coroutines)
				if (c.m_Owner == behaviour)
					c.m_Done = true;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.Skip(1).ToList())
					DestroyNow(c);
				go.transform.SetParentLocal(null);
				go.transform.m_Destroyed = true;
				s_Objects.Remove(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour behaviour)
				{
					Stop(behaviour);
					if (behaviour.m_Awoken && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
						Message(behaviour, "OnDisable");
					if (behaviour.m_Awoken)
						Message(behaviour, "OnDestroy");
					s_Behaviours.Remove(behaviour);
				}
				component.gameObject.m_Components.Remove(component);
			}
			obj.m_Destroyed = true;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToList())
				if (c.Ready(endOfFrame))
					c.Resume();
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static void Each(string message, Func<MonoBehaviour, bool> which)
		{
			foreach (MonoBehaviour behaviour in s_Behaviours.ToList())
				if (Live(behaviour) && which(behaviour))
					Message(behaviour, message);
		}

		internal static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			if (s_PendingLevel != null)
				LoadLevel();
			Input.BeginFrame();
			Each("Start", b => !b.m_Started && (b.m_Started = true)); // marked before the call, as Start runs once
			Each("Update", b => b.m_Started);
			StepCoroutines(false);
			Each("LateUpdate", b => b.m_Started);
			StepCoroutines(true);
			DestroyPending();
		}

		static void DestroyPending()
		{
			while (s_ToDestroy.Count > 0)
			{
				Object obj = s_ToDestroy[0];
				s_ToDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		// Ends the scene's objects but those kept by DontDestroyOnLoad, then has the host set up the next.
		static void LoadLevel()
		{
			string level = s_PendingLevel;
			s_PendingLevel = null;
			DestroyPending();
			foreach (GameObject go in Roots().ToList())
				if (!go.m_KeepOnLoad)
					DestroyNow(go);
			s_LoadedLevelName = level;
			if (!s_Levels.Contains(level))
				s_Levels.Add(level);
			try
			{
				Host.sceneLoader?.Invoke(level);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			foreach (MonoBehaviour behaviour in s_Behaviours.ToList())
				if (Live(behaviour))
					Call(behaviour, "OnLevelWasLoaded", s_Levels.IndexOf(level), out bool found);
		}

		internal static void Quit()
		{
			Each("OnApplicationQuit", b => true);
		}
	}
}
