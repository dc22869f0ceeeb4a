// The example host: loads a scene of the game, then runs frames for the commands read from standard
// input, one a line, until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	// dotnet run --project example -- SCENE [STORE]
	public static void Main(string[] args)
	{
		// An optional second argument is a prefs store, loaded before any scene script runs.
		if (args.Length > 1) PlayerPrefs.Load(args[1]);
		Scenes.Start(int.Parse(args[0]));
		// A wait of 0.02 seconds runs exactly one frame, so Start has run before the first
		// command.
		Commands.Run("wait 0.02");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Commands.Run(line);
	}
}

public static class Commands
{
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "tap":
				// A tap is one frame with button 0 pressed, then one frame released, because Frame
				// clears input; an inactive name runs no frame.
				if (!Over(w[1])) return;
				Input.buttonDown[0] = Input.buttonHeld[0] = true;
				Frame();
				Frame();
				break;
			case "drag":
				// Press over FROM, hold over TO, then release, one frame each; if TO is inactive,
				// no release frame runs.
				if (!Over(w[1])) return;
				Input.buttonDown[0] = Input.buttonHeld[0] = true;
				Frame();
				if (!Over(w[2])) return;
				Input.buttonHeld[0] = true;
				Frame();
				Frame();
				break;
			case "rtap":
				Input.buttonDown[1] = Input.buttonHeld[1] = true;
				Frame();
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				Frame();
				break;
			case "tilt":
				// Tilt runs no frame and Frame does not clear it, so it lasts until the next tilt.
				Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0);
				break;
			case "wait":
				// The 1e-4 slack keeps float error from adding a frame: wait 0.1 runs 5 frames,
				// wait 0.01 runs 1 and wait 0 runs none.
				for (float t = 0; t < Number(w[1]) - 1e-4f && !Engine.quit; t += Time.deltaTime) Frame();
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (string p in PlayerPrefs.Lines()) Console.WriteLine(p);
				break;
			default:
				Console.WriteLine("commands: tap NAME, drag FROM TO, rtap, key NAME, tilt X Y, wait SECONDS, show, prefs");
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frame()
	{
		if (Engine.quit) return;
		Engine.Frame();
		// Clearing after each frame is what makes the next frame see a release.
		Input.Clear();
	}

	// Puts the pointer over the screen point of the active object NAME.
	static bool Over(string name)
	{
		GameObject o = GameObject.Find(name);
		if (o == null) Console.WriteLine("no active object " + name);
		else Input.mousePosition = Camera.main.WorldToScreenPoint(o.transform.position);
		return o != null;
	}

	// The loaded level and each active object on the screen.
	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevel);
		foreach (GameObject o in GameObject.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>())
		{
			Vector3 p = o.transform.position, s = Camera.main.WorldToScreenPoint(p);
			// Only objects whose screen point lies within the 480 by 800 screen are listed.
			if (s.x < 0 || s.x > Camera.width || s.y < 0 || s.y > Camera.height) continue;
			string line = string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##})", o.name, p.x, p.y, p.z);
			if (o.renderer != null)
			{
				Color c = o.renderer.material.color;
				line += string.Format(CultureInfo.InvariantCulture, " texture {0} colour ({1:0.##}, {2:0.##}, {3:0.##}, {4:0.##})", (object)o.renderer.material.mainTexture ?? "none", c.r, c.g, c.b, c.a);
			}
			TextMesh text = (TextMesh)o.GetComponent(typeof(TextMesh));
			// Newlines print as \n so that each object stays on one line.
			if (text != null) line += " text \"" + (text.text ?? "").Replace("\n", "\\n") + "\"";
			Console.WriteLine(line);
		}
	}
}
