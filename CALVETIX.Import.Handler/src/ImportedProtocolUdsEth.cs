/*
 * Holds UDS-on-Ethernet protocol settings for import, including DoIP addressing, timing and retry
 * values. The default constructor sets the protocol type, a baud rate of 1000000 and an MTU of
 * 1500; the copy constructor starts from those defaults and then takes over selected values from
 * another instance.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler {

  public class ImportedProtocolUdsEth : ImportedProtocolUdsBase, IUdsProtocolEth {

    public ImportedProtocolUdsEth() {
      ProtocolType = ProtocolTypes.UDSonEthernet;
      Baudrate = 1000000;
      MTU = 1500;
    }

    /// <summary>
    /// Only Parent, Baudrate, MTU and Version are taken from proto; the DoIP fields and
    /// ECULayerShortName keep their defaults of 0 and null.
    /// </summary>
    public ImportedProtocolUdsEth(ImportedProtocolUdsEth proto) : this() {
      Parent = proto.Parent;
      Baudrate = proto.Baudrate;
      MTU = proto.MTU;
      Version = proto.Version;
    }

    #region IUdsProtocol Member

    public uint Baudrate {
      get; set;
    }

    public uint MTU {
      get; set;
    }

    public uint DoIPLogicalFunctionalAddress
    {
      get;
      set;
    }

    public uint DoIPLogicalGatewayAddress
    {
      get;
      set;
    }

    public uint DoIPLogicalTesterAddress
    {
      get;
      set;
    }

    public uint DoIPRoutingActivationTimeout
    {
      get;
      set;
    }

    public uint DoIPRoutingActivationType
    {
      get;
      set;
    }

    public uint DoIPLogicalEcuAddress
    {
      get;
      set;
    }

    public uint DoIPSecondaryLogicalECUResponseAddress
    {
      get;
      set;
    }

    public string ECULayerShortName
    {
      get;
      set;
    }

    public uint DoIPNumberOfRetries
    {
      get;
      set;
    }

    public uint DoIPDiagnosticAckTimeout
    {
      get;
      set;
    }

    public uint DoIPRetryPeriod
    {
      get;
      set;
    }
    #endregion
  }
}
