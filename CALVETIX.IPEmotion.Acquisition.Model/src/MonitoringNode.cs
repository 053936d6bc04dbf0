namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;

    /// <summary>
    /// Base of the limit and range monitors: the watched source channel, the value written to an
    /// output channel while the monitor is violated (and the reset value afterwards), and the
    /// program, script or image shown at the user interface. Output values are physical values
    /// stored as the eight bytes of a double, as the control nodes store theirs.
    /// </summary>
    public abstract class MonitoringNode : AcquisitionNode
    {
        public const string PARAMETER_SOURCE_CHANNEL = "sourceChannel";
        public const string PARAMETER_SOURCE_CHANNEL_NAME = "sourceChannelName";
        public const string PARAMETER_COMPARISON_OPERATOR = "comparisonOperator";
        public const string PARAMETER_OUTPUT_CHANNEL = "outputChannel";
        public const string PARAMETER_OUTPUT_VALUE = "outputValue";
        public const string PARAMETER_OUTPUT_RESET = "outputReset";
        public const string PARAMETER_OUTPUT_RESET_VALUE = "outputResetValue";
        public const string PARAMETER_PROGRAM_TYPE = "programType";
        public const string PARAMETER_PROGRAM = "program";
        public const string PARAMETER_SCRIPT = "script";
        public const string PARAMETER_IMAGE_PATH = "imagePath";
        public const string PARAMETER_MESSAGE_TEXT = "messageText";
        public const string PARAMETER_MESSAGE_TYPE = "messageType";
        public const string PARAMETER_COLOR = "color";

        /// <summary>
        /// The active monitors of the running acquisition by their id, the limit id with which the
        /// device kernel reports a violation.
        /// </summary>
        public static Dictionary<int, MonitoringNode> limitCallbackMap = new Dictionary<int, MonitoringNode>();

        protected MonitoringNode()
        {
        }

        protected MonitoringNode(IDServer idServer)
            : base(idServer)
        {
        }

        public abstract bool OutputPlaceUserInterface { get; }

        public abstract bool OutputPlacePopupWindow { get; }

        public abstract bool ComparisonValuesFixed { get; }

        public abstract string ComparisonOperatorString { get; }

        public abstract string GetComparisonOperatorString(int direction);

        public abstract void SetStatus();

        public virtual string CalculationInstruction
        {
            get { return string.Empty; }
        }

        public virtual void UnregisterEvents()
        {
        }

        public override void InitAcquisition(MemoryMappedFile onlineDataMmf, ref int onlineDataMmfSize)
        {
            base.InitAcquisition(onlineDataMmf, ref onlineDataMmfSize);
            if (Active)
                limitCallbackMap[ID] = this;
        }

        /// <summary>
        /// Text, kind and colour of the message shown when the monitor is violated.
        /// </summary>
        public string MessageText
        {
            get { return (string)GetValue(PARAMETER_MESSAGE_TEXT, string.Empty); }
            set { SetOrAddRecordableValue(PARAMETER_MESSAGE_TEXT, value); }
        }

        public MessageType MessageType
        {
            get { return (MessageType)Convert.ToInt32(GetValue(PARAMETER_MESSAGE_TYPE, (int)MessageType.Warning)); }
            set { SetOrAddRecordableValue(PARAMETER_MESSAGE_TYPE, (int)value); }
        }

        public Color Color
        {
            get { return Color.FromArgb((int)GetValue(PARAMETER_COLOR, Color.Red.ToArgb())); }
            set { SetOrAddRecordableValue(PARAMETER_COLOR, value.ToArgb()); }
        }

        /// <summary>
        /// The watched channel, found by its stored id; null while none is set or found.
        /// </summary>
        public Channel SourceChannel
        {
            get { return Configuration == null ? null : Configuration.GetChannelById((int)GetValue(PARAMETER_SOURCE_CHANNEL, 0)); }
            set
            {
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL, value == null ? 0 : value.ID);
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, value == null ? string.Empty : value.Name);
                RecordSetValue(PARAMETER_SOURCE_CHANNEL, value);
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        public string SourceChannelName
        {
            get { return SourceChannel == null ? (string)GetValue(PARAMETER_SOURCE_CHANNEL_NAME, string.Empty) : SourceChannel.Name; }
        }

        public Channel OutputChannel
        {
            get { return Configuration == null ? null : Configuration.GetChannelById((int)GetValue(PARAMETER_OUTPUT_CHANNEL, 0)); }
            set
            {
                SetOrAddValue(PARAMETER_OUTPUT_CHANNEL, value == null ? 0 : value.ID);
                RecordSetValue(PARAMETER_OUTPUT_CHANNEL, value);
                SetStatus();
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Value written to the output channel while violated; null while not defined.
        /// </summary>
        public byte[] OutputValue
        {
            get { return (byte[])GetValue(PARAMETER_OUTPUT_VALUE, null); }
            set { SetOrAddRecordableValue(PARAMETER_OUTPUT_VALUE, value); }
        }

        public double OutputValueDouble
        {
            get { return OutputValue == null ? double.NaN : BitConverter.ToDouble(OutputValue, 0); }
        }

        public string OutputValueString
        {
            get { return OutputValue == null ? string.Empty : OutputValueDouble.ToString(); }
            set { OutputValue = ToBytes(value); }
        }

        /// <summary>
        /// True: the reset value is written once the monitor is no longer violated.
        /// </summary>
        public bool OutputReset
        {
            get { return (bool)GetValue(PARAMETER_OUTPUT_RESET, false); }
            set { SetOrAddRecordableValue(PARAMETER_OUTPUT_RESET, value); }
        }

        public byte[] OutputResetValue
        {
            get { return (byte[])GetValue(PARAMETER_OUTPUT_RESET_VALUE, null); }
            set { SetOrAddRecordableValue(PARAMETER_OUTPUT_RESET_VALUE, value); }
        }

        public double OutputResetValueDouble
        {
            get { return OutputResetValue == null ? double.NaN : BitConverter.ToDouble(OutputResetValue, 0); }
        }

        public string OutputResetValueString
        {
            get { return OutputResetValue == null ? string.Empty : OutputResetValueDouble.ToString(); }
            set { OutputResetValue = ToBytes(value); }
        }

        private static byte[] ToBytes(string value)
        {
            try
            {
                return BitConverter.GetBytes(Convert.ToDouble(value));
            }
            catch (Exception)
            {
                throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
            }
        }

        public ProgramType ProgramType
        {
            get { return (ProgramType)GetValue(PARAMETER_PROGRAM_TYPE, (int)ProgramType.None); }
            set { SetOrAddRecordableValue(PARAMETER_PROGRAM_TYPE, (int)value); }
        }

        /// <summary>
        /// Command line of the program run at the user interface: its path, then its arguments.
        /// </summary>
        public string Program
        {
            get { return (string)GetValue(PARAMETER_PROGRAM, string.Empty); }
            set { SetOrAddRecordableValue(PARAMETER_PROGRAM, value); }
        }

        public string Script
        {
            get { return (string)GetValue(PARAMETER_SCRIPT, string.Empty); }
            set { SetOrAddRecordableValue(PARAMETER_SCRIPT, value); }
        }

        public bool ScriptConfigurationIsValid
        {
            get { return Configuration != null && Configuration.ApplicationData != null && Configuration.ApplicationData.IsScriptConfigValid; }
        }

        public bool ScriptExist()
        {
            return ScriptConfigurationIsValid && Configuration.ApplicationData.ScriptExists(Script);
        }

        public string ImagePath
        {
            get { return (string)GetValue(PARAMETER_IMAGE_PATH, string.Empty); }
            set { SetOrAddRecordableValue(PARAMETER_IMAGE_PATH, value); }
        }

        /// <summary>
        /// The image file, or its copy beside the configuration; empty when neither exists.
        /// </summary>
        public string ExistingImageFile
        {
            get { return ExternalFile.GetFallbackFile(ImagePath, "Images"); }
        }

        /// <summary>
        /// The image shown in the popup window; null when the file is missing or no image.
        /// </summary>
        public Image Image
        {
            get
            {
                try
                {
                    return File.Exists(ExistingImageFile) ? Image.FromFile(ExistingImageFile) : null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        protected string InternalProgramPath()
        {
            return Program.Trim();
        }

        /// <summary>
        /// Splits a command line into the program file and its arguments: a quoted path ends at its
        /// closing quote, an unquoted one at the first blank unless the whole line names a file.
        /// </summary>
        protected static void GetValidPathAndArguments(string commandLine, out string fileName, out string arguments)
        {
            fileName = commandLine;
            arguments = string.Empty;
            int end = commandLine.StartsWith("\"") ? commandLine.IndexOf('"', 1) : (File.Exists(commandLine) ? -1 : commandLine.IndexOf(' '));
            if (end < 0)
            {
                fileName = commandLine.Trim('"');
                return;
            }
            fileName = commandLine.Substring(0, end).Trim('"');
            arguments = commandLine.Substring(end + 1).Trim();
        }

        /// <summary>
        /// Keeps the stored source channel name in step with the channel's name.
        /// </summary>
        public void SetLinkedChannelNames()
        {
            if (SourceChannel != null)
                SetOrAddValue(PARAMETER_SOURCE_CHANNEL_NAME, SourceChannel.Name);
        }

        private static Dictionary<string, string> commands;

        /// <summary>
        /// Script names of the monitor's parameters; an empty name marks a known parameter that is
        /// recorded otherwise.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands == null)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "Name");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add("comment", "Description");
                    commands.Add(PARAMETER_SOURCE_CHANNEL, "SourceChannel");
                    commands.Add(PARAMETER_SOURCE_CHANNEL_NAME, "");
                    commands.Add(PARAMETER_OUTPUT_CHANNEL, "OutputChannel");
                    commands.Add(PARAMETER_OUTPUT_VALUE, "");
                    commands.Add(PARAMETER_OUTPUT_RESET, "OutputReset");
                    commands.Add(PARAMETER_OUTPUT_RESET_VALUE, "");
                    commands.Add(PARAMETER_PROGRAM_TYPE, "");
                    commands.Add(PARAMETER_PROGRAM, "Program");
                    commands.Add(PARAMETER_SCRIPT, "Script");
                    commands.Add(PARAMETER_IMAGE_PATH, "ImagePath");
                }
                return commands;
            }
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hierarchie)
        {
            return string.Empty;
        }
    }
}
