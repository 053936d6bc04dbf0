namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Option type.
    /// </summary>
    public enum PluginOptionType
    {
        ///<summary>
        /// Option type invalid.
        ///</summary>
        UNDEFINED,

        ///<summary>
        /// Option type string.
        ///</summary>
        STRING,

        ///<summary>
        /// Option type boolean.
        ///</summary>
        BOOLEAN,

        ///<summary>
        /// Option type int32.
        ///</summary>
        INT32,

        ///<summary>
        /// Option type enum int32.
        ///</summary>
        ENUM_INT32,

        ///<summary>
        /// Option type uint32.
        ///</summary>
        UINT32,

        ///<summary>
        /// Option type double.
        ///</summary>
        DOUBLE,

        ///<summary>
        /// Option type value with unit.
        ///</summary>
        VALUE_WITH_UNIT,

        ///<summary>
        /// option type external.
        ///</summary>
        EXTERNAL
    }
}
