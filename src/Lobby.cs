/*
 * Runs the join screen where players claim a keyboard layout or controller, confirm they are ready
 * and then move together into the game scene. Pressing a join control once creates the player
 * under playersParent, hands it to the BodySelector with the same index and puts its input on an
 * awaiting list. Pressing join again on a later frame removes it from that list. When at least one
 * player exists and nobody is awaiting, playersParent and keepObjects are kept across the scene
 * load and the game scene is loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;

public class Lobby : MonoBehaviour {

    public Transform playersParent;

    public Transform playersPrefab;

    public string gameSceneName;

    public GameObject[] keepObjects;

    public GameObject panelsPanel;

    /// <summary>
    /// Both keyboard layouts can join at once. Each join takes its layout out of
    /// availableKeyboardInputs, so one layout yields at most one player.
    /// </summary>
    public KeyboardInputSettings[] keyboardInputs = new KeyboardInputSettings[] {
            new KeyboardInputSettings() {
                join = KeyCode.RightShift,
                shoot = KeyCode.P,
                up = KeyCode.UpArrow,
                right = KeyCode.RightArrow,
                down = KeyCode.DownArrow,
                left = KeyCode.LeftArrow
            },
            new KeyboardInputSettings() {
                join = KeyCode.Q,
                shoot = KeyCode.F,
                up = KeyCode.W,
                right = KeyCode.D,
                down = KeyCode.S,
                left = KeyCode.A
            }
        };
    /// <summary>
    /// All controller players share this mapping; only the device differs.
    /// </summary>
    public ControllerInputSettings defaultControllerInput = new ControllerInputSettings()
    {
        join = InputControlType.Start,
        shoot = InputControlType.RightTrigger,
        revive = InputControlType.Action1,
        moveX = InputControlType.LeftStickX,
        moveY = InputControlType.LeftStickY,
        aimX = InputControlType.RightStickX,
        aimY = InputControlType.RightStickY
    };
    /// <summary>
    /// Counts the players created and picks the BodySelector that each new player is sent to.
    /// </summary>
    private int nextPlayerIdx = 0;
    private List<KeyboardInputSettings> availableKeyboardInputs;
    private List<KeyboardInputSettings> awaitingJoinKeyboards = new List<KeyboardInputSettings>();
    private List<InputDevice> awaitingJoinControllers = new List<InputDevice>();
    private BodySelector[] bodySelectors;
    // Use this for initialization
    void Start () {
        Cursor.visible = false;
        availableKeyboardInputs = new List<KeyboardInputSettings>(keyboardInputs);
        bodySelectors = panelsPanel.GetComponentsInChildren<BodySelector>();
	}

    void LoadGame()
    {
        DontDestroyOnLoad(playersParent);
        foreach (var gameobject in keepObjects)
        {
            DontDestroyOnLoad(gameobject);
        }
        foreach (var bodySelector in bodySelectors)
        {
            // Sent without DontRequireReceiver, so Unity logs an error for any selector lacking
            // PrepareForGame.
            bodySelector.SendMessage("PrepareForGame");
        }
        foreach(Transform player in playersParent)
        {
            player.SendMessage("PrepareForGame", SendMessageOptions.DontRequireReceiver);
        }
        Application.LoadLevel(gameSceneName);
    }

    bool IsEveryoneReady()
    {
        // At least one player must exist, so an empty lobby never starts.
        return playersParent.childCount > 0 && awaitingJoinKeyboards.Count == 0 && awaitingJoinControllers.Count == 0;
    }

    bool IsDeviceFree(InputDevice device)
    {
        foreach (Transform player in playersParent)
        {
            Controls playerControls = player.GetComponent<Controls>();
            // Each new device is compared against the existing players' devices, so one controller
            // backs at most one player.
            if (playerControls.device == device)
            {
                return false;
            }
        }
        return true;
    }
    void CreatePlayer(InputDevice device, ControllerInputSettings controllerInputSettings, KeyboardInputSettings keyboardInputSettings)
    {
        Transform player = Instantiate(playersPrefab);
        player.parent = playersParent;

        Controls controls = player.gameObject.GetComponent<Controls>();
        controls.device = device;
        controls.controllerInput = defaultControllerInput;
        controls.keyboardInput = keyboardInputSettings;

        player.SendMessage("Joined", nextPlayerIdx, SendMessageOptions.DontRequireReceiver);
        this.bodySelectors[this.nextPlayerIdx].SendMessage("Joined", player);
        nextPlayerIdx++;
    }

    bool HandleControllerJoins()
    {
        bool createdPlayerThisFrame = false;
        // Only InputManager.ActiveDevice is checked, so at most one controller joins per frame.
        var device = InputManager.ActiveDevice;
        if (device.GetControl(this.defaultControllerInput.join).WasPressed && this.IsDeviceFree(device))
        {
            CreatePlayer(device, this.defaultControllerInput, null);
            this.awaitingJoinControllers.Add(device);
            
            createdPlayerThisFrame = true;
        }

        return createdPlayerThisFrame;

    }

    bool HandleKeyboardJoins()
    {
        KeyboardInputSettings takenKeyboardInput = null;
        // ToArray iterates a copy, since joined layouts are removed from the list inside the loop.
        foreach (var keyboardInput in availableKeyboardInputs.ToArray())
        {
            if (Input.GetKeyDown(keyboardInput.join))
            {
                // Both layouts can join on the same step; each is removed and queued as awaiting.
                CreatePlayer(null, null, keyboardInput);
                takenKeyboardInput = keyboardInput;
                availableKeyboardInputs.Remove(takenKeyboardInput);
                awaitingJoinKeyboards.Add(takenKeyboardInput);
            }
        }
        
        return takenKeyboardInput != null;
    }

    bool HandleJoins()
    {
        // Both handlers run before the results are combined, so a controller join does not skip
        // keyboard joins in the same frame.
        bool controllerCreatedPlayer =  HandleControllerJoins();
        bool keyboardCreatedPlayer =  HandleKeyboardJoins();
        return controllerCreatedPlayer || keyboardCreatedPlayer;
    }

    void HandleReady()
    {
        // Pressing join again marks an awaiting player ready, and no step here puts a player back
        // on the awaiting lists.
        this.awaitingJoinControllers.RemoveAll((controller) =>
        {
            return controller.GetControl(this.defaultControllerInput.join).WasPressed;
        });
        this.awaitingJoinKeyboards.RemoveAll((keyboardInput) =>
        {
            return Input.GetKeyDown(keyboardInput.join);
        });
    }

    /// <summary>
    /// Input is polled once per frame, so each key-down edge is read once.
    /// </summary>
    void Update()
   {
        bool createdPlayer = HandleJoins();
        if (!createdPlayer) // Prevents players from being ready/marked ready/unready/whatever causing player-creation
        {
            HandleReady();
            if (IsEveryoneReady())
            {
                LoadGame();
            }
        }
	}
}
