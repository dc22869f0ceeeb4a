// Stand-in for the Unity engine's renderer, sound and particles: nothing is drawn or heard; a sound
// prints one line.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	// A blank placeholder with a name.
	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	// The stand-in's shader has one texture, _MainTex, and one colour, _Color.
	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Color color = new Color(1, 1, 1, 1);

		public void SetTexture(string propertyName, Texture texture)
		{
			if (propertyName == "_MainTex") mainTexture = texture;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color") color = value;
		}

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone(GameObject to)
		{
			Renderer c = (Renderer)base.Clone(to);
			c.material = c.material.Copy();
			return c;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public void Play() { }

		public void Stop() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound " + clip + " plays on " + name);
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("sound " + clip + " stops on " + name);
		}

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip + " plays once on " + name); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip + " plays once"); }
	}
}
