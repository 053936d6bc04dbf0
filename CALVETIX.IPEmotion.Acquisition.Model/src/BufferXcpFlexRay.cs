/*
 * Stores the settings of one XCP-on-FlexRay buffer as named values in the value object. These are
 * the buffer identifier and length, the LPDU channel, cycle repetition, offset and slot
 * identifier, each with a matching fixed flag, and the assignment of the five XCP packet kinds.
 * Every property reads its value by key, with a default when no entry is stored. It writes through
 * SetOrAddValue only when the new value differs from the current one. EditPaste copies all sixteen
 * settings from another buffer through those same setters, so only differing values are written.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using System.Diagnostics.CodeAnalysis;

  using CALVETIX.Acquisition.Model;
  using CALVETIX.IPEmotion.Acquisition.MalApi;
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared.Model;
  using CALVETIX.Shared.Types;

  public class BufferXcpFlexRay : ValueObjectEx, IXcpProtocolFlexRayBuffer, IMalBufferXcpFlexRay
  {
    #region typedefs and constants
    /// <summary>
    /// Keys under which each setting is stored; the getters look values up by these exact strings,
    /// so a value stored under a different key is not found and the default is returned instead.
    /// </summary>
    private const string PARAMETER_BUFFER_ID = "bufferId";
    private const string PARAMETER_BUFFER_LENGTH = "bufferLength";
    private const string PARAMETER_BUFFER_LENGTH_FIXED = "bufferLengthFixed";
    private const string PARAMETER_LPDU_CHANNEL = "lpduChannel";
    private const string PARAMETER_LPDU_CHANNEL_FIXED = "lpduChannelFixed";
    private const string PARAMETER_LPDU_CYCLE_REPETITION = "lpduCycleRepetition";
    private const string PARAMETER_LPDU_CYCLE_REPETITION_FIXED = "lpduCycleRepetitionFixed";
    private const string PARAMETER_LPDU_OFFSET = "lpduOffset";
    private const string PARAMETER_LPDU_OFFSET_FIXED = "lpduOffsetFixed";
    private const string PARAMETER_LPDU_SLOT_ID = "lpduSlotId";
    private const string PARAMETER_LPDU_SLOT_ID_FIXED = "lpduSlotIdFixed";
    private const string PARAMETER_PACKET_COMMAND = "packetCommand";
    private const string PARAMETER_PACKET_COMMAND_RESPONSE = "packetCommandResponse";
    private const string PARAMETER_PACKET_DAQ = "packetDaq";
    private const string PARAMETER_PACKET_EVENT = "packetEvent";
    private const string PARAMETER_PACKET_STIM = "packetStim";
    /// <summary>
    /// Defaults returned when a key has no stored value yet; every numeric default is zero.
    /// </summary>
    private const byte defaultBufferId = 0;
    private const byte defaultBufferLength = 0;
    private const byte defaultLpduCycleRepetition = 0;
    private const byte defaultLpduOffset = 0;
    private const ushort defaultLpduSlotId = 0;
    #endregion typedefs and constants

    #region properties
    /// <summary>
    /// Same pattern as every property here: the getter returns the stored value or the default cast
    /// to the property type, and the setter compares with the getter before storing.
    /// </summary>
    public byte BufferId
    {
      get
      {
        return (byte)this.GetValue(BufferXcpFlexRay.PARAMETER_BUFFER_ID, BufferXcpFlexRay.defaultBufferId);
      }
      set
      {
        // Returning early keeps SetOrAddValue from running for an unchanged value, so a repeated
        // assignment neither adds nor rewrites an entry.
        if (value == this.BufferId)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_BUFFER_ID, value);
      }
    }

    public byte BufferLen
    {
      get
      {
        return (byte)this.GetValue(BufferXcpFlexRay.PARAMETER_BUFFER_LENGTH, BufferXcpFlexRay.defaultBufferLength);
      }
      set
      {
        if (value == this.BufferLen)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_BUFFER_LENGTH, value);
      }
    }

    public bool BufferLenFixed
    {
      get
      {
        // All five fixed flags default to true when nothing is stored, unlike the numeric
        // settings, which default to zero.
        return (bool)this.GetValue(BufferXcpFlexRay.PARAMETER_BUFFER_LENGTH_FIXED, true);
      }
      set
      {
        if (value == this.BufferLenFixed)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_BUFFER_LENGTH_FIXED, value);
      }
    }

    public LpduChannelType LpduChannel
    {
      get
      {
        // Defaults to channel A when no value is stored under the key.
        return (LpduChannelType)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_CHANNEL, LpduChannelType.A);
      }
      set
      {
        if (value == this.LpduChannel)
        {
          return;

        }
        // The enumeration is stored as its integer value and the getter casts the stored object
        // back to LpduChannelType; the packet assignment properties use the same conversion.
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_CHANNEL, (int)value);
      }
    }

    public bool LpduChannelFixed
    {
      get
      {
        return (bool)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_CHANNEL_FIXED, true);
      }
      set
      {
        if (value == this.LpduChannelFixed)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_CHANNEL_FIXED, value);
      }
    }

    public byte LpduCycleRepetition
    {
      get
      {
        return (byte)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_CYCLE_REPETITION, BufferXcpFlexRay.defaultLpduCycleRepetition);
      }
      set
      {
        if (value == this.LpduCycleRepetition)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_CYCLE_REPETITION, value);
      }
    }

    public bool LpduCycleRepetitionFixed
    {
      get
      {
        return (bool)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_CYCLE_REPETITION_FIXED, true);
      }
      set
      {
        if (value == this.LpduCycleRepetitionFixed)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_CYCLE_REPETITION_FIXED, value);
      }
    }

    public byte LpduOffset
    {
      get
      {
        return (byte)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_OFFSET, BufferXcpFlexRay.defaultLpduOffset);
      }
      set
      {
        if (value == this.LpduOffset)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_OFFSET, value);
      }
    }

    public bool LpduOffsetFixed
    {
      get
      {
        return (bool)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_OFFSET_FIXED, true);
      }
      set
      {
        if (value == this.LpduOffsetFixed)
        {
          return;

        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_OFFSET_FIXED, value);
      }
    }

    /// <summary>
    /// The slot identifier is the only 16-bit setting; it is read back with a ushort cast and
    /// defaults to zero.
    /// </summary>
    public ushort LpduSlotId
    {
      get
      {
        return (ushort)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_SLOT_ID, BufferXcpFlexRay.defaultLpduSlotId);
      }
      set
      {
        if (value == this.LpduSlotId)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_SLOT_ID, value);
      }
    }

    public bool LpduSlotIdFixed
    {
      get
      {
        return (bool)this.GetValue(BufferXcpFlexRay.PARAMETER_LPDU_SLOT_ID_FIXED, true);
      }
      set
      {
        if (value == this.LpduSlotIdFixed)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_LPDU_SLOT_ID_FIXED, value);
      }
    }

    /// <summary>
    /// Because the setter compares against the getter, assigning FIXED to a buffer that has no
    /// stored command assignment writes nothing, since the default already equals FIXED.
    /// </summary>
    public PacketAssignmentType XcpPacketCmd
    {
      get
      {
        // All five packet assignments default to FIXED.
        return (PacketAssignmentType)this.GetValue(BufferXcpFlexRay.PARAMETER_PACKET_COMMAND, PacketAssignmentType.FIXED);
      }
      set
      {
        if (value == this.XcpPacketCmd)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_PACKET_COMMAND, (int)value);
      }
    }

    public PacketAssignmentType XcpPacketCmdResponseOrError
    {
      get
      {
        return (PacketAssignmentType)this.GetValue(BufferXcpFlexRay.PARAMETER_PACKET_COMMAND_RESPONSE, PacketAssignmentType.FIXED);
      }
      set
      {
        if (value == this.XcpPacketCmdResponseOrError)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_PACKET_COMMAND_RESPONSE, (int)value);
      }
    }

    public PacketAssignmentType XcpPacketDaq
    {
      get
      {
        return (PacketAssignmentType)this.GetValue(BufferXcpFlexRay.PARAMETER_PACKET_DAQ, PacketAssignmentType.FIXED);
      }
      set
      {
        if (value == this.XcpPacketDaq)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_PACKET_DAQ, (int)value);
      }
    }

    public PacketAssignmentType XcpPacketEventOrServiceRequest
    {
      get
      {
        return (PacketAssignmentType)this.GetValue(BufferXcpFlexRay.PARAMETER_PACKET_EVENT, PacketAssignmentType.FIXED);
      }
      set
      {
        if (value == this.XcpPacketEventOrServiceRequest)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_PACKET_EVENT, (int)value);
      }
    }

    public PacketAssignmentType XcpPacketStim
    {
      get
      {
        return (PacketAssignmentType)this.GetValue(BufferXcpFlexRay.PARAMETER_PACKET_STIM, PacketAssignmentType.FIXED);
      }
      set
      {
        if (value == this.XcpPacketStim)
        {
          return;
        }
        this.SetOrAddValue(BufferXcpFlexRay.PARAMETER_PACKET_STIM, (int)value);
      }
    }
    #endregion properties

    #region public methods
    /// <summary>
    /// Copies every setting from sourceBuffer onto this buffer; sourceBuffer must not be null, as
    /// its first property read would then throw a NullReferenceException.
    /// </summary>
    public void EditPaste(BufferXcpFlexRay sourceBuffer)
    {
      // Each assignment goes through the setter, so settings that already equal the source's
      // value, including matching defaults, are left unwritten.
      this.BufferId = sourceBuffer.BufferId;
      this.BufferLen = sourceBuffer.BufferLen;
      this.BufferLenFixed = sourceBuffer.BufferLenFixed;
      this.LpduChannel = sourceBuffer.LpduChannel;
      this.LpduChannelFixed = sourceBuffer.LpduChannelFixed;
      this.LpduCycleRepetition = sourceBuffer.LpduCycleRepetition;
      this.LpduCycleRepetitionFixed = sourceBuffer.LpduCycleRepetitionFixed;
      this.LpduOffset = sourceBuffer.LpduOffset;
      this.LpduOffsetFixed = sourceBuffer.LpduOffsetFixed;
      this.LpduSlotId = sourceBuffer.LpduSlotId;
      this.LpduSlotIdFixed = sourceBuffer.LpduSlotIdFixed;
      this.XcpPacketCmd = sourceBuffer.XcpPacketCmd;
      this.XcpPacketCmdResponseOrError = sourceBuffer.XcpPacketCmdResponseOrError;
      this.XcpPacketDaq = sourceBuffer.XcpPacketDaq;
      this.XcpPacketStim = sourceBuffer.XcpPacketStim;
      this.XcpPacketEventOrServiceRequest = sourceBuffer.XcpPacketEventOrServiceRequest;
    }
    #endregion public methods
  }
}
