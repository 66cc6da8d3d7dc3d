// Stands in for the Unity player: loads scene 0, runs frames and feeds the engine typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
	// Unity's build settings: the scene list, each scene one object holding its root behaviour.
	static readonly string[] Levels = { "ui_Intro", "ui_Home", "ui_Map", "game_Main", "ui_CatHouse" };
	TextWriter output;
	bool quit;

	public bool Quit { get { return quit || Engine.quit; } }

	public Host(string dataDir, int seed, TextWriter output)
	{
		this.output = output;
		Directory.CreateDirectory(dataDir);
		Engine.Reset(Path.GetFullPath(dataDir), seed, output);
		Assembly game = Assembly.Load("Game");
		Engine.levels = Levels.Select(n => game.GetType(n, true)).ToArray();
		Engine.Load(0);
	}

	public void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		output.WriteLine("> " + line);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		string arg = w.Length > 1 ? w[1] : "";
		GameObject go = Engine.Lookup(arg);
		switch (w[0]) {
		case "wait":
			// Each frame is a fixed 1/30-second step run back to back with no wall-clock waiting,
			// unlike the Unity player, whose frames follow real time.
			for (int n = (int)Math.Round(float.Parse(arg) / Engine.Step); n > 0 && !Quit; n--) Engine.Frame();
			break;
		case "click":
			if (Missing(go, arg)) break;
			Frame(go, go, At(go, 0, 0), 0);
			break;
		case "drag":
			if (Missing(go, arg)) break;
			float dx = float.Parse(w[2]), dy = float.Parse(w[3]);
			Frame(go, go, At(go, 0, 0), 0);
			for (int i = 1; i <= 5; i++) Frame(null, go, At(go, dx * i / 5, dy * i / 5), -1);
			Frame(null, null, At(go, dx, dy), 1);
			break;
		case "release":
			if (Missing(go, arg)) break;
			Frame(null, go, At(go, 0, 0), 1);
			break;
		case "key":
			KeyCode key;
			if (!Enum.TryParse(arg, out key)) { output.WriteLine("no key " + arg); break; }
			Engine.keys.Add(key);
			Frame(null, null, Engine.mouse, -1);
			break;
		case "type":
			Engine.typed = line.Substring(4).TrimStart();
			Frame(null, null, Engine.mouse, -1);
			break;
		case "show":
			if (!Missing(go, arg)) Show(go);
			break;
		case "list":
			foreach (string n in Engine.objects.Select(o => o.name).Where(n => n != null && n.StartsWith(arg)).Distinct().OrderBy(n => n, StringComparer.Ordinal))
				output.WriteLine(n);
			break;
		case "quit":
			quit = true;
			break;
		default:
			output.WriteLine("unknown command " + w[0]);
			break;
		}
	}

	bool Missing(GameObject go, string name)
	{
		if (go == null) output.WriteLine("no object " + name);
		return go == null;
	}

	// The screen point over an object: the 2D camera puts world (0,0) at the middle of the 480x800 screen.
	static Vector3 At(GameObject go, float dx, float dy)
	{
		Vector3 p = go.transform.position;
		return new Vector3(p.x + Screen.width / 2 + dx, p.y + Screen.height / 2 + dy, 0);
	}

	// One frame of input; button 0 goes down (0) or up (1), or neither (-1).
	void Frame(GameObject clicked, GameObject over, Vector3 mouse, int button)
	{
		Engine.clicked = clicked;
		Engine.over = over;
		Engine.mouse = mouse;
		if (button == 0) Engine.down[0] = true;
		if (button == 1) Engine.up[0] = true;
		Engine.Frame();
		Engine.ClearInput();
	}

	void Show(GameObject go)
	{
		string s = go.name + " pos=" + go.transform.position + " scale=" + go.transform.localScale;
		TextMesh t = (TextMesh)go.Existing(typeof(TextMesh));
		OTSprite sp = (OTSprite)go.Existing(typeof(OTSprite));
		if (t != null) s += " text=\"" + t.text + "\"";
		if (sp != null) s += " image=" + (sp.image == null ? "none" : sp.image.name) + " alpha=" + sp.alpha;
		output.WriteLine(s);
	}
}
