namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Type of a DLT message (bits 1 to 3 of the message info byte).
    /// </summary>
    public enum DltMessageType { Log = 0, AppTrace = 1, NetworkTrace = 2, Control = 3 }

    /// <summary>
    /// Trace info of a DLT application trace message.
    /// </summary>
    public enum DltMessageTraceLevelType { DLT_TRACE_VARIABLE = 1, DLT_TRACE_FUNCTION_IN = 2, DLT_TRACE_FUNCTION_OUT = 3, DLT_TRACE_STATE = 4, DLT_TRACE_VFB = 5 }

    /// <summary>
    /// Trace info of a DLT network trace message.
    /// </summary>
    public enum DltMessageNetworkTraceLevelType { DLT_NW_TRACE_IPC = 1, DLT_NW_TRACE_CAN = 2, DLT_NW_TRACE_FLEXRAY = 3, DLT_NW_TRACE_MOST = 4, DLT_NW_TRACE_ETHERNET = 5, DLT_NW_TRACE_SOMEIP = 6 }

    /// <summary>
    /// Info of a DLT control message.
    /// </summary>
    public enum DltMessageControlType { DLT_CONTROL_REQUEST = 1, DLT_CONTROL_RESPONSE = 2 }

    /// <summary>
    /// Display names of the DLT message types and infos; a log level gives its resource name.
    /// </summary>
    public static class DltMessageTypeExtension
    {
        public static string GetDltMessageTypeName(this DltMessageType type) => type.ToString();
        public static string GetLogLevelName(this DltMessageLogLevelType level) => DltMessageLogLevelExtension.GetModeName(level);
        public static string GetDltMessageTraceLevelName(this DltMessageTraceLevelType level) => level.ToString();
        public static string GetDltMessageNetworkTraceLevelName(this DltMessageNetworkTraceLevelType level) => level.ToString();
        public static string GetDltMessageControlTypeName(this DltMessageControlType type) => type.ToString();
    }
}
