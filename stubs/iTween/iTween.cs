// Stands in for iTween: MoveTo/ScaleTo over simulated time (linear for every easetype), then oncomplete sent to oncompletetarget; Stop drops an object's tweens unsent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	internal class Tween
	{
		public GameObject go;
		public bool scale;
		public Hashtable args;
		public int frame, steps;
		public Vector3 from, to;
		public float time = -1;
	}

	internal static List<Tween> running = new List<Tween>();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, false, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, true, args); }
	// Stops every tween on the object; none of them sends its oncomplete.
	public static void Stop(GameObject target) { running.RemoveAll(t => t.go == target); }

	// A new tween of the same kind on the same object replaces the running one.
	static void Add(GameObject go, bool scale, Hashtable args)
	{
		running.RemoveAll(t => t.go == go && t.scale == scale);
		running.Add(new Tween { go = go, scale = scale, args = args, frame = Engine.frame });
	}

	static float Get(Hashtable args, string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }

	internal static void Step()
	{
		foreach (Tween t in running.ToArray()) {
			if (t.frame >= Engine.frame || !running.Contains(t)) continue;
			Transform tr = t.go.transform;
			if (t.time < 0) {
				t.from = t.scale ? tr.localScale : tr.position;
				t.to = new Vector3(Get(t.args, "x", t.from.x), Get(t.args, "y", t.from.y), t.from.z);
				t.time = Get(t.args, "time", 1);
			}
			t.steps++;
			float p = Math.Min(1f, t.steps * Engine.Step / Math.Max(t.time, 0.0001f));
			if (t.steps * Engine.Step >= t.time - 0.0001f) p = 1;
			Vector3 v = new Vector3(t.from.x + (t.to.x - t.from.x) * p, t.from.y + (t.to.y - t.from.y) * p, t.from.z);
			if (t.scale) tr.localScale = v; else tr.position = v;
			if (p < 1) continue;
			running.Remove(t);
			string name = t.args["oncomplete"] as string;
			GameObject target = t.args["oncompletetarget"] as GameObject ?? t.go;
			if (string.IsNullOrEmpty(name)) continue;
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour) Engine.Call(c, name);
		}
	}
}
