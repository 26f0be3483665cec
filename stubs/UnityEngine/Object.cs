// Stand-in for Unity's engine (UnityEngine object model): Object, GameObject, Component, Behaviour,
// MonoBehaviour, written from the game's calls. The player loop that drives them is in PlayerLoop.cs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		[System.NonSerialized] int id = nextId++;
		[System.NonSerialized] internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID () { return id; }

		static bool IsNull (Object o) { return (object)o == null || o.destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull (this); }
		public override int GetHashCode () { return id; }
		/// <summary>
		/// Gives the bare name, whereas Unity's ToString appends the type in parentheses.
		/// </summary>
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		public static Object Instantiate (Object original)
		{
			return PlayerLoop.Clone (original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return PlayerLoop.Clone (original, true, position, rotation);
		}

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { PlayerLoop.ScheduleDestroy (obj, t); }

		public static void DontDestroyOnLoad (Object target)
		{
			// Marks the root of the object's hierarchy as kept, whereas Unity only warns when the
			// object is not itself a root and leaves it to be unloaded.
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			T[] all = FindObjectsOfType<T> ();
			return all.Length > 0 ? all [0] : null;
		}

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in PlayerLoop.Live ()) {
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add (g);
				foreach (Component c in go.components.ToArray ())
					if (c is T t) found.Add (t);
			}
			return found.ToArray ();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[System.NonSerialized] internal List<Component> components = new List<Component> ();
		[System.NonSerialized] internal bool keep;
		[System.NonSerialized] bool active = true;
		/// <summary>
		/// Any string is accepted, whereas assigning a tag that is not defined throws in Unity.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			Component t = new Transform ();
			t.go = this;
			components.Add (t);
			PlayerLoop.Register (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == active) return;
			if (!value) PlayerLoop.Disable (this);
			active = value;
			if (value) PlayerLoop.Enable (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (System.Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.m_Type0) == null) AddComponent (r.m_Type0);
			Component c = (Component)System.Activator.CreateInstance (type, true);
			c.go = this;
			if (c is Transform t) {
				t.Take (transform);
				components [0] = t;
				return t;
			}
			components.Add (c);
			PlayerLoop.Enable (this);
			return c;
		}

		public Component GetComponent (System.Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c)) return c;
			return null;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default (T);
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T t) found.Add (t);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : default (T);
		}

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform)
				Collect (child.gameObject, found);
		}

		/// <summary>
		/// Climbs through inactive parents as well, whereas Unity's GetComponentInParent without
		/// includeInactive only returns components on active objects.
		/// </summary>
		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) return c;
			}
			return default (T);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }

		// Reaches every component of an active object that has the method, enabled or not.
		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Receive (methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards (string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.activeInHierarchy && t.gameObject.Receive (methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}

		bool Receive (string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = PlayerLoop.FindMethod (c.GetType (), methodName, value != null);
				if (m == null) continue;
				received = true;
				object[] args = m.GetParameters ().Length == 0 ? null : new object[] { value };
				try {
					m.Invoke (c, args);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				}
			}
			return received;
		}

		public static GameObject Find (string name)
		{
			foreach (GameObject go in PlayerLoop.Live ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in PlayerLoop.Live ())
				if (go.tag == tag && go.activeInHierarchy) found.Add (go);
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		[System.NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }

		public void SendMessage (string methodName) { go.SendMessage (methodName); }
		public void SendMessage (string methodName, SendMessageOptions options) { go.SendMessage (methodName, options); }
		public void SendMessage (string methodName, object value) { go.SendMessage (methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { go.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (this is MonoBehaviour m) PlayerLoop.EnabledChanged (m);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Invocation
		{
			public string method;
			public float due;
			public float rate;
		}

		[System.NonSerialized] internal bool awoken, onEnabled, started;
		[System.NonSerialized] internal List<Invocation> invocations = new List<Invocation> ();

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1f); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			invocations.Add (new Invocation { method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) { invocations.RemoveAll (i => i.method == methodName); }
		public bool IsInvoking (string methodName) { return invocations.Exists (i => i.method == methodName); }

		public static void print (object message) { Debug.Log (message); }
	}

	[System.AttributeUsage (System.AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : System.Attribute
	{
		public System.Type m_Type0;
		public RequireComponent (System.Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[System.AttributeUsage (System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }

	public class UnityException : System.Exception
	{
		public UnityException (string message) : base (message) { }
	}
}
