/*
 * Base for the scene tests: its constructor clears prefs, fixes the random seed at 7 and sends
 * console output into output, so every test starts alike and can check what the engine prints.
 * Start applies the prefs, loads a scene and runs one short wait.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads scenes and runs commands as the example does; the engine prints into output.
public abstract class Play
{
	protected StringWriter output = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.seed = 7;
		Console.SetOut(output);
	}

	// prefs: KEY=VALUE;KEY=VALUE
	protected static void Start(int scene, string prefs = "")
	{
		// Numeric values are stored with SetInt and all others with SetString: "NIVEL=9" stores
		// the int 9.
		foreach (string p in prefs.Split(';', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = p.Split('=');
			if (int.TryParse(kv[1], out int n)) PlayerPrefs.SetInt(kv[0], n);
			else PlayerPrefs.SetString(kv[0], kv[1]);
		}
		Scenes.Start(scene);
		Run("wait 0.02");
	}

	protected static void Run(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Texture(string name) { return Find(name).renderer.material.mainTexture.name; }

	protected static string Text(GameObject o) { return ((TextMesh)o.GetComponent(typeof(TextMesh))).text; }
}
