namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Bus Type Enum
    /// </summary>
    public enum BusType
    {
        /// <summary>
        /// None
        /// </summary>
        NONE = 0x00,
        /// <summary>
        /// Some other bus. See description field for further details.
        /// </summary>
        OTHER = 0x01,
        /// <summary>
        /// Controller Area Network (CAN)
        /// </summary>
        CAN = 0x02,
        /// <summary>
        /// Local Interconnect Network (LIN)
        /// </summary>
        LIN = 0x03,
        /// <summary>
        /// Media Oriented Systems Transport (MOST)
        /// </summary>
        MOST = 0x04,
        /// <summary>
        /// FlexRay
        /// </summary>
        FLEXRAY = 0x05,
        /// <summary>
        /// K-LINE
        /// </summary>
        KLINE = 0x06,
        /// <summary>
        /// Ethernet
        /// </summary>
        ETHERNET = 0x07,
        /// <summary>
        /// USB
        /// </summary>
        USB = 0x08
    };

    /// <summary>
    /// Source Type Enum
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        OTHER = 0x00,
        /// <summary>
        /// An ECU
        /// </summary>
        ECU = 0x01,
        /// <summary>
        /// A bus (CAN, LIN, ...)
        /// </summary>
        BUS = 0x02,
        /// <summary>
        /// A digital or analog or thermo input or output. The IO port may also be virtual if no physical access to the I/Os is possible.
        /// </summary>
        IO = 0x03,
        /// <summary>
        /// A software tool especially the logger software itself.
        /// </summary>
        TOOL = 0x04,
        /// <summary>
        /// External source, input from Keyboard, from Automation Desk (TM)
        /// </summary>
        USER = 0x05
    };

    /// <summary>
    /// Area Unit Types
    /// </summary>
    public enum AreaUnits
    {
        /// <summary>
        /// Square Metre
        /// </summary>
        SquareMetre = 0,
        /// <summary>
        /// Square CentiMetre
        /// </summary>
        SquareCentiMetre = 1,
        /// <summary>
        /// Square Milli Metre
        /// </summary>
        SquareMilliMetre = 2,
        /// <summary>
        /// Square Inch 
        /// </summary>
        SquareInch = 3,
        /// <summary>
        /// Square Foot
        /// </summary>
        SquareFoot = 4
    }

    /// <summary>
    /// Molar Concentration Unit Types
    /// </summary>
    public enum  MolarConcentrationUnits
    {
        /// <summary>
        /// Values are fixed numbers, so reordering or renumbering members changes the meaning of
        /// any stored numeric value.
        /// </summary>
        MolePerQubicMeter = 0,
        MolePerLiter =1 


    }

    /// <summary>
    /// Volumetric Concentration Unit Types
    /// </summary>
    public enum VolumetricConcentrationUnits
    {
        /// <summary>
        /// The numeric value selects the unit, so keep existing numbers when adding members.
        /// </summary>
        QubicMeterPerQubicMeter = 0,
        LiterPerLiter = 1,
    }

    /// <summary>
    /// Pdu Header Type
    /// </summary>
    public enum PduHeaderType
    {
        /// <summary>
        /// The numbers 0 to 2 identify the header type, so keep them stable when members are added
        /// or reordered.
        /// </summary>
        NoHeader = 0,
        ShortHeader = 1,
        LongHeader = 2
    }
    /// <summary>
    /// Group the packages by DAQ element or by event for the packed daq packaging mode 
    /// </summary>

    public enum DaqPackedModeGroupedBy { ELEMENT_GROUPED = 0x01, EVENT_GROUPED = 0x02 };
    /// <summary>
    /// Defines the time stamp sent after every packed measurement. Either STS_FIRST for the time stamp of the first event or STS_LAST for the last event
    /// </summary>
    public enum DaqPackedModeTimeStampType { STS_LAST = 0x00, STS_FIRST = 0x01 };

    /// <summary>
    /// It presents the types of the DLT log level.
    /// </summary>
    public enum DltMessageLogLevelType
    {
        /// <summary>
        /// ALL is -1 so that it sits outside the 0 to 6 range of the real levels, where OFF is 0
        /// and a higher number means a more detailed level, with VERBOSE at 6.
        /// </summary>
        DLT_LOG_ALL = -1,
        DLT_LOG_OFF = 0,
        DLT_LOG_FATAL = 1,
        DLT_LOG_ERROR = 2,
        DLT_LOG_WARN = 3,
        DLT_LOG_INFO = 4,
        DLT_LOG_DEBUG = 5,
        DLT_LOG_VERBOSE = 6
    }

}
