using System;
using CALVETIX.IPEmotion.Model.Plugins;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin validation error.
    /// </summary>
    public class PluginValidationError
    {
        #region methods

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="initType">The error type.</param>
        /// <param name="malObject">The MAL-object source.</param>
        /// <param name="initParameter">The related parameter.</param>
        public PluginValidationError(PluginValidationErrorType initType, PluginObjectWithType malObject, String initParameter)
        {
            ErrorType = initType;
            // Starts empty; callers fill it later through the public setter.
            SourceName = String.Empty;
            // The derived TypeString, TypeName and TypeId properties throw if this is null.
            SourceObject = malObject;
            InfoParameter = initParameter;
        }        
        #endregion

        #region properties

        /// <summary>
        /// The validation error type.
        /// </summary>
        public PluginValidationErrorType ErrorType { get; private set; }

        /// <summary>
        /// The name of the type where the error occured.
        /// </summary>
        public string SourceName { get; set; }

        /// <summary>
        /// The related MAL-parameter.
        /// </summary>
        public string InfoParameter { get; private set; }

        /// <summary>
        /// The MAL-object.
        /// </summary>
        public PluginObjectWithType SourceObject { get; private set; }

        /// <summary>
        /// The MAL-object as string.
        /// </summary>
        public string TypeString { get { return SourceObject.ToString(); }}

        /// <summary>
        /// MAL-objects type name.
        /// </summary>
        public string TypeName { get { return SourceObject.TypeName; } }

        /// <summary>
        /// MAL-objects type ID.
        /// </summary>
        public string TypeId { get { return SourceObject.TypeId; } }
        #endregion
    }
}
