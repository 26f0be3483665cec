// Stand-in for Unity's UI (UnityEngine.UI): Text, Image, Shadow and InputField keep what the game
// sets; nothing is drawn. The InputField takes typed text while selected, as Unity's does.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent (typeof (RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return GetComponent<RectTransform> (); } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic { }

	public class Shadow : MonoBehaviour
	{
		public Color effectColor = new Color (0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2 (1f, -1f);
	}

	public class InputField : MonoBehaviour
	{
		public class SubmitEvent : UnityEvent<string> { }

		static InputField selected;

		public Text textComponent;
		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent ();

		public void Select () { selected = this; }

		// While selected, typed text goes into the field and its text component; Return ends the edit.
		void Update ()
		{
			if (selected != this) return;
			foreach (char c in Input.inputString)
				text = c == '\b' ? text.Substring (0, System.Math.Max (0, text.Length - 1)) : text + c;
			if (textComponent != null) textComponent.text = text;
			if (Input.GetKeyDown (KeyCode.Return)) {
				selected = null;
				onEndEdit.Invoke (text);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0> (T0 arg0);

	public class UnityEvent<T0>
	{
		event UnityAction<T0> listeners;

		public void AddListener (UnityAction<T0> call) { listeners += call; }

		public void Invoke (T0 arg0)
		{
			if (listeners != null) listeners (arg0);
		}
	}
}
