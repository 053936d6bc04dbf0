using System;
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Contract for one FlexRay frame: its slot, cycle pattern, channel and sender, plus the
    /// signals and PDUs it carries.
    /// </summary>
    public interface IFlexRayFrame : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        void AddSignal(IFlexRaySignal signal);
        void RemoveSignal(IFlexRaySignal signal);


        /// <summary>
        /// Parameter_Length (Nutzdatenlänge) in Byte
        /// </summary>
        ushort Length  {  
            // Payload length in bytes; the ushort type caps it at 65535, so a bigger length can't
            // be stored.
            get;
            set;
        }

        /// <summary>
        /// Parameter_Frame_ID (Frame ID, Slot ID), incrementally counted
        /// </summary>
        uint FrameID
        {
            // Frame ID and slot ID are one value here, so the slot a frame occupies follows from
            // this number.
            get;
            set;
        }

        /// <summary>
        /// Base Cycle (FlexRayAttribute BaseCycle)
        /// Domain_0_7
        /// </summary>
        byte BaseCycle
        {
            // Documented domain is 0 to 7, but byte accepts up to 255, so the contract itself does
            // not enforce the range.
            get;
            set;
        }

        /// <summary>
        /// Cycle Repetition (FlexRayAttribute CycleRepetition)
        /// Domain_0_7
        /// </summary>
        byte CycleRepetition
        {
            // Documented domain is 0 to 7, as for BaseCycle, and byte does not enforce that range
            // either.
            get;
            set;
        }

        /// <summary>
        /// RefreshTime in s
        /// </summary>
        double RefreshTime
        {
            // Given in seconds, so 10 ms is stored as 0.01.
            get;
            set;
        }

        /// <summary>
        /// Channel (FlexRayAttribute Channel as channel reference)
        /// </summary>
        FlexRayChannelRef ChannelRef
        {
            get;
            set;
        }

        /// <summary>
        /// Frame Reference Attribute ("Frame Type") see FlexRayFrameType
        /// </summary>
        FlexRayFrameType FrameType
        {
            get;
            set;
        }

        /// <summary>
        /// Sender Name of FibexElement ECU-Instance
        /// </summary>
        string Sender
        {
            get;
            set;
        }

        /// <summary>
        /// A frame holds PDUs as well as signals, so the two are added and removed through separate
        /// members.
        /// </summary>
        void AddPdu(IPdu pdu);
        void RemovePdu(IPdu pdu);

        /// <summary>
        /// NStatic user choice that indicates whether the corresponding FlexRay Frame is a Multi-Cycle Frame
        /// </summary>
        bool IsMultiCycleFrame
        {
            // Marks the frame as multi-cycle; per-signal cycle settings live in
            // IFlexRaySignal.MultiCycleList.
            get;
            set;
        }
    }
}
