namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System.Linq;
  using System.IO;
  using System;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Types;
  using Shared;
  using Properties;

  /// <summary>
  /// Represents the traffic description file mapping.
  /// </summary>
  public class TrafficDescriptionFileMapping
  {
    #region Fields

    /// <summary>
    /// The maximum entries for interface no list
    /// </summary>
    public const int MAXIMUM_LIST_INTERFACE_NO_ENTRIES = 16;

    /// <summary>
    /// The minimum valid interface no (1)
    /// </summary>
    public const int MINIMUM_INTERFACE_NO = 1;

    /// <summary>
    /// The maximum valid interface no (256)
    /// </summary>
    public const int MAXIMUM_INTERFACE_NO = 256;
    /// <summary>
    /// Cached connector, rebuilt lazily by Connector when the traffic type or description file no
    /// longer fits.
    /// </summary>
    private ImporterConnector connector;
    private TrafficType trafficType = TrafficType.Can;
    private string descriptionFile = string.Empty;

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="TrafficDescriptionFileMapping"/> class.
    /// </summary>
    public TrafficDescriptionFileMapping()
    {
      this.ActiveSignalList = new ActiveImporterSignalMap();
    }

    #region Properties

    /// <summary>
    /// Gets or sets a value indicating whether [use signal filter].
    /// </summary>
    /// <value>
    /// <c>true</c> if [use signal filter]; otherwise, <c>false</c>.
    /// </value>
    public bool UseSignalFilter { get; set; }

    /// <summary>
    /// Gets or sets the index of the interface.
    /// </summary>
    /// <value>
    /// The index of the interface.
    /// </value>
    public int InterfaceIndex { get; set; }

    /// <summary>
    /// Gets or sets the interface no.
    /// </summary>
    /// <value>
    /// The interface no.
    /// </value>
    public string InterfaceIndexString
    {
      get
      {
        if (this.InterfaceIndex != -1)
        {
          // Zero-based index shown one-based, so index 0 is shown as "1"; -1 means all interfaces.
          return (this.InterfaceIndex + 1).ToString();
        }

        return Resources.TRAFFIC_INTERFACE_ALL;
      }

      set
      {
        // Compared against the localized "All" text, so the string must come from the same
        // resource culture.
        if (value.Equals(Resources.TRAFFIC_INTERFACE_ALL))
        {
          this.InterfaceIndex = -1;
          return;
        }

        // Throws FormatException for text that is neither a number nor the localized "All"; "3"
        // gives index 2.
        var val = int.Parse(value);
        if (val == -1)
        {
          this.InterfaceIndex = -1;
          return;
        }

        this.InterfaceIndex = val - 1;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is signal in description file.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is signal in description file; otherwise, <c>false</c>.
    /// </value>
    public bool IsSignalInDescriptionFile { get; set; }

    /// <summary>
    /// Gets or sets the type of the traffic.
    /// </summary>
    /// <value>
    /// The type of the traffic.
    /// </value>
    public TrafficType TrafficType
    {
      get
      {
        return this.trafficType;
      }

      set
      {
        // Validation runs before assignment, so a rejected type leaves the previous value
        // unchanged.
        TestDescriptionFileMatchesTrafficType(this.descriptionFile, value);
        this.trafficType = value;
      }
    }

    /// <summary>
    /// Tests the description file matches traffic type.
    /// </summary>
    /// <param name="file">The file.</param>
    /// <param name="trafficType">Type of the traffic.</param>
    /// <exception cref="ParameterValueInvalidException"></exception>
    public static void TestDescriptionFileMatchesTrafficType(string file, TrafficType trafficType)
    {
      // No file means there is nothing to check, so every traffic type is accepted.
      if (string.IsNullOrEmpty(file))
      {
        return;
      }

      // An .ldf file is accepted only for LIN traffic; every other type gets the CAN or FlexRay
      // message.
      if (Path.GetExtension(file).Equals(".ldf", StringComparison.CurrentCultureIgnoreCase) && trafficType != TrafficType.Lin)
      {
        if (trafficType == TrafficType.Can)
        {
          throw new ParameterValueInvalidException(Resources.CAN_NOT_ALLOWED_FOR_LDF);
        }
        else
        {
          throw new ParameterValueInvalidException(Resources.FLEXRAY_NOT_ALLOWED_FOR_LDF);
        }
      }

      // A .dbc file is rejected only for FlexRay; CAN and LIN pass.
      if (Path.GetExtension(file).Equals(".dbc", StringComparison.CurrentCultureIgnoreCase) && trafficType == TrafficType.FlexRay)
      {
        throw new ParameterValueInvalidException(Resources.FLEXRAY_NOT_ALLOWED_FOR_DBC);
      }
    }

    /// <summary>
    /// Gets or sets the description file.
    /// </summary>
    /// <value>
    /// The description file.
    /// </value>
    /// <exception cref="ParameterValueInvalidException"></exception>
    public string DescriptionFile
    {
      get
      {
        return this.descriptionFile;
      }

      set
      {
        // Null or empty clears the file without touching the traffic type.
        if (string.IsNullOrEmpty(value))
        {
          this.descriptionFile = value;
          return;
        }

        // The file is stored before the type change, so a failing TrafficType setter leaves the
        // new file in place.
        this.descriptionFile = value;
        if (Path.GetExtension(this.descriptionFile).Equals(".ldf", StringComparison.CurrentCultureIgnoreCase))
        {
          // An .ldf file forces LIN traffic; other extensions keep the current type without
          // validation.
          this.TrafficType = TrafficType.Lin;
        }
      }
    }

    /// <summary>
    /// Gets or sets the active signal list.
    /// </summary>
    /// <value>
    /// The active signal list.
    /// </value>
    public ActiveImporterSignalMap ActiveSignalList { get; set; }

    /// <summary>
    /// Gets the default connector.
    /// </summary>
    /// <value>
    /// The default connector.
    /// </value>
    public ImporterConnector Connector
    {
      get
      {
        var descriptionNotSame = false;
        if (this.connector != null)
        {
          // Only the first ImporterEcu is compared; its folder and file name joined with the
          // separator must equal descriptionFile exactly, case included.
          foreach (var ecu in this.connector.EcuList.OfType<ImporterEcu>())
          {
            descriptionNotSame = !string.Equals(this.descriptionFile, ecu.SourcePath + Path.DirectorySeparatorChar + ecu.A2LFile);
            break;
          }
        }

        switch (this.trafficType)
        {
          case TrafficType.Can:
          case TrafficType.Lin:
            // CAN and LIN share the CAN database connector; it is rebuilt when the type changed or
            // the file differs.
            if ((!(this.connector is CanDbConnector)) || descriptionNotSame)
            {
              // A new connector discards any state held by the previous one.
              this.connector = new CanDbConnector {CanFdSupported = true};
            }

            break;
          case TrafficType.FlexRay:
            if ((!(this.connector is FlexRayConnector)) || descriptionNotSame)
            {
              this.connector = new FlexRayConnector();
            }

            break;
        }

        // Can be null for traffic types not handled by the switch when no connector was built
        // before.
        return this.connector;
      }
    }

    /// <summary>
    /// Gets the type of the protocol.
    /// </summary>
    /// <value>
    /// The type of the protocol.
    /// </value>
    public ProtocolTypes ProtocolType
    {
      get
      {
        // Only FlexRay maps to a specific protocol; CAN and LIN report Undefined.
        switch (this.trafficType)
        {
          case TrafficType.FlexRay:
            return ProtocolTypes.FlexRay;
          default:
            return ProtocolTypes.None;
        }
      }
    }
    #endregion
  }
}
