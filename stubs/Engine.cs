// Stand-in for the Unity engine: the loaded scene and the frame loop that the host drives, with
// Application, Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public Object target;
			public IEnumerator routine;
			public string method;
			public double at;
		}

		internal const float dt = 0.02f;
		// Builds the objects of a build index; the host hands it in.
		public static Action<int> sceneTable;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> routines = new List<Timer>(), invokes = new List<Timer>(), destroys = new List<Timer>();
		internal static double now;
		internal static int pending = -1;

		// Forgets every object, timer and input, then the host makes what it keeps and loads a scene.
		public static void Reset()
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			now = 0;
			pending = -1;
			quit = false;
			Input.Clear();
			Input.acceleration = Vector3.zero;
		}

		public static void Load(int level)
		{
			foreach (GameObject o in objects.Where(o => !o.kept).ToList()) Remove(o);
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " loaded");
			sceneTable(level);
			Wake();
		}

		public static void Frame()
		{
			Wake();
			Physics.Step();
			foreach (MonoBehaviour b in Running())
			{
				if (!b.started)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator start) b.StartCoroutine(start);
				}
				Call(b, "Update");
			}
			foreach (Timer r in routines.ToList())
			{
				if (!((Component)r.target).gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.at <= now + 1e-6) Step(r);
			}
			foreach (Timer t in invokes.Where(t => t.at <= now + 1e-6).ToList())
			{
				invokes.Remove(t);
				if (t.target) Call(t.target, t.method);
			}
			foreach (MonoBehaviour b in Running()) Call(b, "LateUpdate");
			foreach (Camera cam in objects.Select(o => o.camera).Where(c => c != null && c.gameObject.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled)) Call(b, "OnPreCull");
			foreach (Timer t in destroys.Where(t => t.at <= now + 1e-6).ToList())
			{
				destroys.Remove(t);
				if (t.target) Remove(((GameObject)t.target));
			}
			now += dt;
			if (pending >= 0)
			{
				int level = pending;
				pending = -1;
				Load(level);
			}
		}

		// Runs a coroutine up to its next yield and says when it goes on.
		internal static void Step(Timer r)
		{
			routines.Remove(r);
			if (!r.routine.MoveNext()) return;
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.at = now + (wait == null ? 1e-3 : wait.seconds);
			routines.Add(r);
		}

		internal static object Call(Object target, string method)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static void Wake()
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
			{
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList(); }

		static IEnumerable<MonoBehaviour> Running() { return Behaviours().Where(b => b.enabled && b.gameObject.activeInHierarchy); }

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (GameObject child in objects.Where(c => (object)c.transform.parent != null && ReferenceEquals(c.transform.parent.gameObject, o)).ToList()) Remove(child);
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		/// <summary>
		/// Prints the address instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }

		/// <summary>
		/// Prints a line and writes no image file, unlike Unity.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize) { Console.WriteLine("screenshot " + filename + " at " + superSize + "x"); }
	}

	public static class Time
	{
		/// <summary>
		/// Always 0.02 seconds in this stub; Unity gives the measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.dt; } }
	}

	/// <summary>
	/// Only two key codes exist here; Unity's KeyCode has one for every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	// The host sets these for each frame.
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool[] buttonDown = new bool[2], buttonHeld = new bool[2];
		public static KeyCode keyDown;

		/// <summary>
		/// Only buttons 0 and 1 exist here; Unity also takes 2, the middle button, and here that
		/// index throws.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return buttonDown[button]; }

		public static bool GetMouseButton(int button) { return buttonHeld[button]; }

		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }

		public static void Clear()
		{
			buttonDown = new bool[2];
			buttonHeld = new bool[2];
			keyDown = KeyCode.None;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
