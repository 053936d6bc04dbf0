/*
 * Lists the outcomes of plugin validation, with ERROR_OK for success and one code for each failed
 * check.
 */
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// All error types for validation.
    /// </summary>
    public enum PluginValidationErrorType
    {
        ///<summary>
        /// valid parameter value
        ///</summary>
        ERROR_OK,

        /// <summary>
        /// The entries are numbered implicitly from ERROR_OK = 0 upward. Inserting an entry here
        /// shifts the integer value of every entry below it.
        /// </summary>
        MANUFACTURER_NAME_INVALID,

        SYMBOL_INVALID,

        CAPTION_INVALID,

        DESCRIPTION_INVALID,

        VERSION_INVALID,

        CODE_NAMESPACE_INVALID,

        /// <summary>
        /// This entry and the next form a pair, one for a watchdog timeout below range and one for
        /// a timeout above range.
        /// </summary>
        WATCHDOG_TIMEOUT_LOW,

        WATCHDOG_TIMEOUT_HIGH,

        MORE_THAN_ONE_CONFIGURATION_TEMPLATE,

        NO_CONFIGURATION_TEMPLATE,

        NO_SYSTEM_TEMPLATE,

        TYPE_ID_INVALID,

        TYPE_ID_MULTIPLE,

        TYPE_NAME_INVALID,

        TYPE_NAME_MULTIPLE,

        CREATION_NAME_INVALID,

        ABSTRACT_CLASS_AS_CHILD,

        BASE_CLASS_TYPE_ID_INVALID,

        WRONG_CLASS_AS_BASE_CLASS,

        CHILD_TYPE_ID_MULTIPLE,

        ///<summary>
        /// property cannot be read only
        ///</summary>
        PROPERTY_READ_ONLY_NOT_ALLOWED,

        PARAMETER_NAME_INVALID,

        PARAMETER_NAME_MULTIPLE,

        FUNCTION_NAME_INVALID,

        FUNCTION_NAME_MULTIPLE,

        COMMAND_NAME_INVALID,

        COMMAND_NAME_MULTIPLE,

        COMMAND_CODE_MULTIPLE,

        COMMAND_CAPTION_INVALID,

        CONTROL_NAME_INVALID,

        CONTROL_CAPTION_INVALID,

        CONTROL_NAME_MULTIPLE,

        CONTROL_PARAMETER_INVALID,

        CONTROL_PARAMETER_MULTIPLE,

        /// <summary>
        /// Last value; appending new codes after it keeps all existing numbers unchanged.
        /// </summary>
        INVALID_FILE_FORMAT
    }
}
