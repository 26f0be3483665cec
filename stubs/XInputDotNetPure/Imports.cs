// Stand-in for XInputDotNet's native layer (XInputInterface): a device stand-in holding a settable state per pad index.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	public struct GamePadState
	{
		/// <summary>
		/// XINPUT_STATE as XInput lays it out: the packet number, then XINPUT_GAMEPAD (16 bytes in all).
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RawState
		{
			public uint dwPacketNumber;
			public GamePad Gamepad;

			public struct GamePad
			{
				public ushort wButtons;
				public byte bLeftTrigger;
				public byte bRightTrigger;
				public short sThumbLX;
				public short sThumbLY;
				public short sThumbRX;
				public short sThumbRY;
			}
		}

		bool isConnected;
		uint packetNumber;

		/// <summary>
		/// GamePadDeadZone is declared in the game's assembly (src/XInputDotNetPure), which this
		/// assembly cannot see, so the dead zone comes in as its Enum; nothing here reads it.
		/// </summary>
		public GamePadState(bool isConnected, RawState rawState, Enum deadZone)
		{
			this.isConnected = isConnected;
			packetNumber = rawState.dwPacketNumber;
		}

		public bool IsConnected
		{
			get { return isConnected; }
		}

		public uint PacketNumber
		{
			get { return packetNumber; }
		}
	}

	public static class Imports
	{
		const uint ERROR_DEVICE_NOT_CONNECTED = 1167;

		static Dictionary<uint, GamePadState.RawState> pads = new Dictionary<uint, GamePadState.RawState>();
		static Dictionary<uint, float[]> motors = new Dictionary<uint, float[]>();

		public static uint XInputGamePadGetState(uint playerIndex, IntPtr pState)
		{
			GamePadState.RawState state;
			bool attached = pads.TryGetValue(playerIndex, out state);
			// A missing pad reads as a zeroed state, as XInput leaves nothing useful behind.
			Marshal.StructureToPtr(attached ? state : new GamePadState.RawState(), pState, false);
			return attached ? 0 : ERROR_DEVICE_NOT_CONNECTED;
		}

		public static void XInputGamePadSetState(uint playerIndex, float leftMotor, float rightMotor)
		{
			motors[playerIndex] = new float[] { leftMotor, rightMotor };
		}

		// Host side, for tests.

		/// <summary>
		/// Attaches a pad at playerIndex (or replaces its state); GetState then reads it as connected.
		/// </summary>
		public static void SetState(uint playerIndex, GamePadState.RawState state)
		{
			pads[playerIndex] = state;
		}

		/// <summary>
		/// Detaches every pad and forgets every motor speed.
		/// </summary>
		public static void Reset()
		{
			pads.Clear();
			motors.Clear();
		}

		/// <summary>
		/// The last speeds SetVibration gave playerIndex as {left, right}; {0, 0} if none were given.
		/// </summary>
		public static float[] Motors(uint playerIndex)
		{
			float[] speeds;
			return motors.TryGetValue(playerIndex, out speeds) ? speeds : new float[] { 0f, 0f };
		}
	}
}
