namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Command type.
    /// </summary>
    public enum PluginCommandType
    {
        ///<summary>
        /// parameter type undefined
        ///</summary>
        UNDEFINED,

        ///<summary>
        /// parameter type void
        ///</summary>
        VOID,

        ///<summary>
        /// parameter type string
        ///</summary>
        STRING,

        ///<summary>
        /// parameter type boolean
        ///</summary>
        BOOLEAN,

        ///<summary>
        /// parameter type int8
        ///</summary>
        INT8,

        ///<summary>
        /// parameter type uint8
        ///</summary>
        UINT8,

        ///<summary>
        /// parameter type int16
        ///</summary>
        INT16,

        ///<summary>
        /// parameter type uint16
        ///</summary>
        UINT16,

        ///<summary>
        /// parameter type int32
        ///</summary>
        INT32,

        ///<summary>
        /// parameter type uint32
        ///</summary>
        UINT32,

        ///<summary>
        /// parameter type float
        ///</summary>
        FLOAT,

        ///<summary>
        /// parameter type double
        ///</summary>
        DOUBLE,

        ///<summary>
        /// parameter type byte array
        ///</summary>
        BYTE_ARRAY
    }
}
