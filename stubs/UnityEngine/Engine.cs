// Stand-in for the Unity engine's player loop (not the engine itself): behaviours get Awake when
// added, Start before their first Update, then Update, coroutines and OnGUI each frame; destroyed
// objects go at the end of the frame. The player calls Frame(), MouseDown() and MouseUp().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<(Object target, float time)> destroyQueue = new List<(Object, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static int frame;
		static GameObject mouseTarget;
		static bool mouseDownPending, mouseUpPending;

		// Clears the scene, so that a test can build a new one in the same process.
		public static void Reset()
		{
			roots.Clear(); destroyQueue.Clear(); coroutines.Clear(); started.Clear();
			Time.time = (float)clock.Elapsed.TotalSeconds;
		}

		// A prefab is kept out of the scene: lookups don't see it, Instantiate copies it in.
		public static GameObject MakePrefab(GameObject g) { roots.Remove(g); return g; }

		public static IEnumerable<GameObject> Walk(GameObject g, bool includeInactive)
		{
			if (!includeInactive && !g.activeInHierarchy) yield break;
			yield return g;
			foreach (Transform child in g.transform.children.ToList())
				foreach (GameObject d in Walk(child.gameObject, includeInactive)) yield return d;
		}
		public static IEnumerable<GameObject> SceneObjects(bool includeInactive) { return roots.ToList().SelectMany(r => Walk(r, includeInactive)); }

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (; type != null && type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
		}

		// Calls a behaviour's message (Awake, Start, Update, OnGUI, OnMouseUp...) if it has one;
		// an exception is logged and the frame goes on, as in the engine.
		internal static void Call(MonoBehaviour b, string message)
		{
			if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(b.GetType(), message)] = m;
			}
			if (m == null) return;
			try { object result = m.Invoke(b, null); if (result is IEnumerator routine) b.StartCoroutine(routine); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		public static void MouseDown(GameObject target, Vector3 position) { mouseTarget = target; Input.mousePosition = position; mouseDownPending = true; }
		public static void MouseUp(Vector3 position) { Input.mousePosition = position; mouseUpPending = true; }

		public static void Frame()
		{
			frame++;
			float now = (float)clock.Elapsed.TotalSeconds;
			Time.deltaTime = now - Time.time;
			Time.time = now;
			Input.mouseDown = mouseDownPending;
			Input.mouseUp = mouseUpPending;
			mouseDownPending = mouseUpPending = false;
			if (mouseTarget && (Input.mouseDown || Input.mouseUp))
				foreach (MonoBehaviour b in mouseTarget.components.OfType<MonoBehaviour>().ToList())
					Call(b, Input.mouseDown ? "OnMouseDown" : "OnMouseUp");

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours.Where(b => started.Add(b))) Call(b, "Start");
			foreach (MonoBehaviour b in behaviours.Where(b => b)) Call(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.lastFrame < frame && Ready(c)) Step(c);
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnGUI");

			foreach (var item in destroyQueue.Where(d => d.time <= Time.time).ToList())
			{
				destroyQueue.Remove(item);
				Remove(item.target);
			}
		}

		static List<MonoBehaviour> Behaviours() { return SceneObjects(false).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList(); }

		static void Remove(Object target)
		{
			if (target is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
			target.destroyed = true;
			if (!(target is GameObject g)) return;
			foreach (GameObject d in Walk(g, true).ToList()) { d.destroyed = true; d.components.ForEach(x => x.destroyed = true); }
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(which).ToList()) { c.finished = true; coroutines.Remove(c); }
		}

		// What a coroutine waits on: null or a number for the next frame, WaitForSeconds for its
		// time, a WWW until it is done, another coroutine until it finishes.
		static bool Ready(Coroutine c)
		{
			switch (c.waitingOn)
			{
				case WaitForSeconds w: return Time.time >= w.until;
				case WWW www: return www.isDone;
				case Coroutine other: return other.finished;
				default: return true;
			}
		}

		static void Step(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { StopCoroutines(x => x == c); return; }
			c.lastFrame = frame;
			try
			{
				if (!c.routine.MoveNext()) { StopCoroutines(x => x == c); return; }
				c.waitingOn = c.routine.Current;
				if (c.waitingOn is WaitForSeconds w) w.until = Time.time + w.seconds;
				if (c.waitingOn is IEnumerator nested) c.waitingOn = StartCoroutine(c.owner, nested);
			}
			catch (Exception e) { Debug.LogError(e); StopCoroutines(x => x == c); }
		}

		internal static void StopAll(MonoBehaviour owner) { StopCoroutines(c => c.owner == owner); }
		internal static void Stop(object routineOrCoroutine) { StopCoroutines(c => c == routineOrCoroutine || c.routine == routineOrCoroutine); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingOn;
		internal int lastFrame;
		internal bool finished;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.Stop(routine); }
		public void StopCoroutine(Coroutine routine) { Engine.Stop(routine); }
		public void StopAllCoroutines() { Engine.StopAll(this); }
	}

	// The real clock: time is taken at the start of each frame.
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
