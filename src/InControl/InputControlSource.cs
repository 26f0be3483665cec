/*
 * Reads an input's float value or bool state from a given device.
 */
namespace InControl
{
	// @cond nodoc
	public interface InputControlSource
	{
		float GetValue( InputDevice inputDevice );
		bool  GetState( InputDevice inputDevice );
	}
	// @endcond
}
