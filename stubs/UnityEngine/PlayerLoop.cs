// Stand-in for Unity's engine (the player loop, the host's part): frames of 0.02 s with Awake, OnEnable,
// Start, FixedUpdate, trigger contacts, Update, Invoke, Destroy and scene loads, as Unity runs them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static List<GameObject> objects = new List<GameObject> ();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static HashSet<long> contacts = new HashSet<long> ();
		static int building;
		static bool inFrame;
		static string pendingScene;

		// Empties the world: no objects, time 0, no input, no scene loaded.
		public static void Reset ()
		{
			foreach (GameObject go in objects) MarkDestroyed (go);
			objects.Clear ();
			destroys.Clear ();
			contacts.Clear ();
			building = 0;
			inFrame = false;
			pendingScene = null;
			Time.time = 0f;
			Input.Reset ();
			InControl.InputManager.Reset ();
			SceneManager.Reset ();
			PlayerPrefs.DeleteAll ();
		}

		// Steps the world by one frame of Time.deltaTime.
		public static void Frame ()
		{
			inFrame = true;
			Time.time += Time.deltaTime;
			Input.NextFrame ();
			InControl.InputManager.Update ();
			Starts ();
			// FixedUpdate runs exactly once per frame, whereas Unity runs it as many times as
			// accumulated fixed steps require.
			Call ("FixedUpdate");
			Triggers ();
			Starts ();
			Call ("Update");
			Invokes ();
			Destroys ();
			inFrame = false;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load (scene);
			}
		}

		// Steps whole frames until the given number of seconds has passed.
		public static void Run (float seconds)
		{
			for (int i = Mathf.RoundToInt (seconds / Time.deltaTime); i > 0; --i) Frame ();
		}

		internal static void LoadScene (string name)
		{
			if (inFrame) pendingScene = name;
			else Load (name);
		}

		static void Load (string name)
		{
			foreach (GameObject go in Live ())
				if (go.transform.parent == null && !go.keep) DestroyNow (go);
			objects.RemoveAll (go => go.destroyed);
			building++;
			SceneManager.Build (name);
			building--;
			foreach (GameObject go in Live ())
				if (go.transform.parent == null) Enable (go);
		}

		internal static void Register (GameObject go) { objects.Add (go); }

		internal static List<GameObject> Live ()
		{
			return objects.FindAll (go => !go.destroyed);
		}

		// Awake and OnEnable for the components of an active object and its children, once built.
		internal static void Enable (GameObject go)
		{
			if (building > 0 || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.destroyed) continue;
				if (!m.awoken) {
					m.awoken = true;
					Send (m, "Awake");
				}
				if (m.enabled && !m.onEnabled) {
					m.onEnabled = true;
					Send (m, "OnEnable");
				}
			}
			foreach (Transform child in go.transform)
				Enable (child.gameObject);
		}

		internal static void Disable (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour m && m.onEnabled) {
					m.onEnabled = false;
					Send (m, "OnDisable");
				}
			foreach (Transform child in go.transform)
				Disable (child.gameObject);
		}

		internal static void EnabledChanged (MonoBehaviour m)
		{
			if (m.enabled) Enable (m.gameObject);
			else if (m.onEnabled) {
				m.onEnabled = false;
				Send (m, "OnDisable");
			}
		}

		internal static MethodInfo FindMethod (System.Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			MethodInfo found;
			if (methods.TryGetValue (key, out found)) return found;
			for (System.Type t = type; found == null && t != null && t != typeof (MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (found == null || m.GetParameters ().Length == (withArgument ? 1 : 0)))
						found = m;
			methods [key] = found;
			return found;
		}

		// Calls a lifecycle method; an exception is logged and the loop goes on, as in Unity.
		static void Send (Component c, string name, object argument = null)
		{
			MethodInfo m = FindMethod (c.GetType (), name, argument != null);
			if (m == null) return;
			try {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new object[] { argument });
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			foreach (GameObject go in Live ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour m && m.awoken)
						yield return m;
		}

		static void Starts ()
		{
			foreach (MonoBehaviour m in new List<MonoBehaviour> (Running ()))
				if (!m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					Send (m, "Start");
				}
		}

		static void Call (string name)
		{
			foreach (MonoBehaviour m in new List<MonoBehaviour> (Running ()))
				if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy)
					Send (m, name);
		}

		// An invoke that falls due while its object is inactive is passed over: inactive objects get no calls.
		static void Invokes ()
		{
			foreach (MonoBehaviour m in new List<MonoBehaviour> (Running ()))
				foreach (MonoBehaviour.Invocation i in m.invocations.ToArray ()) {
					if (m.destroyed || i.due > Time.time + 0.0001f || !m.invocations.Contains (i)) continue;
					if (i.rate > 0f) i.due += i.rate;
					else m.invocations.Remove (i);
					if (m.gameObject.activeInHierarchy) Send (m, i.method);
				}
		}

		// Each pair of enabled boxes on active objects, whose layers touch, that overlap now and did
		// not the frame before gets OnTriggerEnter2D on both objects.
		static void Triggers ()
		{
			// Neither a trigger flag nor a Rigidbody2D is checked, and only the enter message is
			// sent, whereas Unity sends trigger messages only when one collider of the pair is a
			// trigger and one has a Rigidbody2D, and also sends stay and exit messages.
			List<BoxCollider2D> boxes = new List<BoxCollider2D> ();
			foreach (GameObject go in Live ())
				if (go.activeInHierarchy)
					foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D> ())
						if (box.enabled) boxes.Add (box);
			Vector2[][] corners = boxes.ConvertAll (b => b.Corners ()).ToArray ();
			HashSet<long> now = new HashSet<long> ();
			List<KeyValuePair<BoxCollider2D, BoxCollider2D>> entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>> ();
			for (int i = 0; i < boxes.Count; ++i)
				for (int j = i + 1; j < boxes.Count; ++j) {
					if (Physics2D.GetIgnoreLayerCollision (boxes [i].gameObject.layer, boxes [j].gameObject.layer)) continue;
					if (!Overlap (corners [i], corners [j]) || !Overlap (corners [j], corners [i])) continue;
					long key = (long)boxes [i].GetInstanceID () << 32 | (uint)boxes [j].GetInstanceID ();
					now.Add (key);
					if (!contacts.Contains (key)) entered.Add (new KeyValuePair<BoxCollider2D, BoxCollider2D> (boxes [i], boxes [j]));
				}
			contacts = now;
			foreach (var pair in entered) {
				Trigger (pair.Key.gameObject, pair.Value);
				Trigger (pair.Value.gameObject, pair.Key);
			}
		}

		static void Trigger (GameObject go, Collider2D other)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray ())
				if (c is MonoBehaviour m && !m.destroyed) Send (m, "OnTriggerEnter2D", other);
		}

		// Separating axis test along the edges of the first box.
		static bool Overlap (Vector2[] a, Vector2[] b)
		{
			for (int e = 0; e < 2; ++e) {
				Vector2 axis = a [e + 1] - a [e];
				axis = new Vector2 (-axis.y, axis.x);
				float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
				foreach (Vector2 p in a) { float d = axis.x * p.x + axis.y * p.y; minA = Mathf.Min (minA, d); maxA = Mathf.Max (maxA, d); }
				foreach (Vector2 p in b) { float d = axis.x * p.x + axis.y * p.y; minB = Mathf.Min (minB, d); maxB = Mathf.Max (maxB, d); }
				if (maxA < minB || maxB < minA) return false;
			}
			return true;
		}

		internal static void ScheduleDestroy (Object obj, float t)
		{
			if ((object)obj != null) destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		static void Destroys ()
		{
			foreach (var d in destroys.ToArray ())
				if (d.Value <= Time.time + 0.0001f) {
					destroys.Remove (d);
					DestroyNow (d.Key);
				}
			objects.RemoveAll (go => go.destroyed);
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour m && m.onEnabled) {
					m.onEnabled = false;
					Send (m, "OnDisable");
				}
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			Disable (go);
			MarkDestroyed (go);
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed (child.gameObject);
		}

		// Copies the object and its children with each component's public fields, pointing fields
		// that refer inside the copied hierarchy at the copy's counterparts. Unless placed, the copy
		// stands where the original does.
		internal static Object Clone (Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			building++;
			GameObject copy = CloneObject (source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c) CopyFields (c, (Component)pair.Value, map);
			building--;
			copy.name = source.name + "(Clone)";
			if (place) {
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			} else {
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
			}
			Enable (copy);
			return map [original];
		}

		static GameObject CloneObject (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name) { tag = source.tag, layer = source.layer };
			map [source] = copy;
			foreach (Component c in source.components)
				map [c] = c is Transform && !(c is RectTransform) ? copy.transform : copy.AddComponent (c.GetType ());
			if (!source.activeSelf) copy.SetActive (false);
			foreach (Transform child in source.transform) {
				CloneObject (child.gameObject, map).transform.parent = copy.transform;
			}
			return copy;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (System.Type t = from.GetType (); t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Private fields of game types are never copied, even those Unity would
					// serialize with SerializeField. Public fields of types Unity does not
					// serialize are still copied, holding the original's reference unless they are
					// arrays or generic lists.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || t.Assembly == typeof (Object).Assembly) || typeof (System.Delegate).IsAssignableFrom (f.FieldType)) continue;
					f.SetValue (to, CopyValue (f.GetValue (from), map));
				}
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null) return map.TryGetValue (o, out Object mapped) ? mapped : o;
			if (value is System.Array array) {
				System.Array copy = (System.Array)array.Clone ();
				for (int i = 0; i < copy.Length; ++i) copy.SetValue (CopyValue (copy.GetValue (i), map), i);
				return copy;
			}
			if (value is System.Collections.IList list && value.GetType ().IsGenericType) {
				System.Collections.IList copy = (System.Collections.IList)System.Activator.CreateInstance (value.GetType ());
				foreach (object item in list) copy.Add (CopyValue (item, map));
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 s, whereas Unity's deltaTime follows the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return SceneManager.GetActiveScene ().name; } }

		public static void LoadLevel (string name) { SceneManager.LoadScene (name); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> ();
		static string active;

		internal static void Reset () { active = null; }

		// The host's part: the build of a scene by name, as a scene file would hold it.
		public static void Register (string name, System.Action build) { scenes [name] = build; }

		public static Scene GetActiveScene () { return new Scene { name = active }; }

		public static void LoadScene (string name)
		{
			// An unknown scene throws here, whereas Unity logs an error that the scene is not in
			// the build.
			if (!scenes.ContainsKey (name)) throw new UnityException ("Scene '" + name + "' is not registered");
			// Outside Frame the scene is built at once, whereas Unity always loads it in the next
			// frame.
			PlayerLoop.LoadScene (name);
		}

		internal static void Build (string name)
		{
			active = name;
			scenes [name] ();
		}
	}
}
