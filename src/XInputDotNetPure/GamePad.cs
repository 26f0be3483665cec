/*
 * Static wrapper over native XInput imports. GetState allocates unmanaged memory for the raw
 * state, lets the native call fill it, and copies it into a managed struct. It then wraps that
 * struct with a flag taken from the call's return value and the chosen dead-zone mode.
 * SetVibration passes the motor strengths straight through.
 */
using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	/// <summary>
	/// Interface between programer and game pad.
	/// </summary>
	public class GamePad
	{
		public static GamePadState GetState(PlayerIndex playerIndex)
		{
			// This overload uses the IndependentAxes dead zone.
			return GetState(playerIndex, GamePadDeadZone.IndependentAxes);
		}

		public static GamePadState GetState(PlayerIndex playerIndex, GamePadDeadZone deadZone)
		{
			// The buffer size comes from RawState's marshalled layout, and the finally block frees
			// it even if the native call or the copy throws.
			IntPtr statePtr = Marshal.AllocHGlobal( Marshal.SizeOf(typeof(GamePadState.RawState)) );
			try
			{
				uint packetNumber = Imports.XInputGamePadGetState((uint)playerIndex, statePtr);
				GamePadState.RawState rawState = (GamePadState.RawState)Marshal.PtrToStructure(statePtr, typeof(GamePadState.RawState));
				
				return new GamePadState( (packetNumber == 0), rawState, deadZone);
			}
			finally
			{
				Marshal.FreeHGlobal(statePtr);
			}
		}

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			Imports.XInputGamePadSetState((uint)playerIndex, leftMotor, rightMotor);
		}

		public GamePad() {}
	}
}
