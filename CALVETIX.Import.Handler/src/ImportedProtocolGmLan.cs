using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  /// <summary>
  /// The PID and DPID lists start as null. Only the transmission class list is created up front, so
  /// AddTransmissionClass works right away.
  /// </summary>
  public class ImportedProtocolGmLan : ImportedProtocolCanBased, IGmLanProtocol, IImportedProtocolGmLan
  {
    private IDPIDList dPIDList;
    private IPIDList pIDList;
    private ITransmissionClassList transmissionClassList = new ImportedTransmissionClassList();

    #region ctor

    /// <summary>
    /// Constructor.
    /// </summary>
    public ImportedProtocolGmLan() : base()
    {
      // Both request limits default to 255. The summaries say this value is normally the only
      // allowed one.
      ProtocolType = ProtocolTypes.GMLan;
      MaxPidInRequest = 255;
      MaxDpidInRequest = 255;
    }

    #endregion //ctor

    #region IGmLanProtocol Member
    /// <summary>
    /// Addressing mode of the GmLan protocol.
    /// </summary>
    public uint AddressingMode
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets a list of dynamic PIDs.
    /// </summary>
    public IDPIDList DPIDList
    {
      get
      {
        return dPIDList;
      }

      set
      {
        dPIDList = value;
      }
    }

    /// <summary>
    /// Specifies if the response timeout value 
    /// is the default value (0) or if the value given in 
    /// ResponseTimeoutMs has to be used (1).
    /// </summary>
    public uint ExtResponseTimeoutMs
    {
      // Acts as a switch. 0 uses the default timeout and 1 uses ResponseTimeoutMs.
      get; set;
    }

    /// <summary>
    /// Gets or sets the size of memory address in bytes.
    /// </summary>
    public byte MemoryAddressSizeInBytes
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the mode. 
    /// </summary>
    public int Mode
    {
      get; set;
    }

    /// <summary>
    /// This value specifies how many responses may be missing 
    /// until a GmLan re-initialization is initiated.
    /// </summary>
    public uint NoMissingResponseForReInit
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the physical request Can Id. 
    /// </summary>
    public uint PhysicalRequestCanId
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets a list of static PIDs.
    /// </summary>
    public IPIDList PIDList
    {
      get
      {
        return pIDList;
      }

      set
      {
        pIDList = value;
      }
    }

    /// <summary>
    /// Gets or sets the time interval in milliseconds between two requests.
    /// </summary>
    public uint RequestDelayMs
    {
      get; set;
    }

    /// <summary>
    /// Indicates the maximum response time.
    /// </summary> 
    public uint ResponseTimeoutMs
    {
      get; set;
    }


    /// <summary>
    /// Gets or sets the transmission class list.
    /// </summary>
    public ITransmissionClassList TransmissionClassList 
    {
      get
      {
        return transmissionClassList;
      }

      set
      {
        // Setting this to null makes AddTransmissionClass throw NullReferenceException.
        transmissionClassList = value;
      }
    }

    /// <summary>
    /// Gets or sets the usdt response Can Id.
    /// </summary>
    public uint UsdtResponseCanId
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the uudt response Can Id.
    /// </summary>
    public uint UudtResponseCanId
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the verdion of the current GmLan protocol.
    /// </summary>
    public int Version 
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the maximum allowed number of requests (PIDs) that can be sent to the control module (ECU) within a service $22 telegram. 
    /// Please note that no verification is done by IMS itself, if the value given has been tested and is accepted by the ECU of the device!
    /// Normally, only the predefined default value of 255 is allowed for that parameter.
    /// </summary>
    public uint MaxPidInRequest
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the maximum allowed number of requests (DPIDs) that can be sent to the control module ECU within a service $2C telegram.
    /// (Define dynamically defined data identifiers).
    /// Please note that no verification is done by IMS itself, if the value given has been tested and is accepted by the ECU of the device!
    /// Normally, only the predefined default value of 255 is allowed for that parameter.
    /// </summary>
    public uint MaxDpidInRequest
    {
      get; set;
    }

    /// <summary>
    /// Defines the lower boundary for a PID range automatically polled by IMS measurement system 
    /// to perform a 'Free PID scan'. Only values in this range may be selected and activated 
    /// for acquisition in 'Free PID scan' mode.
    /// </summary>
    public ushort FreePidRangeMin
    {
      // Nothing here checks that the minimum is no greater than the maximum, for either the PID or
      // the DPID range.
      get; set;
    }

    /// <summary>
    /// Defines the upper boundary for a PID range automatically polled by IMS measurement system 
    /// to perform a 'Free PID scan'. Only values in this range may be selected and activated 
    /// for acquisition in 'Free PID scan' mode.
    /// </summary>
    public ushort FreePidRangeMax
    {
      get; set;
    }

    /// <summary>
    /// Defines the lower boundary for a DPID range automatically polled by IMS measurement system 
    /// to perform a 'Free DPID scan'. Only values in this range may be selected and activated 
    /// for acquisition in 'Free DPID scan' mode.
    /// </summary>
    public byte FreeDpidRangeMin
    {
      get; set;
    }

    /// <summary>
    /// Defines the upper boundary for a DPID range automatically polled by IMS measurement system 
    /// to perform a 'Free DPID scan'. Only values in this range may be selected and activated 
    /// for acquisition in 'Free DPID scan' mode.
    /// </summary>
    public byte FreeDpidRangeMax
    {
      get; set;
    }

    /// <summary>
    /// Adds a transmission class to list of transmission class.
    /// </summary>
    /// <param name="transmissionClass">Transmission class instance that should be added.</param>
    public void AddTransmissionClass(ITransmissionClass transmissionClass)
    {
      // The parent is set first so the class points to this protocol before it is stored.
      transmissionClass.Parent = this;
      transmissionClassList.Add(transmissionClass);
    }
    #endregion
  }
}
