// Stand-in for InControl (the parts src/InControl lacks): pads the host attaches, whose controls it
// sets, read with edges from frame to frame. No pad hardware is read.
using System.Collections.Generic;

namespace InControl
{
	public enum InputControlType
	{
		LeftStickX, LeftStickY, RightStickX, RightStickY, RightTrigger, Action1, Start
	}

	public class InputControl
	{
		internal float next;
		float value, lastValue;

		public float Value { get { return value; } }
		public bool IsPressed { get { return System.Math.Abs (value) > 0.5f; } }
		public bool WasPressed { get { return IsPressed && System.Math.Abs (lastValue) <= 0.5f; } }
		public bool WasReleased { get { return !IsPressed && System.Math.Abs (lastValue) > 0.5f; } }

		internal bool Update ()
		{
			lastValue = value;
			value = next;
			return value != lastValue && value != 0f;
		}
	}

	public class InputDevice
	{
		Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl> ();

		public InputDevice (string name) { }

		public InputControl GetControl (InputControlType controlType)
		{
			if (!controls.ContainsKey (controlType)) controls [controlType] = new InputControl ();
			return controls [controlType];
		}

		// The host's part: the value the control reads from the next frame on.
		public void SetControl (InputControlType controlType, float value) { GetControl (controlType).next = value; }

		internal bool Update ()
		{
			bool input = false;
			foreach (InputControl c in controls.Values) input |= c.Update ();
			return input;
		}
	}

	public static class InputManager
	{
		static List<InputDevice> devices = new List<InputDevice> ();
		static InputDevice none = new InputDevice ("None");
		static InputDevice active;

		// The device that last had input; one reading zero while none has.
		public static InputDevice ActiveDevice { get { return active ?? none; } }

		public static void AttachDevice (InputDevice device) { devices.Add (device); }

		public static void Update ()
		{
			foreach (InputDevice device in devices)
				if (device.Update ()) active = device;
		}

		public static void Reset ()
		{
			devices.Clear ();
			active = null;
		}
	}
}
