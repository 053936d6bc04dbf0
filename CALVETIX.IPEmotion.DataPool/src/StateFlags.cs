using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Describes Flag bits in "state" element of traffic bus messages
    /// </summary>
	[Flags]
	public enum StateFlags : byte
	{
		/// <summary>
		/// State bits may combine with a bitwise or; check each bit separately.
		/// </summary>
		ErrorDetected = 0x01,
        BusOff = 0x20,
        ErrorActive = 0x40,
        /// <summary>
        /// LinError and ErrorActive share the same bit; the message type decides which applies.
        /// </summary>
        LinError = 0x40,
        /// <summary>
        /// LIN-NO-LENGTH or Flexray frame contains no data (e.g statistic frame)
        /// </summary>
        LinNoLength = 0x80 
	};
}
