namespace XInputDotNetPure
{
	#pragma warning disable 1591


	//
	// These are the value types XInput likes to use when
	// reading and updating state information. Of course,
	// all we really need is the value types, but the class
	// names help indicate where they come from.
	//


	public enum ButtonState : int
	{
		/// <summary>
		/// Pressed is 0, so it is the default value.
		/// </summary>
		Pressed,
		Released
	}


	public enum GamePadDeadZone : int
	{
		Circular,
		IndependentAxes,
		None
	}

	/// <summary>
	/// Zero-based: One is 0 and Four is 3.
	/// </summary>
	public enum PlayerIndex
	{
		One,
		Two,
		Three,
		Four
	}

	#pragma warning restore 1591
}
