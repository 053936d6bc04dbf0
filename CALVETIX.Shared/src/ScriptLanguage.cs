using System;

namespace CALVETIX.Shared
{
    /// <summary>
    /// The script languages that are currently supported.
    /// </summary>
    public enum ScriptLanguage
    {
        /// <summary>
        /// Default Language is unknown.
        /// </summary>
        UNKNOWN = 0,
        
        /// <summary>
        /// For Visual Basic Script.
        /// </summary>
        VBScript,
        
        /// <summary>
        /// For Python scripts.
        /// </summary>
        Python
    } //.. End Of Enum ScriptLanguage


    // ##################################################################################
} //.. End Of Namespace
