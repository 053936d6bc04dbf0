/*
 * Lists the outcomes a MAL description validation can report: ERROR_OK for success and one code
 * per broken rule. The rules cover header fields such as manufacturer name, symbol, caption,
 * version and watchdog timeout, the number of configuration and system templates, type ids and
 * names, base classes, and invalid or duplicated parameter, function, command and control names.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Error type safeguard class for mal classes. Returned from <see cref="MalDescription.Validate"/>
    /// </summary>
    public enum MalPoolValidationErrorType
    {
        /// <summary>
        /// As the first member it is 0, the default for an unset value of this enum.
        /// </summary>
        ERROR_OK,
        MANUFACTURER_NAME_INVALID,
        SYMBOL_INVALID,
        CAPTION_INVALID,
        DESCRIPTION_INVALID,
        VERSION_INVALID,
        CODE_NAMESPACE_INVALID,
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
        INVALID_FILE_FORMAT,
    }
}
