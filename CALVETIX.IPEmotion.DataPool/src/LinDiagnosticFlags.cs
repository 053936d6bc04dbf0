using System;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Bit flags describing content of "LINDiagnostic" element of traffic LIN messages
    /// </summary>
    [Flags]
    public enum LinDiagnosticFlags : uint
    {
        /// <summary>
        /// Diagnostic bits may combine; each marks one fault seen on the LIN frame.
        /// </summary>
        Shortframe = 0x40,
        /// <summary>
        /// incomplete LIN message (only SYNC received)
        /// </summary>
        Noslaveresp = 0x20,
        Xmit = 0x10,
        Framing = 0x08,
        Parity = 0x04,
        Cksum = 0x02,
        Overrun = 0x1
    };
}
