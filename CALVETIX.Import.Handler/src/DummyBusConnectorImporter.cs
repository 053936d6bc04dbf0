/*
 * Answers bus-connector capability queries during import by forwarding them to the connector
 * passed to the constructor. Several queries fall back to fixed values when that connector is
 * null. Some answers are fixed whatever connector is wrapped, such as the data type list and
 * several protocol switches. The baud rate can be overridden by setting it, and a nonzero stored
 * rate wins over both the wrapped connector and the fallback. The ECU list is held locally, and
 * each AddEcuList call replaces it.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  public class DummyBusConnectorImporter : ImportedParamObject, IBusConnectorImporter, IBusConnector, IConnector, ISignalList, IParamObject, System.Collections.IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, IMLogConnector, IBusConnectorParameter
  {
    /// <summary>
    /// Wrapped connector. The queries that test it for null return fixed fallbacks, while the plain
    /// forwarding members further down call it directly.
    /// </summary>
    private readonly IBusConnectorImporter busConnector;
    /// <summary>
    /// Holds only the list from the latest AddEcuList call, and is null until the first call.
    /// </summary>
    private IEcuList ecuList;
    /// <summary>
    /// Zero means no override is set, so the Baudrate getter moves on to its other sources.
    /// </summary>
    private uint baudRate;

    public DummyBusConnectorImporter(IBusConnectorImporter bus)
    {
      this.busConnector = bus;
    }

    public ISignalArray GetSignalList()
    {
      throw new NotImplementedException();
    }

    public ISignalArray GetActiveSignalList()
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Resolves in priority order: a nonzero stored value, then 50000 when no connector is wrapped,
    /// then the wrapped connector's rate. Setting 0 brings back the fallback order.
    /// </summary>
    public virtual uint Baudrate
    {
      get
      {
        if (this.baudRate > 0)
        {
          return this.baudRate;
        }
        else if (this.busConnector == null)
        {
          return 50000U;
        }
        else
        {
          return busConnector.Baudrate;
        }
      }
      set
      {
        this.baudRate = value;
      }
    }

    /// <summary>
    /// Replaces rather than appends, so a second call discards the first list.
    /// </summary>
    public void AddEcuList(IEcuList ecuListToAdd)
    {
      this.ecuList = ecuListToAdd;
    }

    public IEcuList EcuList
    {
      get
      {
        return ecuList;
      }
    }

    public void RemoveEcuList(IEcuList ecuListToRemove)
    {
      throw new NotImplementedException();
    }

    public uint Index
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public int Number
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    }

    public uint[] SupportedBaudrates
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public uint Timeout
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    }

    public bool UseTimeout
    {
      get
      {
        throw new NotImplementedException();
      }
      set
      {
        throw new NotImplementedException();
      }
    }

    public bool IsProtocolCombinationAllowed(ProtocolTypes protos)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Without a wrapped connector this returns a new empty list, so callers can iterate the result
    /// without a null check.
    /// </summary>
    public System.Collections.Generic.IList<DoubleValueRange> GetSupportedSampleRates(ProtocolTypes proto)
    {
      if (this.busConnector == null)
      {
        return new List<DoubleValueRange>();
      }
      return this.busConnector.GetSupportedSampleRates(proto);
    }

    /// <summary>
    /// Returns the same ten integer and floating-point types for every protocol. proto is ignored,
    /// and a new list is built on each call.
    /// </summary>
    public System.Collections.Generic.ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto)
    {
      return new List<DataType>
      {
        DataType.INT32,
        DataType.INT8,
        DataType.INT64,
        DataType.INT16,
        DataType.U_INT8,
        DataType.U_INT16,
        DataType.U_INT64,
        DataType.U_INT32,
        DataType.FLOAT32,
        DataType.FLOAT64
      };
    }

    /// <summary>
    /// Returns -1 when no connector is wrapped; otherwise it returns the wrapped connector's count.
    /// </summary>
    public int GetMaxEcuCountByProtocol(ProtocolTypes protos)
    {
      if (this.busConnector == null)
      {
        return -1;
      }
      return this.busConnector.GetMaxEcuCountByProtocol(protos);
    }

    public int MaxChannelCountOnConnector
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    public int MaxChannelCountOnDevice
    {
      get
      {
        throw new NotImplementedException();
      }
    }

    /// <summary>
    /// Without a wrapped connector, int.MaxValue places no limit on the ECU count.
    /// </summary>
    public int MaxEcuCount
    {
      get
      {
        if (this.busConnector == null)
        {
          return int.MaxValue;
        }
        return this.busConnector.MaxEcuCount;
      }
    }

    /// <summary>
    /// The fallback ORs three flags together, so callers must test the result bit by bit rather
    /// than with equality.
    /// </summary>
    public ProtocolTypes SupportedProtocols
    {
      get
      {
        if (this.busConnector == null)
        {
          return ProtocolTypes.Pdu | ProtocolTypes.J1939 | ProtocolTypes.SomeIp;
        }
        return this.busConnector.SupportedProtocols;
      }
    }

    /// <summary>
    /// Without a wrapped connector the rate is 1.0, whatever proto and index are.
    /// </summary>
    public double GetDefaultSampleRate(ProtocolTypes proto, int index)
    {
      if (this.busConnector == null)
      {
        return 1.0;
      }
      return this.busConnector.GetDefaultSampleRate(proto, index);
    }

    public int NumberOfPollingDaqLists(ProtocolTypes protos)
    {
      throw new NotImplementedException();
    }

    public void EditClear()
    {
      throw new NotImplementedException();
    }

    public IEcu CheckForConflicts(IEcu ecuToCheck, List<uint> canIdsToCheck)
    {
      throw new NotImplementedException();
    }

    public bool SignalNameExists(string signalName)
    {
      throw new NotImplementedException();
    }

    public System.Collections.Generic.IList<string> CheckForExistingSignalNames(System.Collections.Generic.IList<string> signalNames)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// This and the next three switches give fixed answers that ignore the protocol and the wrapped
    /// connector.
    /// </summary>
    public bool SupportsOutputSignals(ProtocolTypes protos, ImportedSignalType signalType)
    {
      return true;
    }

    public CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto)
    {
      return CharacteristicSupport.AsCharacteristic;
    }

    public bool SupportsCanFD(ProtocolTypes proto)
    {
      return true;
    }

    public bool SupportsEventTriggeredSignals(ProtocolTypes protoType)
    {
      return true;
    }

    /// <summary>
    /// True for only the six listed protocols. Pdu and every other value give false.
    /// </summary>
    public bool SupportsPackedDaqLists(ProtocolTypes protoType)
    {
      switch (protoType)
      {
        case ProtocolTypes.FlexRay:
        case ProtocolTypes.XCPonTCP:
        case ProtocolTypes.XCPonCAN:
        case ProtocolTypes.XCPonCANFD:
        case ProtocolTypes.CCP:
        case ProtocolTypes.XCPonUDP:
          return true;
        default:
          return false;
      }
    }

    public bool SupportsDynamicPdus(ProtocolTypes protoType)
    {
      if (protoType == ProtocolTypes.Pdu)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// This and the other display and naming options below always report false for this connector.
    /// </summary>
    public bool UseShortNameAsDisplayIdentifier
    {
      get
      {
        return false;
      }
    }

    public bool SupportsCombinedMultiCycleSignals { get; }

    public bool AutosarUseSystemSignalName
    {
      get
      {
        return false;
      }
    }

    public bool PdxExpandStructureMemberNames
    {
      get
      {
        return false;
      }
    }

    public bool UseShortLabelInsteadOfVerbalTableText
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Reads straight from the wrapped connector, so a connector must have been passed to the
    /// constructor.
    /// </summary>
    public bool SupportsScanJ1939
    {
      get
      {
        return this.busConnector.SupportsScanJ1939;
      }
    }

    /// <summary>
    /// Pdu, FreeRunning, FlexRay and SomeIp give true; every other protocol gives false.
    /// </summary>
    public bool SupportsMultipleMultiplexerValuesPerSignal(ProtocolTypes protoType)
    {
      switch (protoType)
      {
        case ProtocolTypes.Pdu:
        case ProtocolTypes.FreeRunning:
        case ProtocolTypes.FlexRay:
          return true;
        // SomeIp also allows several multiplexer values per signal.
        case ProtocolTypes.SomeIp:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// The PGN list, the message and the result all come from the wrapped connector, which must be
    /// non-null here and in the forwards that follow.
    /// </summary>
    public bool ScanJ1939(uint baudRate, out List<uint> pgnList, out string resultMessage)
    {
      return this.busConnector.ScanJ1939(baudRate, out pgnList, out resultMessage);
    }

    public bool SupportsSendingMessages(ProtocolTypes proto)
    {
      return this.busConnector.SupportsSendingMessages(proto);
    }

    public bool SupportsEthernetIpV6(ProtocolTypes proto)
    {
      return this.busConnector.SupportsEthernetIpV6(proto);
    }

    public bool SupportsPdusWithoutSender(ProtocolTypes proto)
    {
      return this.busConnector.SupportsPdusWithoutSender(proto);
    }

    public bool SupportsContainerPdusWithHeader(ProtocolTypes proto)
    {
      return this.busConnector.SupportsContainerPdusWithHeader(proto);
    }

    /// <summary>
    /// Virtual. Only the four listed diagnostic transports give true.
    /// </summary>
    public virtual bool ProtocolSupportsDiagnostic(ProtocolTypes proto)
    {
      switch (proto)
      {
        case ProtocolTypes.KWPonCAN:
        case ProtocolTypes.UDS:
        case ProtocolTypes.UDSonEthernet:
        case ProtocolTypes.UDSonCANFD:
          return true;
        default:
          return false;
      }
    }
  }
}
