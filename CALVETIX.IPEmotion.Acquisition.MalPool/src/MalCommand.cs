namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// base class for all commands which can be executed on a digital device
    /// </summary>
    public class MalCommand : MalPoolObject
    {
        /// <summary>
        /// caption of the command
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";

        /// <summary>
        /// description of the command
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";

        /// <summary>
        /// code of the command which shall be send to the device
        /// </summary>
        public const string PARAMETER_CODE = "code";

        /// <summary>
        /// first validation script.
        /// </summary>
        public const string PARAMETER_VALIDATION = "validation";

        /// <summary>
        /// script which will be evaluated and shown as notification.
        /// </summary>
        public const string PARAMETER_NOTIFICATION = "notification";

        /// <summary>
        /// optional parameter which describes if this command shall be executed within
        /// a connection to a device or not.
        /// </summary>
        public const string PARAMETER_CONFIGURATION = "configuration";

        /// <summary>
        /// optional parameter which describes if this command shall be executed within
        /// acquisition or as command button
        /// </summary>
        public const string PARAMETER_ACQUISITION = "acquisition";

        /// <summary>
        /// command type for this command. derived classes shall implement this
        /// property to determine a certain command of type string etc.
        /// </summary>
        virtual public MalCommandType CommandType
        {
            // The base command reports UNDEFINED. Each typed subclass overrides this with its own
            // type.
            get { return MalCommandType.UNDEFINED; }
        }

        /// <summary>
        /// default value for command's code parameter.
        /// </summary>
        private const uint defaultCode = 0;

        public string Caption
        {
            // The stored value must be exactly a string, otherwise the cast throws. When nothing
            // is stored, the getter returns an empty string.
            get { return (string)GetValue(PARAMETER_CAPTION, string.Empty); }
            // Setters go through ChangeValue, so every assignment also marks the owning
            // description as modified.
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        public string Description
        {
            get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        public uint Code
        {
            // The stored value is unboxed to uint, so a value stored as another integer type
            // throws. The default is 0.
            get { return (uint)GetValue(PARAMETER_CODE, defaultCode); }
            set { ChangeValue(PARAMETER_CODE, value); }
        }

        public string Validation
        {
            get { return GetValue(PARAMETER_VALIDATION, string.Empty); }
            set { ChangeValue(PARAMETER_VALIDATION, value); }
        }

        public string Notification
        {
            get { return GetValue(PARAMETER_NOTIFICATION, string.Empty); }
            set { ChangeValue(PARAMETER_NOTIFICATION, value); }
        }

        public bool Configuration
        {
            // Defaults to true, so a command without this parameter runs within a device
            // connection.
            get { return GetValue(PARAMETER_CONFIGURATION, true); }
            set { ChangeValue(PARAMETER_CONFIGURATION, value); }
        }

        public bool Acquisition
        {
            // Defaults to false, so a command without this parameter is shown as a command button
            // rather than run within acquisition.
            get { return GetValue(PARAMETER_ACQUISITION, false); }
            set { ChangeValue(PARAMETER_ACQUISITION, value); }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// void command
    /// </summary>
    public class MalCommandVoid : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.VOID; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// string command
    /// </summary>
    public class MalCommandString : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.STRING; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// boolean command
    /// </summary>
    public class MalCommandBoolean : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.BOOLEAN; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// int8 command
    /// </summary>
    public class MalCommandInt8 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.INT8; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// uint8 command
    /// </summary>
    public class MalCommandUInt8 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.UINT8; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// int16 command
    /// </summary>
    public class MalCommandInt16 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.INT16; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// uint16 command
    /// </summary>
    public class MalCommandUInt16 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.UINT16; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// int32 command
    /// </summary>
    public class MalCommandInt32 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.INT32; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// uint32 command
    /// </summary>
    public class MalCommandUInt32 : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.UINT32; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// float command
    /// </summary>
    public class MalCommandFloat : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.FLOAT; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// double command
    /// </summary>
    public class MalCommandDouble : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.DOUBLE; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// byte array command
    /// </summary>
    public class MalCommandByteArray : MalCommand
    {
        public override MalCommandType CommandType
        {
            get { return MalCommandType.BYTE_ARRAY; }
        }
    }

    /// <summary>
    /// do not use any longer. Compare MalPropertyCommand.cs
    /// command list
    /// </summary>
    public class MalCommandList : MalPoolObject
    {

    }
}
