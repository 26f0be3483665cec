// Stand-in for Unity's engine (renderer, camera, audio, particles, 2D physics, input, logging,
// prefs): plain components that keep what the game sets, written from the game's calls. Nothing is
// drawn or heard: there is no screen or sound device.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = (float)Screen.width / Screen.height;
		public RenderTexture targetTexture;

		// The enabled camera on an active object tagged MainCamera.
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = go.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public Vector3 WorldToViewportPoint (Vector3 position)
		{
			Vector3 p = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 (p.x / (2f * orthographicSize * aspect) + 0.5f, p.y / (2f * orthographicSize) + 0.5f, p.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			Vector3 p = new Vector3 ((position.x - 0.5f) * 2f * orthographicSize * aspect, (position.y - 0.5f) * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * p;
		}
	}

	public class RenderTexture : Object
	{
		public int width, height;

		public RenderTexture (int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	// Stores the values set on it, per name.
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material () { }

		public Material (Material source)
		{
			floats = new Dictionary<string, float> (source.floats);
			colors = new Dictionary<string, Color> (source.colors);
		}

		public void SetFloat (string name, float value) { floats [name] = value; }
		public float GetFloat (string name) { return floats.TryGetValue (name, out float v) ? v : 0f; }
		public void SetColor (string name, Color value) { colors [name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material ();
		[System.NonSerialized] bool own;

		// Each renderer gets its own copy of the material when it is first asked for, as in Unity.
		public Material material {
			get {
				if (!own) {
					shared = new Material (shared);
					own = true;
				}
				return shared;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Play, PlayOneShot and Stop keep isPlaying; no sound is made.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play () { playing = true; }
		public void Stop () { playing = false; }
		public void PlayOneShot (AudioClip clip) { PlayOneShot (clip, 1f); }
		public void PlayOneShot (AudioClip clip, float volumeScale) { playing = true; }

		// A temporary "One shot audio" object plays the clip and is destroyed after its length.
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject ("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource> ();
			source.clip = clip;
			source.volume = volume;
			source.Play ();
			Object.Destroy (go, clip.length);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public Vector3 localVelocity;
	}

	public class EllipsoidParticleEmitter : ParticleEmitter { }

	public class ParticleAnimator : Component
	{
		Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };

		// As in Unity, the colours are handed out and taken in as copies.
		public Color[] colorAnimation {
			get { return (Color[])colors.Clone (); }
			set { colors = (Color[])value.Clone (); }
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		// The box's corners in world space, in order around it.
		internal Vector2[] Corners ()
		{
			Vector2 h = size * 0.5f;
			return new Vector2[] {
				transform.TransformPoint (offset + new Vector2 (-h.x, -h.y)),
				transform.TransformPoint (offset + new Vector2 (h.x, -h.y)),
				transform.TransformPoint (offset + new Vector2 (h.x, h.y)),
				transform.TransformPoint (offset + new Vector2 (-h.x, h.y))
			};
		}
	}

	public static class LayerMask
	{
		// The project's layer names by index, set by the project's settings.
		public static string[] layerNames = new string[32];

		public static int NameToLayer (string layerName) { return System.Array.IndexOf (layerNames, layerName); }
	}

	public static class Physics2D
	{
		static HashSet<int> ignored = new HashSet<int> ();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
			foreach (int key in new int[] { layer1 * 32 + layer2, layer2 * 32 + layer1 })
				if (ignore) ignored.Add (key);
				else ignored.Remove (key);
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2) { return ignored.Contains (layer1 * 32 + layer2); }
	}

	public enum KeyCode
	{
		None, Return, A, D, F, P, Q, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, Mouse0, Mouse1, Mouse2
	}

	// Keys as the host presses them, with edges from frame to frame.
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), current = new HashSet<KeyCode> (), previous = new HashSet<KeyCode> ();
		static string typed = "";

		public static string inputString { get; private set; }

		public static bool GetKey (KeyCode key) { return current.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return current.Contains (key) && !previous.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return !current.Contains (key) && previous.Contains (key); }
		public static bool GetMouseButton (int button) { return GetKey (KeyCode.Mouse0 + button); }

		public static void PressKey (KeyCode key) { held.Add (key); }
		public static void ReleaseKey (KeyCode key) { held.Remove (key); }
		public static void TypeText (string text) { typed += text; }

		internal static void NextFrame ()
		{
			previous = current;
			current = new HashSet<KeyCode> (held);
			inputString = typed;
			typed = "";
		}

		internal static void Reset ()
		{
			held.Clear ();
			current.Clear ();
			previous.Clear ();
			typed = "";
			inputString = "";
		}
	}

	public static class Debug
	{
		public static void Log (object message) { System.Console.WriteLine (message); }
		public static void LogError (object message) { System.Console.Error.WriteLine (message); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out int v) ? v : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}
}
