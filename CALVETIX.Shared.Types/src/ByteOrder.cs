namespace CALVETIX.Shared.Types {
    /// <summary>
	/// Byteorder.
	/// </summary>
	public enum ByteOrder {

		NO_ORDER = 0,
		INTEL = 1,
		MOTOROLA_BACK = 2,
		/// <summary>
		/// MOTOROLA is an alias of MOTOROLA_BACK (both 2); converting 2 to text yields either name.
		/// </summary>
		MOTOROLA = 2,
		MOTOROLA_FORW = 3,
		INVALID = -1,
		/// <summary>
		/// Motorola with the start bit at the signal's least significant bit.
		/// </summary>
		MotorolaForwardLsb = 4,
	}
}
