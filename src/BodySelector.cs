/*
 * Lets a player choose a body sprite in a lobby panel tied to characterIdx. Start tints the panel
 * with that index's colour and spawns one hidden instance per prefab. Joined then hands those
 * instances to the joining player, freezes its Motion and takes its input device and bindings.
 * After that, FixedUpdate reads the device's horizontal axis to step through the bodies with
 * auto-repeat. PrepareForGame destroys the bodies that were not chosen, re-enables motion and
 * moves the player to a start point on the screen edge for its index.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class BodySelector : MonoBehaviour
{
	public int characterIdx;
	public GameObject[] availableBodiesPrefabs;

	private Color playerColor;
	public float selectionDeadZone = 0.3f;
	private Image img;
	private GameObject[] availableBodies;
	private int selectedBodyIdx;
	private RectTransform rectTransform;
	private Image leftArrow;
	private Image rightArrow;
	private GameObject joinInstruction;
	private GameObject readyInstruction;
	private Transform player;
	private InputDevice device;
	private ControllerInputSettings inputSettings;
	private bool ready;
	public float bodyChangeRate = 0.3f;
	/// <summary>
	/// float.MaxValue means the direction is not held: the first frame past the dead zone selects
	/// at once, and while it stays held the selection steps again every bodyChangeRate seconds.
	/// </summary>
	private float timeTillLeft = float.MaxValue;
	private float timeTillRight = float.MaxValue;

	void Start ()
	{
		ready = false;
		img = GetComponent<Image> ();
		rectTransform = GetComponent<RectTransform> ();
		playerColor = ColorMatcher.Instance.GetColor (characterIdx);
		img.color = playerColor;
		// The panel stays faint at alpha 0.1 until a player joins, and Joined raises it to 0.4.
		SetAlpha (0.1f);

		availableBodies = new GameObject[availableBodiesPrefabs.Length];

		for (int i = 0; i < availableBodiesPrefabs.Length; ++i) {
			availableBodies [i] = Instantiate (availableBodiesPrefabs [i]);
			// Each instance is renamed "Body", the same child name that Joined destroys on the
			// player before attaching these instances in its place.
			availableBodies [i].name = "Body";
			availableBodies [i].SetActive (false);
		}

		leftArrow = transform.Find ("LeftArrow").GetComponent<Image> ();
		rightArrow = transform.Find ("RightArrow").GetComponent<Image> ();
		joinInstruction = transform.Find ("JoinInstruction").gameObject;
		readyInstruction = transform.Find ("ReadyInstruction").gameObject;
		readyInstruction.SetActive (false);
	}

	void SelectBody (int idx)
	{
		// The old selection is hidden before the new one is shown, so one instance is visible even
		// when idx equals the current index.
		availableBodies [selectedBodyIdx].SetActive (false);
		availableBodies [idx].SetActive (true);
		selectedBodyIdx = idx;
	}

	void SelectNext ()
	{
		// Wraps forward: with three bodies, index 2 steps to 0.
		int next = (selectedBodyIdx + 1) % availableBodies.Length;
		SelectBody (next);
	}

	void SelectPrevious ()
	{
		// Wraps backward: index 0 steps to the last body.
		int next = selectedBodyIdx - 1;
		if (next < 0) {
			next = availableBodies.Length - 1;
		}
		SelectBody (next);
	}

	void Joined (Transform newPlayer)
	{
		SetAlpha (0.4f);
		newPlayer.GetComponent<Motion> ().enabled = false;
		newPlayer.transform.position = rectTransform.position;
		// The player's own Body child is removed, and every selectable instance is parented at the
		// player's origin and tinted with the panel colour.
		Destroy (newPlayer.Find ("Body").gameObject);
		foreach (GameObject go in availableBodies) {
			go.transform.parent = newPlayer;
			go.transform.localPosition = Vector3.zero;
			go.GetComponent<SpriteRenderer> ().color = playerColor;
		}
		// Starts on index 2, so availableBodiesPrefabs needs at least three entries.
		SelectBody (2);
		leftArrow.color = Color.white;
		rightArrow.color = Color.white;

		Controls c = newPlayer.GetComponent<Controls> ();
		device = c.device;
		inputSettings = c.controllerInput;
		player = newPlayer;
		joinInstruction.SetActive (false);
		readyInstruction.SetActive (true);
	}

	Vector3 gameStartPosition {
		get {
			Vector3 vPos = Vector3.zero;
			float outpadding = 0.15f;
			// Viewport coordinates run from 0 to 1. With 0.15 padding, index 0 starts at x 0.15
			// and half height, and index 2 at half width and y 0.85.
			switch (characterIdx) {
			case 0: // left
				vPos.x = 0 + outpadding;
				vPos.y = 0.5f;
				break;
			case 1: // right
				vPos.x = 1 - outpadding;
				vPos.y = 0.5f;
				break;
			case 2: // top
				vPos.x = 0.5f;
				vPos.y = 1 - outpadding;
				break;
			case 3: // bottom
				vPos.x = 0.5f;
				vPos.y = 0 + outpadding;
				break;
			default:
				throw new UnityException ("Weird character idx " + characterIdx);
			}
			return Camera.main.ViewportToWorldPoint (vPos);
		}
	}

	void PrepareForGame ()
	{
		foreach (GameObject go in availableBodies) {
			// Only inactive instances are destroyed, so the selected body stays on the player; the
			// null check skips entries that are already gone.
			if (go != null && !go.activeSelf) {
				Destroy (go);
			}
		}
		if (player != null) {
			player.GetComponent<Motion> ().enabled = true;
			player.transform.position = gameStartPosition;
		}
	}

	void SetAlpha (float alpha)
	{
		Color c = img.color;
		c.a = alpha;
		img.color = c;
	}


	void FixedUpdate ()
	{
		// Input is read only after Joined has set a device.
		if (device != null) {
			float horizontalMovement = device.GetControl (inputSettings.moveX).Value;
			if (horizontalMovement > selectionDeadZone) {
				if (timeTillRight == float.MaxValue) {
					SelectNext ();
					timeTillRight = bodyChangeRate;
			} else {
				timeTillRight -= Time.deltaTime;
				if (timeTillRight < 0) {
					SelectNext ();
					timeTillRight = bodyChangeRate;
				}
			}
		} else if (horizontalMovement < -selectionDeadZone) {
				if (timeTillLeft == float.MaxValue) {
					SelectPrevious ();
					timeTillLeft = bodyChangeRate;
			} else {
				timeTillLeft -= Time.deltaTime;
				if (timeTillLeft < 0) {
					SelectPrevious ();
					timeTillLeft = bodyChangeRate;
				}
			}
		} else {
				timeTillLeft = float.MaxValue;
				timeTillRight = float.MaxValue;
			}
			// WasPressed is true only on the frame the join control goes down.
			ready = device.GetControl (inputSettings.join).WasPressed;
			if (ready) {
			}
		}
	}
}
