// Stand-in for Unity's player loop, message dispatch, coroutines, scene loading, Time, Input, Application and Debug.
// The host (the example, the tests) drives it with EngineLoop.Step, as Unity's own loop would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour target, string name, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly List<Exception> errors = new List<Exception>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int frameCount;

		/// <summary>Scene builders by name, run by Application.LoadLevelAsync.</summary>
		public static Dictionary<string, Action> Scenes { get; } = new Dictionary<string, Action>();

		/// <summary>One frame: Start for new components, FixedUpdate, physics, Update, invokes, coroutines, LateUpdate, OnGUI.</summary>
		public static void Step(float seconds)
		{
			frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// realtimeSinceStartup only grows by the seconds passed to Step, while Unity's follows
			// the wall clock whatever the frame timing.
			Time.realtimeSinceStartup += seconds;
			Input.BeginFrame();
			bool started;
			do
			{
				started = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = started = true;
						Call(b, "Start");
					}
			} while (started);
			// FixedUpdate and the physics step run exactly once per frame with that frame's scaled
			// delta, and not at all while timeScale is zero; Unity runs them on a fixed timestep,
			// zero or more times per frame.
			if (Time.deltaTime > 0)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (var i in invokes.ToArray())
				if (Time.time >= i.due && invokes.Remove(i) && i.target)
					Call(i.target, i.name);
			foreach (MonoBehaviour b in behaviours.Where(b => b.coroutines.Count > 0).ToArray())
				foreach (Coroutine co in b.coroutines.ToArray())
					if (!b.destroyed && b.coroutines.Contains(co) && Ready(co))
						Advance(b, co);
			Each("LateUpdate");
			// OnGUI gets one call per frame here, while Unity calls it once per GUI event, so
			// several times in a frame.
			Each("OnGUI");
			foreach (var d in destroys.ToArray())
				if (Time.time >= d.due && destroys.Remove(d))
					DestroyNow(d.obj);
			behaviours.RemoveAll(b => b.destroyed);
		}

		public static void Run(float seconds, float step)
		{
			for (float t = 0; t < seconds - step / 2; t += step)
				Step(step);
		}

		/// <summary>A behaviour enabled during this pass waits for the next frame; one disabled during it is skipped.</summary>
		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.Where(b => b.live && b.started).ToArray())
				if (b.live && !b.destroyed)
					Call(b, message);
		}

		internal static void Register(GameObject root)
		{
			foreach (GameObject g in root.Tree())
			{
				g.registered = true;
				objects.Add(g);
				behaviours.AddRange(g.components.OfType<MonoBehaviour>());
			}
			Refresh(root);
		}

		internal static void Added(Component c)
		{
			if (!c.gameObject.registered) return;
			if (c is MonoBehaviour m) behaviours.Add(m);
			if (c is Behaviour b) RefreshOne(b);
		}

		/// <summary>Awake on the first activation, then OnEnable/OnDisable as the active and enabled state changes.</summary>
		internal static void RefreshOne(Behaviour b)
		{
			if (b.gameObject == null || !b.gameObject.registered || b.destroyed) return;
			if (b.gameObject.activeInHierarchy && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			bool want = b.enabled && b.gameObject.activeInHierarchy && !b.destroyed;
			if (want && !b.live)
			{
				b.live = true;
				Call(b, "OnEnable");
			}
			else if (!want && b.live)
			{
				b.live = false;
				Call(b, "OnDisable");
			}
			if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m)
				m.coroutines.Clear();
		}

		internal static void Refresh(GameObject g)
		{
			if (!g.registered) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				RefreshOne(b);
			foreach (Transform child in g.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		/// <summary>The method of that name, whatever its access; with a value, the overload that takes it.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			return found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? found.FirstOrDefault(m => value == null && !m.GetParameters()[0].ParameterType.IsValueType);
		}

		internal static bool Call(Behaviour target, string name, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name, value);
			if (m == null) return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		internal static bool Send(GameObject g, string name, object value)
		{
			bool any = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				any |= Call(b, name, value);
			return any;
		}

		static void LogException(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void Advance(MonoBehaviour owner, Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				owner.coroutines.Remove(co);
				return;
			}
			co.current = co.routine.Current;
			co.frame = frameCount;
			if (co.current is WaitForSeconds w)
				co.resumeAt = Time.time + w.seconds;
		}

		static bool Ready(Coroutine co) => frameCount > co.frame && (co.current switch
		{
			WaitForSeconds _ => Time.time >= co.resumeAt,
			WWW w => w.isDone,
			AsyncOperation a => a.isDone,
			Coroutine c => c.done,
			_ => true,
		});

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj) destroys.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToArray())
					DestroyComponent(c);
				g.destroyed = true;
				g.transform.parentRef?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.live)
				{
					b.live = false;
					Call(b, "OnDisable");
				}
				if (b.awoken) Call(b, "OnDestroy");
			}
			(c as MonoBehaviour)?.coroutines.Clear();
			c.destroyed = true;
		}

		internal static AsyncOperation LoadScene(string name)
		{
			foreach (GameObject root in objects.Where(g => g.transform.parentRef == null && !g.kept).ToList())
				DestroyNow(root);
			if (Scenes.TryGetValue(name, out Action build))
				build();
			else
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return new AsyncOperation { isDone = true };
		}

		/// <summary>Host side: drops every object and timer and starts time again, for a fresh world.</summary>
		internal static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			destroys.Clear();
			errors.Clear();
			Scenes.Clear();
			Resources.Clear();
			Physics.Clear();
			Debug.lines.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			frameCount = 0;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Input.mousePosition = Vector3.zero;
			GUI.click = null;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string methodName;
		internal object current;
		internal int frame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		/// <summary>Host side: GetKeyDown is true for that key during the next frame.</summary>
		public static void Press(KeyCode key) => pressed.Add(key);

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}
	}

	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		/// <summary>The machine's own platform unless the host sets it; never WindowsEditor by itself.</summary>
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Unity's dataPath is the player's data folder, or the Assets folder in the Editor, not
		/// the program's base directory as here.
		/// </summary>
		public static string dataPath => AppContext.BaseDirectory;
		/// <summary>
		/// The folder sits beside the program here; Unity's persistentDataPath points to a per-user
		/// data location instead.
		/// </summary>
		public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName;

		/// <summary>Synchronous here: the old scene goes, the builder runs, and the operation is already done.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName) => EngineLoop.LoadScene(levelName);
	}

	public static class Debug
	{
		internal static readonly List<string> lines = new List<string>();
		static void Write(string s)
		{
			lines.Add(s);
			Console.WriteLine(s);
		}
		public static void Log(object message) => Write(message?.ToString() ?? "Null");
		public static void LogError(object message) => Write("[Error] " + message);
		public static void LogWarning(object message) => Write("[Warning] " + message);
	}
}
