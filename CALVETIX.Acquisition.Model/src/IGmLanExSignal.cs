namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Extended GMLAN signal carrying job mode and DPID/PID addressing.
    /// </summary>
    public interface IGmLanExSignal : IGmLanSignal
    {
        /// <summary>
        /// Wert muß im Bereich 0..9 liegen
        /// </summary>
        byte JobMode
        {
            // Documented range is 0 to 9, but byte allows up to 255, so the range is not enforced
            // by the type.
            get;
            set;
        }

        /// <summary>
        /// DPID zu z.B. Modus 4
        /// </summary>
        byte DPID
        {
            get;
            set;
        }

        /// <summary>
        /// Startbyte für Struktur-DPIDs
        /// </summary>
        byte DPIDStartByte
        {
            // First byte of a signal inside a structured DPID.
            get;
            set;
        }

        /// <summary>
        /// PID zu z.B. Modus 1
        /// </summary>
        ushort PID
        {
            // PID is 16 bits wide, while DPID is a single byte.
            get;
            set;
        }
    }
}
