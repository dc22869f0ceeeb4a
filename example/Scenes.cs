// The host's scene table: for each build index, the objects that the scripts find by name or through
// their public fields (shared/scenes.md), made in code. Art is a blank texture and a sound a clip,
// each named after its field.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// Makes what is kept across loads, hands the engine this table and loads the scene.
	public static void Start(int level)
	{
		// Reset forgets any earlier objects; the two made next are kept across every Load.
		Engine.Reset();
		GameObject ambianta = new GameObject("Ambianta");
		ambianta.AddComponent<AudioSource>().clip = new AudioClip { name = "ambianta_meniu" };
		Object.DontDestroyOnLoad(ambianta);
		GameObject admob = new GameObject("Admob");
		admob.AddComponent<Admob>();
		Object.DontDestroyOnLoad(admob);
		// Load calls this table, and so does every later level change requested through
		// Application.LoadLevel.
		Engine.sceneTable = Build;
		Engine.Load(level);
	}

	/// <summary>
	/// Engine.Load calls this after removing the objects that are not kept; an index with no case
	/// gets only the camera.
	/// </summary>
	public static void Build(int level)
	{
		GameObject view = Make("Main Camera", 0, 0, -10);
		view.AddComponent<Camera>().orthographic = level != 5;
		if (level == 1)
		{
			Show("Quad", 0, 0, 1);
			GameObject menu = Make("Meniu", 0, 0, 0);
			Script<meniu>(menu);
			Script<meniu1>(menu);
			Box("Play", 0, 1, 0);
			Box("Muzica", -1, -1.5f, 0);
			Box("Sunete", 1, -1.5f, 0);
			Box("Like", 0, -3.5f, 0);
		}
		else if (level == 2)
		{
			scenarii s = Script<scenarii>(Make("Scenarii", 0, 0, 0));
			s.Scenarii = new GameObject[] { Box("1", 0, 0, 0), Box("2", 6, 0, 0), Box("3", 6, 0, 0) };
			s.Next_scenario = Box("Next_scenario", 2, -4, -1);
			s.Previous = Box("Previous", -2, -4, -1);
			// Pages 2 and 3 and both arrows start hidden, so at first only page 1 can be found or
			// tapped.
			foreach (GameObject o in new GameObject[] { s.Scenarii[1], s.Scenarii[2], s.Next_scenario, s.Previous }) o.SetActive(false);
		}
		else if (level == 3)
		{
			// Markers 1 to 35 fill a 5 by 7 grid at x = (i-1) % 5 - 2 and y = (i-1) / 5 - 3, so
			// marker 1 is at (-2, -3), 5 at (2, -3) and 35 at (2, 3).
			for (int i = 1; i <= 35; i++) Show(i.ToString(), (i - 1) % 5 - 2, (i - 1) / 5 - 3, 0);
			next_nivel map = Script<next_nivel>(Make("Harta", 0, 0, 0));
			map.gameObject.AddComponent<AudioSource>();
			map.Animatie = Make("Animatie", 0, 0, -5);
			map.Animatie.SetActive(false);
		}
		else if (level == 4)
		{
			Game();
		}
		else if (level == 5)
		{
			// The floor's collider is flattened to 50 by 0 by 50, half a unit below the ball's
			// start.
			Make("Floor", 0, -1, 5).AddComponent<Collider>().transform.localScale = new Vector3(50, 0, 50);
			GameObject ball = Make("Ball", 0, -0.5f, 5);
			ball.AddComponent<Rigidbody>();
			ball.AddComponent<Collider>();
			ball.AddComponent<RollABall>().speed = 500;
			FollowTransform follow = Make("Follower", 0, 0, 0).AddComponent<FollowTransform>();
			follow.targetTransform = ball.transform;
			follow.faceForward = true;
			// On the camera object, ObliqueNear is among the behaviours that Engine calls
			// OnPreCull on.
			view.AddComponent<ObliqueNear>().plane = Make("Water", 0, -1, 0).transform;
			Make("Next", 0, 0, 0).AddComponent<next>();
		}
	}

	/// <summary>
	/// Script fills only single AudioClip and Texture2D fields, so the joc arrays and object fields
	/// are wired here by hand.
	/// </summary>
	static void Game()
	{
		GameObject board = Make("Joc", 0, 0, 0);
		board.AddComponent<AudioSource>();
		joc j = Script<joc>(board);
		j.peisaje = new Texture2D[] { new Texture2D { name = "peisaj1" }, new Texture2D { name = "peisaj2" }, new Texture2D { name = "peisaj3" } };
		j.texturi = new Texture2D[] { new Texture2D { name = "fruct0" }, new Texture2D { name = "fruct1" }, new Texture2D { name = "fruct2" }, new Texture2D { name = "fruct3" } };
		// Five slots: fruits 0 to 3, then the weed at index 4, which has no collider or rigidbody.
		j.fructe = new GameObject[5];
		for (int i = 0; i < 4; i++)
		{
			// The fruits are parked off screen at x 100, y 100 to 106, so show leaves them out.
			j.fructe[i] = Box("fruct" + i, 100, 100 + 2 * i, 0);
			j.fructe[i].AddComponent<Rigidbody>().useGravity = false;
			// Each fruit wears its own texture, so show prints that texture's name.
			j.fructe[i].renderer.material.mainTexture = j.texturi[i];
		}
		j.fructe[4] = Show("buruiana", 100, 90, 0);
		j.Particle1 = Make("Particle1", 100, 80, 0);
		j.Particle2 = Make("Particle2", 100, 80, 0);
		j.P_buruieni = Make("P_buruieni", 100, 80, 0);
		j.animatie_cos_plin = Make("animatie_cos_plin", 0, 4, -2).AddComponent<ParticleSystem>();
		foreach (GameObject o in new GameObject[] { j.Particle1, j.Particle2, j.P_buruieni }) o.AddComponent<ParticleSystem>();
		// Particles show only while distruge plays them.
		j.Particle1.SetActive(false);
		j.Particle2.SetActive(false);
		j.Podea = Make("Podea", 0, -3, -1);
		j.Podea.AddComponent<Collider>().transform.localScale = new Vector3(20, 0, 1);
		j.Fundal = Show("Fundal", 0, 0, 0);
		j.Peisaj = Show("Peisaj", 0, 0, 1);
		// At x -7 the panel lies left of the view, whose half-width is 5 × 480 / 800 = 3, so show
		// leaves it out.
		j.Obiectiv = Show("Obiectiv", -7, 0, -3);
		j.Text_obiectiv = Text("Text_obiectiv", j.Obiectiv);
		// Parenting after placing keeps the button's world position and makes it move and hide
		// with the panel.
		Box("OK", -7, -1, -3).transform.parent = j.Obiectiv.transform;
		j.Level_completed = Show("Level_completed", 0, 0, -3);
		Script<level_complete>(j.Level_completed);
		j.Text_level_completed = Text("Text_level_completed", j.Level_completed);
		j.Text_scor_completed = Text("Text_scor_completed", j.Level_completed);
		j.Text_best_score = Text("Text_best_score", j.Level_completed);
		j.Fruct_preferat = Show("Fruct_preferat", 0, 1, -3);
		j.Fruct_preferat.transform.parent = j.Level_completed.transform;
		Box("Retry", -1, -2, -4).transform.parent = j.Level_completed.transform;
		Box("Next", 1, -2, -4).transform.parent = j.Level_completed.transform;
		j.Level_failed = Show("Level_failed", 0, 0, -3);
		Script<level_failed>(j.Level_failed);
		j.Text_level_failed = Text("Text_level_failed", j.Level_failed);
		// This is a second Retry: Find returns the first active one, and both panels start hidden.
		Box("Retry", -1, -2, -4).transform.parent = j.Level_failed.transform;
		Box("Quit", 1, -2, -4).transform.parent = j.Level_failed.transform;
		j.Scor = Make("Scor", -2, 4.5f, -2);
		j.Text_scor = Text("Text_scor", j.Scor);
		j.Miscari = Make("Miscari", 2, 4.5f, -2);
		j.Text_miscari = Text("Text_miscari", j.Miscari);
		j.Timp = Make("Timp", 2, 4, -2);
		j.Text_timp = Text("Text_timp", j.Timp);
		j.Cos = Show("Cos", -2, 4, -2);
		j.Rama = Show("Rama", -1, 4, -2);
		j.Scor_bonus = Make("Scor_bonus", 0, 4, -2);
		j.Fruct_bonus = Show("Fruct_bonus", 0, 4, -2);
		j.Fruct_bonus.transform.parent = j.Scor_bonus.transform;
		// Hiding a holder hides its children too, such as the texts and Fruct_bonus.
		foreach (GameObject o in new GameObject[] { j.Level_completed, j.Level_failed, j.Miscari, j.Timp, j.Cos, j.Rama, j.Scor_bonus }) o.SetActive(false);
		j.Completat = Make("Completat", -1, 4, -2);
		j.Puncte = Make("Puncte", 0, 4, -2);
	}

	static GameObject Make(string name, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// The Renderer makes show print texture and colour, but unlike Box this adds no collider.
	/// </summary>
	static GameObject Show(string name, float x, float y, float z)
	{
		GameObject o = Make(name, x, y, z);
		o.AddComponent<Renderer>();
		return o;
	}

	// What the player taps.
	static GameObject Box(string name, float x, float y, float z)
	{
		GameObject o = Show(name, x, y, z);
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject Text(string name, GameObject panel)
	{
		// Labels sit 0.1 nearer the camera than their panel and become its children, so they move
		// and hide with it.
		GameObject o = Show(name, panel.transform.position.x, panel.transform.position.y, panel.transform.position.z - 0.1f);
		o.AddComponent<TextMesh>();
		o.transform.parent = panel.transform;
		return o;
	}

	/// <summary>
	/// Gives each public AudioClip or Texture2D field a placeholder named after the field; Awake
	/// waits until Engine.Load has built the whole table.
	/// </summary>
	static T Script<T>(GameObject on) where T : MonoBehaviour, new()
	{
		T script = on.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip { name = f.Name });
			if (f.FieldType == typeof(Texture2D)) f.SetValue(script, new Texture2D { name = f.Name });
		}
		return script;
	}
}
