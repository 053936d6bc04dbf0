using System;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Type of program.
    /// </summary>
    public enum ProgramType
    {
        /// <summary>
        /// No valid program type.
        /// </summary>
        None = 0x00,

        /// <summary>
        /// The program is a loaded script.
        /// </summary>
        Script = 0x01,

        /// <summary>
        /// The program is an executable file.
        /// </summary>
        ExecutableFile = 0x02,

        /// <summary>
        /// The program is a script file.
        /// </summary>
        ScriptFile = 0x03
    }
}
