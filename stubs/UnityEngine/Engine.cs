// Stands in for the Unity engine's runtime: the frame loop, coroutines, scene loading, the scene's named objects and input state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		/// <summary>
		/// Each frame moves the clock on by exactly 1/30 second, so time grows in fixed steps,
		/// while frame times in Unity follow the real clock.
		/// </summary>
		internal const float Step = 1f / 30f;
		internal static TextWriter Out = Console.Out;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> names = new Dictionary<string, GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static HashSet<string> reported = new HashSet<string>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static Type[] levels = new Type[0];
		internal static int frame, pendingLevel = -1;
		internal static bool quit;
		internal static GameObject root;
		internal static string dataPath = "";
		internal static System.Random rnd = new System.Random(0);
		// input for the current frame, set by the host
		internal static bool[] down = new bool[3], up = new bool[3];
		internal static Vector3 mouse;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string typed = "";
		internal static GameObject clicked, over;

		internal static float time { get { return frame * Step; } }
		static bool Stop { get { return pendingLevel >= 0 || quit; } }

		internal static void Reset(string path, int seed, TextWriter output)
		{
			Clear();
			later.Clear();
			Out = output; dataPath = path; rnd = new System.Random(seed);
			frame = 0; pendingLevel = -1; quit = false;
			ClearInput();
		}

		internal static void ClearInput()
		{
			down = new bool[3]; up = new bool[3]; keys.Clear(); typed = ""; clicked = null; over = null;
		}

		static void Clear()
		{
			objects.Clear(); names.Clear(); behaviours.Clear(); routines.Clear(); iTween.running.Clear(); reported.Clear();
		}

		internal static void Load(int n)
		{
			Clear();
			pendingLevel = -1;
			Type t = levels[n];
			(root = new GameObject(t.Name)).AddComponent(t);
		}

		internal static void RunNextFrame(Action action)
		{
			RunAfter(Step, action);
		}

		internal static void RunAfter(float seconds, Action action)
		{
			later.Add(new KeyValuePair<int, Action>(frame + (int)Math.Round(seconds / Step) - 1, action));
		}

		internal static GameObject Lookup(string name)
		{
			GameObject go;
			return name != null && names.TryGetValue(name, out go) ? go : null;
		}

		internal static GameObject Find(string name)
		{
			// Unity's GameObject.Find gives null for a name it can't find and skips inactive
			// objects; here a missing name makes a new object, and inactive objects are found too.
			return Lookup(name) ?? new GameObject(name);
		}

		internal static void Rename(GameObject go, string old)
		{
			if (old != null && Lookup(old) == go) {
				GameObject other = objects.LastOrDefault(o => o != go && o.name == old);
				if (other != null) names[old] = other; else names.Remove(old);
			}
			if (go.name != null) names[go.name] = go;
		}

		internal static void Frame()
		{
			if (pendingLevel >= 0) Load(pendingLevel);
			frame++;
			for (bool any = true; any && !Stop; ) {
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray()) {
					if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
					b.started = any = true;
					Call(b, "Start");
					if (Stop) break;
				}
			}
			Each("Update");
			// OnGUI runs once per frame here, while Unity calls it once per GUI event, which is at
			// least layout and repaint in each frame.
			Each("OnGUI");
			if (!Stop) {
				foreach (KeyValuePair<int, Action> a in later.Where(p => p.Key < frame).ToArray()) {
					later.Remove(a);
					try { a.Value(); } catch (Exception e) { Report(e); }
				}
				// Coroutines keep running whatever becomes of the behaviour that started them,
				// whereas Unity stops them when that object is deactivated.
				foreach (Coroutine c in routines.ToArray()) {
					if (Stop) break;
					if (!c.done && c.Ready) c.Step();
				}
				routines.RemoveAll(c => c.done);
			}
			if (!Stop) iTween.Step();
			if (pendingLevel >= 0 && !quit) Load(pendingLevel);
		}

		static void Each(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				if (Stop) return;
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, name);
			}
		}

		internal static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type k = t; m == null && k != null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			return m;
		}

		internal static void Call(object target, string name)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return;
			try {
				object r = m.Invoke(target, null);
				if (r is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
			} catch (Exception e) { Report(e); }
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
			string text = "ERROR " + e.GetType().Name + ": " + e.Message + " " + where;
			// Each distinct error text prints only once until the next level load or reset; Unity
			// logs every occurrence.
			if (reported.Add(text)) Out.WriteLine(text);
		}

		// What a scene held: a component's public fields of engine types left null get the scene object named after its owner
		// and the field, as each part held its own objects; a part on the level's root object owns by its type's name.
		internal static void Fill(Component c)
		{
			string owner = (c.gameObject == root ? c.GetType().Name : c.gameObject.name) + ".";
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Type t = f.FieldType;
				if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(Engine).Assembly || f.GetValue(c) != null) continue;
				object v = null;
				if (t == typeof(GameObject)) v = Find(owner + f.Name);
				else if (typeof(Component).IsAssignableFrom(t)) v = Find(owner + f.Name).GetComponent(t);
				else if (t == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(t)) {
					v = Activator.CreateInstance(t);
					((Object)v).name = f.Name;
				}
				if (v != null) f.SetValue(c, v);
			}
		}
	}

	public sealed class Coroutine
	{
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal bool done;

		internal bool Ready {
			get {
				if (Engine.frame <= waitFrame) return false;
				if (wait is WaitForSeconds) return Engine.time >= ((WaitForSeconds)wait).until - 0.0001f;
				if (wait is WWW) return ((WWW)wait).isDone;
				if (wait is Coroutine) return ((Coroutine)wait).done;
				return true;
			}
		}

		internal void Step()
		{
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Engine.Report(e); break; }
				if (!more) { stack.Pop(); continue; }
				if (top.Current is IEnumerator) { stack.Push((IEnumerator)top.Current); continue; }
				wait = top.Current;
				waitFrame = Engine.frame;
				return;
			}
			done = true;
		}
	}
}
