// Stand-in for the Unity player's frame loop: the scene, Start/Update/FixedUpdate, coroutines, Destroy (and OnDestroy)
// at the end of the frame and level loading. Host is this stand-in's own class, which the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resume_at;
		internal int frame_of_yield;
	}

	public static class Host
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string level_to_load;
		static bool in_frame;
		static int frame_no;

		// What the scripts threw during frames; Unity logs such errors and goes on, and so does the host.
		public static readonly List<string> errors = new List<string>();

		// An empty scene, time, input and prefs: the state a test starts from.
		public static void Reset()
		{
			scene.Clear();
			doomed.Clear();
			coroutines.Clear();
			levels.Clear();
			errors.Clear();
			level_to_load = null;
			Time.deltaTime = Time.time = Time.realtimeSinceStartup = 0f;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Input.Clear();
			PlayerPrefs.strings.Clear();
			Random.source = new System.Random(1);
			Application.loadedLevelName = "";
		}

		public static void AddLevel(string name, Action builder) => levels[name] = builder;

		// Takes the object and its children out of the scene: a prefab for Instantiate.
		public static GameObject Prefab(GameObject obj)
		{
			scene.Remove(obj);
			foreach (Transform child in obj.transform) Prefab(child.gameObject);
			return obj;
		}

		public static void Frames(int count, float step = 1f / 60f)
		{
			for (int i = 0; i < count; i++) Frame(step);
		}

		public static void Frame(float step = 1f / 60f)
		{
			in_frame = true;
			frame_no++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += step;
			Input.NextFrame();
			List<MonoBehaviour> running = Running();
			// What appears while Start runs starts in this pass too; what an earlier Start hid waits till it is shown.
			for (List<MonoBehaviour> fresh = running; fresh.Count > 0; fresh = Running().Where(mb => !mb.started).ToList())
				foreach (MonoBehaviour mb in fresh.Where(mb => !mb.started && mb.enabled && mb.gameObject.activeInHierarchy))
				{
					mb.started = true;
					Call(mb, "Start");
				}
			// Here FixedUpdate runs once per frame, right after Update. Unity runs it on its own
			// fixed step, zero or more times per frame, before Update.
			foreach (string message in new[] { "Update", "FixedUpdate" })
				foreach (MonoBehaviour mb in running)
					if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner && c.frame_of_yield < frame_no && Time.time >= c.resume_at) Step(c);
			coroutines.RemoveAll(c => !c.owner || c.routine == null);
			in_frame = false;
			foreach (Object obj in doomed.ToList()) Remove(obj);
			doomed.Clear();
			if (level_to_load != null) LoadLevel(level_to_load);
		}

		static List<MonoBehaviour> Running() => scene.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.enabled).ToList();

		internal static void LoadLevel(string name)
		{
			if (in_frame) { level_to_load = name; return; }
			level_to_load = null;
			foreach (GameObject g in scene.ToList()) Remove(g);
			coroutines.Clear();
			Application.loadedLevelName = name;
			levels[name]();
		}

		// Removed at the end of the frame that runs now, or of the next one.
		internal static void MarkDestroy(Object obj) => doomed.Add(obj);

		static void Remove(Object obj)
		{
			// Destroying a lone component calls no OnDestroy here. Unity calls OnDestroy on a
			// MonoBehaviour destroyed this way.
			if (obj is Component c && !(obj is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			if (g.destroyed) return;
			g.transform.parent?.children.Remove(g.transform);
			Erase(g);
		}

		static void Erase(GameObject g)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().Where(mb => mb.started)) Call(mb, "OnDestroy");
			g.destroyed = true;
			scene.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Erase(child.gameObject);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo method = FindMethod(mb.GetType(), name);
			if (method == null || method.GetParameters().Length > 0) return;
			try
			{
				if (method.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Report(mb, name, e.InnerException);
			}
		}

		static void Report(MonoBehaviour mb, string name, Exception e)
		{
			string text = $"{mb.GetType().Name}.{name} on {mb.name}: {e.GetType().Name}: {e.Message}";
			errors.Add(text);
			Console.Error.WriteLine(text);
		}

		// As in Unity, the coroutine runs at once up to its first yield.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			if (c.routine != null) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(c.owner, "coroutine", e); more = false; }
			if (!more) { c.routine = null; return; }
			c.frame_of_yield = frame_no;
			c.resume_at = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}
	}
}
