namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Member value type.
    /// </summary>
    public enum MalMemberValueType
    {
        ///<summary>
        /// Unknown member value type.
        ///</summary>
        UNDEFINED,

        ///<summary>
        /// Member value type string.
        ///</summary>
        STRING,

        ///<summary>
        /// Member value type boolean.
        ///</summary>
        BOOLEAN,

        ///<summary>
        /// Member value type int8.
        ///</summary>
        INT8,

        ///<summary>
        /// Member value type uint8.
        ///</summary>
        UINT8,

        ///<summary>
        /// Member value type int16.
        ///</summary>
        INT16,

        ///<summary>
        /// Member value type uint16.
        ///</summary>
        UINT16,

        ///<summary>
        /// Member value type int32.
        ///</summary>
        INT32,

        ///<summary>
        /// Member value type uint32.
        ///</summary>
        UINT32,

        ///<summary>
        /// Member value type float.
        ///</summary>
        FLOAT,

        ///<summary>
        /// Member value type double.
        ///</summary>
        DOUBLE,

        ///<summary>
        /// Member value type enumeration (int32).
        ///</summary>
        ENUM,

        ///<summary>
        /// Member value type enumeration (int8).
        ///</summary>
		ENUM_INT8,

        ///<summary>
        /// Member value type enumeration (uint8).
        ///</summary>
		ENUM_UINT8,

        ///<summary>
        /// Member value type enumeration (int16).
        ///</summary>
		ENUM_INT16,

        ///<summary>
        /// Member value type enumeration (uint16).
        ///</summary>
		ENUM_UINT16,

        ///<summary>
        /// Member value type enumeration (int32).
        ///</summary>
		ENUM_INT32,

        ///<summary>
        /// Member value type enumeration (uint32).
        ///</summary>
		ENUM_UINT32,

        ///<summary>
        /// Member value type value with unit.
        ///</summary>
        VALUE_WITH_UNIT,

        ///<summary>
        /// Member value type picture.
        ///</summary>
        PICTURE,

        ///<summary>
        /// Member value type ip address.
        ///</summary>
        IP_ADDRESS,

        ///<summary>
        /// Member value type file.
        ///</summary>
        FILE,

        ///<summary>
        /// Member value type external.
        ///</summary>
        EXTERNAL,

        ///<summary>
        /// Member value type color.
        ///</summary>
        COLOR
    }
}
