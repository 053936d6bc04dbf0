using System;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Type of program mode.
    /// </summary>
    public enum ProgramMode
    {
        /// <summary>
        /// Waits until script execution has finished.
        /// </summary>
        Synchron = 0x00,

        /// <summary>
        /// Executes script and immediately returns.
        /// </summary>
        Asynchron = 0x01
    }
}
