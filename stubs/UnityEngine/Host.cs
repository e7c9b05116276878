// Stand-in for Unity's player loop: the lifecycle messages, coroutines, scene loading, Time and Input.
// Host is the stand-in's own (not Unity's API): the program that plays the scenes registers their
// builders, loads the first one, runs frames and sets input through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;
		internal static int frame;
		internal static double time;
		internal static string sceneToLoad;
		internal static AsyncOperation loading;

		public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }

		/// <summary>Destroys every object and builds the named scene; Awake and OnEnable run once it is whole.</summary>
		public static void LoadScene(string name)
		{
			sceneToLoad = null;
			foreach (var root in roots.ToList()) DestroyNow(root);
			building = true;
			// In this stub a name that was never registered throws here, whereas Unity logs an
			// error and loads nothing.
			try { scenes[name](); }
			finally { building = false; }
			foreach (var root in roots.ToList()) if (root.activeSelf) Activate(root);
		}

		/// <summary>One frame: a pending scene load, Start, Update, coroutines, then the frame's destructions.</summary>
		public static void Frame(float deltaTime)
		{
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			if (sceneToLoad != null)
			{
				LoadScene(sceneToLoad);
				loading.isDone = true;
			}
			var live = LiveComponents(true).ToList();
			foreach (var c in live) if (!c.started && c.isLive) { c.started = true; Call(c, "Start"); }
			foreach (var c in live) if (c.isLive) Call(c, "Update");
			foreach (var co in coroutines.ToList()) if (coroutines.Contains(co) && co.Ready(false)) Step(co);
			foreach (var co in coroutines.ToList()) if (coroutines.Contains(co) && co.Ready(true)) Step(co);
			foreach (var o in pendingDestroy.ToList()) DestroyNow(o is Component c ? c.gameObject : (GameObject)o);
			pendingDestroy.Clear();
		}

		internal static IEnumerable<GameObject> All() { return roots.ToList().SelectMany(Subtree); }

		internal static IEnumerable<Component> LiveComponents(bool enabledOnly)
		{
			return All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => c.awoken && (!enabledOnly || c.isLive));
		}

		internal static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (var child in go.transform.children.ToList())
				foreach (var g in Subtree(child.gameObject)) yield return g;
		}

		internal static void Activate(GameObject go)
		{
			foreach (var g in Subtree(go).ToList())
				if (g.activeInHierarchy)
					foreach (var c in g.components.ToList()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c.isLive && !c.enableCalled) Enable(c);
		}

		internal static void Enable(Component c) { c.enableCalled = true; Call(c, "OnEnable"); }

		internal static void Disable(Component c)
		{
			if (!c.enableCalled) return;
			c.enableCalled = false;
			Call(c, "OnDisable");
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var g in Subtree(go).Where(g => !g.activeInHierarchy).ToList())
			{
				coroutines.RemoveAll(co => co.owner.gameObject == g);
				foreach (var c in g.components.ToList()) Disable(c);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			var all = Subtree(go).ToList();
			go.destroyed = true;
			Deactivate(go);
			foreach (var g in all) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform); else roots.Remove(go);
		}

		/// <summary>Calls a message by name, whatever its visibility; an exception is printed, as Unity logs it.</summary>
		internal static void Call(Component c, string name, object value = null)
		{
			var key = (c.GetType(), name);
			if (!messages.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				messages[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		}

		internal static void Step(Coroutine co)
		{
			coroutines.Remove(co);
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Console.Error.WriteLine(e); more = false; }
			if (!more || !co.owner.gameObject.activeInHierarchy) return;
			co.frame = frame;
			co.until = co.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
			coroutines.Add(co);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.time; } }
	}

	public static class Input
	{
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static bool GetButton(string buttonName) { return Host.buttons.Contains(buttonName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// In this stub progress jumps from 0 to 1 when the load is done, whereas Unity reports
		/// partial progress while loading.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public bool allowSceneActivation { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;

		/// <summary>Whether the step it waits for has come, in the frame's update or at its end.</summary>
		internal bool Ready(bool endOfFrame)
		{
			object current = routine.Current;
			if (current is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (current is WaitForSeconds) return Host.time >= until;
			if (current is AsyncOperation op) return op.isDone;
			return Host.frame > frame;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the start of the next frame every object is destroyed and the named scene is built.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// In this stub the load always runs at the start of the next Frame and
			// allowSceneActivation is ignored. In Unity, setting it false holds the scene back,
			// with progress stopping at 0.9 and isDone false, until it is set true.
			Host.sceneToLoad = sceneName;
			return Host.loading = new AsyncOperation();
		}
	}
}
