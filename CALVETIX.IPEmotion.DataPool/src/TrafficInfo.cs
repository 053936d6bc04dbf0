using System;
using System.Linq;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// Information related to the traffic of messages
  /// </summary>
  public class TrafficInfo
  {
    /// <summary>
    /// One slot per MsgVectorIndex member, so the array length follows the enum.
    /// </summary>
    private NumericVector[] messageVectorArray = new NumericVector[Enum.GetValues(typeof(MsgVectorIndex)).Length];
    private DateTime referenceStartTime;
    /// <summary>
    /// Initialised from the local offset at construction time, negated so that adding it to local
    /// display time gives UTC.
    /// </summary>
    private TimeSpan displayToUtcOffset = -TimeZoneInfo.Local.GetUtcOffset(DateTime.Now);
    private long referenceCanTimeStamp;
    /// <summary>
    /// A factor of 1.0 leaves the FPGA timebase uncorrected until set.
    /// </summary>
    private double fpgaTimeCorrectionFactor = 1.0;
    private int messageCount;
    private int lastMessageLength;
    private bool triggerBlockOpened;
    private int lastInterfaceNo;
    /// <summary>
    /// One entry per CAN interface number 0 to 255; indexing with a larger number throws.
    /// </summary>
    private uint[] lastInfoPerCan = new uint[256];
    private BusStatistics statistics = new BusStatistics();
    private int statisticsInterfaceNo;
    private double lastMessageTime;
    private bool isLocalTimeUsed;
    private Version version;

    /// <summary>
    /// Gets the array of vectors which contain the bus messages
    /// </summary>
    public NumericVector[] MessageVectorArray
    {
      get { return messageVectorArray; }
    }
    /// <summary>
    /// Gets or sets the reference start time
    /// </summary>
    public DateTime ReferenceStartTime
    {
      get { return referenceStartTime; }
      set { referenceStartTime = value; }
    }
    /// <summary>
    /// Gets or sets the conversion timespan from display time (relative to first bus message or local time) to UTC
    /// </summary>
    public TimeSpan DisplayToUtcOffset
    {
      get { return displayToUtcOffset; }
      set { displayToUtcOffset = value; }
    }
    /// <summary>
    /// Gets or sets the current time of the blocks (ms), used for global timebase reset
    /// </summary>
    public long ReferenceCanTimeStamp
    {
      get { return referenceCanTimeStamp; }
      set { referenceCanTimeStamp = value; }
    }
    /// <summary>
    /// Gets or sets the the factor used to correct the FPGA timebase
    /// </summary>
    public double FpgaTimeCorrectionFactor
    {
      get { return fpgaTimeCorrectionFactor; }
      set { fpgaTimeCorrectionFactor = value; }
    }
    /// <summary>
    /// Gets or sets the number of messages in the current block
    /// </summary>
    public int MessageCount
    {
      get { return messageCount; }
      set { messageCount = value; }
    }
    /// <summary>
    /// Gets or sets a parameter used to recognize, that the time channels reset happened
    /// </summary>
    public bool TriggerBlockOpened
    {
      get { return triggerBlockOpened; }
      set { triggerBlockOpened = value; }
    }
    /// <summary>
    /// Gets or sets the number of the last processed CAN interface
    /// </summary>
    public int LastInterfaceNo
    {
      get { return lastInterfaceNo; }
      set { lastInterfaceNo = value; }
    }
    /// <summary>
    /// Gets an array of identifiers, one for each CAN
    /// </summary>
    public UInt32[] LastInfoPerCan
    {
      get { return lastInfoPerCan; }
    }
    /// <summary>
    /// Gets the bus statistics
    /// </summary>
    public BusStatistics Statistics
    {
      get { return statistics; }
    }
    /// <summary>
    /// Gets or sets the time of the last message
    /// </summary>
    public double LastMessageTime
    {
      get { return lastMessageTime; }
      set { lastMessageTime = value; }
    }
    /// <summary>
    /// Gets or sets the size of the last message
    /// </summary>
    public int LastMessageLength
    {
      get { return lastMessageLength; }
      set { lastMessageLength = value; }
    }
    /// <summary>
    /// Gets or sets the messages' network (CAN number)
    /// </summary>
    public int StatisticsInterfaceNo
    {
      get { return statisticsInterfaceNo; }
      set { statisticsInterfaceNo = value; }
    }
    /// <summary>
    /// Gets or sets whether local time has been taken for the signals; false indicates UTC
    /// </summary>
    public bool IsLocalTimeUsed
    {
      get { return isLocalTimeUsed; }
      set { isLocalTimeUsed = value; }
    }
    /// <summary>
    /// Gets or sets the version of TESTdrive that recorded the signals
    /// </summary>
    public Version Version
    {
      get { return version; }
      set { version = value; }
    }
  }
}
