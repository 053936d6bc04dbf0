namespace CALVETIX.Shared
{
    /// <summary>
    /// Field command type.
    /// </summary>
    public enum FieldCommandType : uint
    {
        /// <summary>
        /// Field command to fetch project parameters.
        /// </summary>
        PROJECT_PARAM = 0,
        /// <summary>
        /// Field command to fetch data properties.
        /// </summary>
        DATA_PROPERTY = 1,
        /// <summary>
        /// Field command to get the current date/time.
        /// </summary>
        DATETIME = 2,
        /// <summary>
        /// The field command to execute a mirco command script.
        /// </summary>
        SCRIPT_INVOKE = 3,
        /// <summary>
        /// Default Type.
        /// </summary>
        NOT_DEFINED = 4,
        /// <summary>
        /// Values are explicit and fixed; they may be persisted or compared numerically, so
        /// existing numbers must not be reassigned.
        /// </summary>
        GROUP_PROPERTY = 5,
        /// <summary>
        /// Measurement window values such as cursor positions, deltas, minimum, maximum and mean.
        /// </summary>
        MEA_WND_PROPERTY = 6,
        /// <summary>
        /// New types must take values above 7, since 4 already marks an undefined type.
        /// </summary>
        SINGLE_VALUE = 7
    }

    /// <summary>
    /// Field command error codes.
    /// </summary>
    public enum FieldCommandError : uint
    {
        /// <summary>
        /// No error occured.
        /// </summary>
        NO_ERROR = 0,
        /// <summary>
        /// This field command does not exist.
        /// </summary>
        E_NOT_EXISTING_FIELD_COMMAND = 1,
        /// <summary>
        /// Wrong Format.
        /// </summary>
        E_WRONG_FORMAT = 2,
        /// <summary>
        /// Desired Data is not available.
        /// </summary>
        E_NO_AVAILABLE_DATA = 3,
        /// <summary>
        /// Unexpected Error.
        /// </summary>
        E_UNEXPECTED_ERROR = 4,
        /// <summary>
        /// Wrong Parameter Format.
        /// </summary>
        E_WRONG_PARAMETER = 5
    }
}
