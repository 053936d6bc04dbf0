namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Possible mal project parameter types
    /// </summary>
    public enum ProjectParameterType
    {
        /// <summary>
        /// Parameter is optional
        /// </summary>
        Optional,

        /// <summary>
        /// Parameter value must not be empty
        /// </summary>
        NotEmpty,

        /// <summary>
        /// Parameter value cannot be edited by user
        /// </summary>
        NoEdit,

        /// <summary>
        /// Parameter value set by software
        /// </summary>
        Auto,

        /// <summary>
        /// Parameter is not visible in GUI
        /// </summary>
        Invisible,

        /// <summary>
        /// Parameter is only visible in conf signed mode
        /// </summary>
        Secret,

        /// <summary>
        /// Parameter is set explicitely by the user
        /// </summary>
        User,

        /// <summary>
        /// Dyno parameters (position, rpm unit), which the acquisition model hides
        /// </summary>
        DYNO_POS,
        DYNO_RPM_UNIT
    }
}
