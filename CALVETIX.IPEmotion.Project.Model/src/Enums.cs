using System;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// ParameterDataType - hat jeder Parameter in einem Projekte
    /// </summary>
    public enum ParameterDataType
    {
        /// <summary>
        /// STRING
        /// </summary>
        String,
        /// <summary>
        /// BOOL
        /// </summary>
        Bool
    }
    /// <summary>
    /// ParameterType - Enum für Eigenschaften eines Projektparameters
    /// 
    /// Wichtige Konstanten müssen mit den Initialisatoren kompatibel sein-
    /// da sie mit dem XMLStorageManager geschrieben werden.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Optional
        /// </summary>
        optional = 0,
        /// <summary>
        /// Optional., darf nicht leer sein
        /// </summary>
        notEmpty,
        /// <summary>
        /// nicht editierbar
        /// </summary>
        noEdit,
        /// <summary>
        /// Einstellbar, ist in einer Liste auswählbar
        /// </summary>
        auto,        
        /// <summary>
        /// Unsichtbar, ist nicht anzeigbar und anwählbar
        /// </summary>
        invisible,
        /// <summary>
        /// Secret
        /// </summary>
        secret
    }
}
