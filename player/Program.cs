// The start: the engine's part. Makes the scene's object that carries gameinit, then runs frames
// as the commands on standard input say. X and Y are pixels of the 1920x1080 screen, y down.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			if (!Command(line)) return;
		}
	}

	// the scene holds one object with gameinit; its Start makes maingame (maingame.Instance)
	public static void Start()
	{
		new GameObject("gameinit").AddComponent<gameinit>();
		EngineLoop.Frame();
	}

	// one command line; false on quit (the tests drive the game through this too)
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "frames": frames(int.Parse(w[1])); break;
				case "click": press(num(w[1]), num(w[2])); frames(1); release(); break;
				case "hold": press(num(w[1]), num(w[2])); frames(int.Parse(w[3])); release(); break;
				case "drag": drag(num(w[1]), num(w[2]), num(w[3]), num(w[4])); break;
				case "key": key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "type": Input.inputString = line.Trim().Substring(4).TrimStart(); frames(1); break;
				case "place":
					if (w.Length > 6) placeprefab(w[1], w[2], num(w[3]), num(w[4]), num(w[5]), num(w[6]));
					else place(w[1], num(w[2]), num(w[3]), num(w[4]), num(w[5]));
					break;
				case "dump": foreach (GameObject g in EngineLoop.Roots) dump(g, g.name); break;
				case "quit": return false;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line);
		}
		return true;
	}

	static float num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void frames(int n)
	{
		for (int i = 0; i < n && !Application.hasQuit; i++) EngineLoop.Frame();
	}

	// Unity's mouse position is y up from the bottom; the game flips it (Screen.height - y)
	static void press(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.SetMouseButton(0, true);
	}

	static void release()
	{
		Input.SetMouseButton(0, false);
		frames(1);
	}

	// held down, moved about 10 pixels a frame, then let go
	static void drag(float x1, float y1, float x2, float y2)
	{
		press(x1, y1);
		frames(1);
		int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(x2 - x1), Math.Abs(y2 - y1)) / 10f));
		for (int i = 1; i <= steps; i++)
		{
			Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / steps, Screen.height - (y1 + (y2 - y1) * i / steps), 0);
			frames(1);
		}
		release();
	}

	static void key(KeyCode k)
	{
		Input.SetKey(k, true);
		frames(1);
		Input.SetKey(k, false);
		frames(1);
	}

	// Centre (x, y) and size (w, h) in screen pixels, as the prefab would have given them: the
	// position through the game's own convertscreentodisplayxy, the size as a blank sprite.
	static void place(string path, float x, float y, float w, float h)
	{
		GameObject g = GameObject.Find(path);
		if (g == null)
		{
			Console.WriteLine("no active object " + path);
			return;
		}
		maingame.convertscreentodisplayxy(x, y, 1f);
		g.transform.position = new Vector3(maingame.convx, maingame.convy, g.transform.position.z);
		size(g, w, h, path);
	}

	// the size as a blank sprite of W by H screen pixels
	static void size(GameObject g, float w, float h, string path)
	{
		SpriteRenderer r = g.GetComponent<Renderer>() as SpriteRenderer;
		if (r == null)
		{
			Console.WriteLine("no sprite renderer on " + path);
			return;
		}
		Vector3 s = g.transform.lossyScale;
		Texture2D t = new Texture2D((int)w, (int)h);
		t.name = r.sprite != null && r.sprite.name != "" ? r.sprite.name : path;
		r.sprite = Sprite.Create(t, new Rect(0, 0, w / (s.x == 0 ? 1 : Math.Abs(s.x)), h / (s.y == 0 ? 1 : Math.Abs(s.y))), new Vector2(0.5f, 0.5f));
	}

	// A child of a prefab (a Resources path such as prefab/MainMenu), or the prefab's own object
	// (child "."), before the game makes the screen from it: X Y its centre from the prefab's centre
	// in screen pixels (y down), W H its size. The game reads some hit boxes once, when it builds a screen.
	static void placeprefab(string prefab, string child, float x, float y, float w, float h)
	{
		GameObject g = (GameObject)Resources.Load(prefab, typeof(GameObject));
		if (child != ".") g = g.transform.Find(child).gameObject;
		g.transform.localPosition = new Vector3(x, -y, g.transform.localPosition.z);
		size(g, w, h, child);
	}

	// path, screen centre and size, sprite or texture name, TextMesh text
	static void dump(GameObject g, string path)
	{
		if (!g.activeSelf) return;
		Renderer r;
		Vector3 c = g.transform.position, size = Vector3.zero;
		string image = "";
		if (g.TryGetComponent(out r))
		{
			c = r.bounds.center;
			size = r.bounds.size;
			SpriteRenderer sr = r as SpriteRenderer;
			if (sr != null && sr.sprite != null) image = sr.sprite.name;
			else if (r.material.mainTexture != null) image = r.material.mainTexture.name;
		}
		TextMesh tm;
		string text = g.TryGetComponent(out tm) ? " text=\"" + tm.text.Replace("\n", "\\n") + "\"" : "";
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} x={1:0.#} y={2:0.#} w={3:0.#} h={4:0.#}{5}{6}",
			path, maingame.wxsize / 2f + c.x, maingame.wysize / 2f - c.y, size.x, size.y, image == "" ? "" : " image=" + image, text));
		for (int i = 0; i < g.transform.childCount; i++)
		{
			GameObject child = g.transform.GetChild(i).gameObject;
			dump(child, path + "/" + child.name);
		}
	}
}
