/*
 * Describes a signal carried in a PDU message, with its message ID, timeout, cyclic flag,
 * update-bit position and version text. The address and port come from the transport layer that is
 * the parent's parent. Protocol data comes from the protocol cached when Parent is set. The four
 * Mixed flags start false, and merging code sets them when compared signals disagree.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
  public class ImportedPduSignal : ImportedSignal, IPduSignal, IParamObject, System.Collections.IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, IImportedSignal, ISignal, IImportedProtocolPdu, IImportedProtocolEthernetBased, IImportedProtocol, IImportedMultiplexedSignal
  {
    private IImportedProtocol protocol;
    private uint messageId;

    /// <summary>
    /// UpdateBitPositionMixed is not assigned here, so it keeps its default of false.
    /// </summary>
    public ImportedPduSignal(bool s, string n, string k, string d)
      : base(s, n, k, d)
    {
      this.MessageID = 0U;
      this.UpdateBitPosition = -1;
      this.Timeout = 0.0;
      this.Cyclic = true;
      this.TimeoutMixed = false;
      this.CyclicMixed = false;
      this.MessageIdMixed = false;
    }

    public bool TimeoutMixed { get; set; }

    public bool CyclicMixed { get; set; }

    public bool MessageIdMixed { get; set; }

    public bool UpdateBitPositionMixed { get; set; }

    /// <summary>
    /// Copies the PDU fields but resets the Mixed flags instead of copying them. The cached
    /// protocol is filled in only through the Parent setter.
    /// </summary>
    protected internal ImportedPduSignal(ImportedPduSignal sig) : base(sig)
    {
      this.Timeout = sig.Timeout;
      this.MessageID = sig.MessageId;
      this.UpdateBitPosition = sig.UpdateBitPosition;
      this.Cyclic = sig.Cyclic;
      this.VersionString = sig.VersionString;
      this.TimeoutMixed = false;
      this.CyclicMixed = false;
      this.MessageIdMixed = false;
    }

    public override IParamObject Parent
    {
      set
      {
        // Caches the protocol two levels up, so value must have a parent that is a transport layer
        // whose parent is a protocol, otherwise the casts throw. A null value clears the protocol.
        base.Parent = value;
        IPduIpTransportLayer parent = (IPduIpTransportLayer)value?.Parent;
        this.protocol = (IImportedProtocol)parent?.Parent;
      }
    }

    public uint MessageID
    {
      get
      {
        return this.messageId;
      }
      set
      {
        this.messageId = value;
      }
    }

    public double Timeout { get; set; }

    public int UpdateBitPosition { get; set; }

    /// <summary>
    /// Reads through the cached protocol, which must implement IImportedProtocolEthernetBased or
    /// the cast throws. The setter ignores assigned values, and MTU below works the same way.
    /// </summary>
    public uint Baudrate
    {
      get
      {
        return ((IImportedProtocolEthernetBased)this.Protocol).Baudrate;
      }
      set
      {
      }
    }

    public uint MTU
    {
      get
      {
        return ((IImportedProtocolEthernetBased)this.Protocol).MTU;
      }
      set
      {
      }
    }

    /// <summary>
    /// Falls back to 1 when VersionString is empty or is not a whole number from 0 to 255. For
    /// example, "3" gives 3 and "300" gives 1.
    /// </summary>
    public byte Version
    {
      get
      {
        if (string.IsNullOrEmpty(this.VersionString))
        {
          return 1;
        }
        byte result;
        if (byte.TryParse(this.VersionString, out result))
        {
          return result;
        }
        return 1;
      }
    }

    public string VersionString { get; set; }

    /// <summary>
    /// This and the next two properties need Parent to have been set, since they read the protocol
    /// cached by the setter.
    /// </summary>
    public override string ProtocolName
    {
      get
      {
        return this.protocol.ProtocolName;
      }
    }

    public override CALVETIX.Shared.Types.ProtocolTypes ProtocolType
    {
      get
      {
        return this.protocol.ProtocolType;
      }
    }

    public override IImportedProtocol Protocol
    {
      get
      {
        return this.protocol;
      }
    }

    /// <summary>
    /// The parent must be an IPduMessageImporter or the cast throws, whereas ReceiverNames returns
    /// an empty string in that case.
    /// </summary>
    public override string Sender
    {
      get
      {
        return ((IPduMessageImporter)this.Parent).Sender;
      }
    }

    public override uint MessageId
    {
      get
      {
        return this.MessageID;
      }
    }

    public override string Message
    {
      get
      {
        return this.Parent.Name;
      }
    }

    /// <summary>
    /// An IPv6 grandparent layer with a non-null address wins over IPv4. When neither applies, the
    /// result is empty.
    /// </summary>
    public override string IpAddress
    {
      get
      {
        IPduIp6TransportLayer ip6Layer = this.Parent.Parent as IPduIp6TransportLayer;
        if (ip6Layer != null && ip6Layer.Ip6Address != null)
        {
          // Each group joins two consecutive bytes, high byte first, printed as four uppercase hex
          // digits with no zero compression. Bytes 0x20,0x01 give "2001" and bytes 0,1 give
          // "0001". The address must hold at least 16 bytes.
          string[] groups = new string[8];
          int group0 = (ip6Layer.Ip6Address[0] << 8) + ip6Layer.Ip6Address[1];
          groups[0] = group0.ToString("X4");
          int group1 = (ip6Layer.Ip6Address[2] << 8) + ip6Layer.Ip6Address[3];
          groups[1] = group1.ToString("X4");
          int group2 = (ip6Layer.Ip6Address[4] << 8) + ip6Layer.Ip6Address[5];
          groups[2] = group2.ToString("X4");
          int group3 = (ip6Layer.Ip6Address[6] << 8) + ip6Layer.Ip6Address[7];
          groups[3] = group3.ToString("X4");
          int group4 = (ip6Layer.Ip6Address[8] << 8) + ip6Layer.Ip6Address[9];
          groups[4] = group4.ToString("X4");
          int group5 = (ip6Layer.Ip6Address[10] << 8) + ip6Layer.Ip6Address[11];
          groups[5] = group5.ToString("X4");
          int group6 = (ip6Layer.Ip6Address[12] << 8) + ip6Layer.Ip6Address[13];
          groups[6] = group6.ToString("X4");
          int group7 = (ip6Layer.Ip6Address[14] << 8) + ip6Layer.Ip6Address[15];
          groups[7] = group7.ToString("X4");
          return string.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}", groups);
        }
        IPduIp4TransportLayer ip4Layer = this.Parent.Parent as IPduIp4TransportLayer;
        if (ip4Layer == null)
        {
          return string.Empty;
        }
        int octet1 = (int)((long)(ip4Layer.Ip4Address & 4278190080U) >> 24);
        int octet2 = (int)((long)(ip4Layer.Ip4Address & 16711680U) >> 16);
        int octet3 = (int)((long)(ip4Layer.Ip4Address & 65280U) >> 8);
        int octet4 = (int)(ip4Layer.Ip4Address & (long)byte.MaxValue);
        return string.Format("{0}.{1}.{2}.{3}", octet1, octet2, octet3, octet4);
      }
    }

    /// <summary>
    /// An IPv6 layer is chosen here even when its address is null, where IpAddress would fall
    /// through to IPv4. When the grandparent is neither layer type, the port is 0.
    /// </summary>
    public override int PortNumber
    {
      get
      {
        IPduIp6TransportLayer ip6Layer = this.Parent.Parent as IPduIp6TransportLayer;
        if (ip6Layer != null)
        {
          return ip6Layer.PortNumber;
        }
        IPduIp4TransportLayer ip4Layer = this.Parent.Parent as IPduIp4TransportLayer;
        if (ip4Layer != null)
        {
          return ip4Layer.PortNumber;
        }
        return 0;
      }
    }

    public override string ReceiverNames
    {
      get
      {
        IPduMessageImporter parent = this.Parent as IPduMessageImporter;
        if (parent != null)
        {
          return parent.ReceiverNames;
        }
        return string.Empty;
      }
    }
  }
}
