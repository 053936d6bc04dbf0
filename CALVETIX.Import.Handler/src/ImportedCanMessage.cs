using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler { 
    /// <summary>
    /// Acquisition class for representing a CAN-Message.
    /// </summary>
    public class ImportedCanMessage : SignalList, ICanMessageImporter
    {
        /// <summary>
        /// Constructor
        /// Initializes CanMask with max value
        /// </summary>
        public ImportedCanMessage() : base()
        {
            // The default mask has every bit set, so the whole CAN ID must match until an importer
            // narrows it.
            CanMask = uint.MaxValue;
        }

        /// <summary>
        /// Returns a list of active signals to be imported on this mesage
        /// </summary>
        /// <returns>An IEnumerable list of signal objects</returns>
        public override ISignalArray GetActiveSignalList()
        {
            return base.GetActiveSignalList();
        }

        /// <summary>
        /// Gets the list of signals of the current CAN message.
        /// </summary>
        /// <returns></returns>
        public override ISignalArray GetSignalList()
        {
            // Same rule as for FlexRay frames: once PDUs exist, only PDU signals are returned, in
            // a new array.
            ISignalArray arr = base.GetSignalList();
            if (GetChildCount() > 0)
            {
                arr = new SignalArray();
                foreach (object pdu in GetChildList())
                {
                    // Each child must be an IPdu that is also an ISignalList, or the cast throws.
                    ISignalArray pduSigs = ((ISignalList)(IPdu)pdu).GetSignalList();
                    arr.AddRange(pduSigs);
                }
            }
            return arr;
        }

        #region public methods

        /// <summary>
        /// This method appends a CanDbSignal to the list of signals.
        /// </summary>
        /// <param name="sig"></param>
        public void AddSignal(ICanDBSignal sig)
        {
            sig.Parent = this;
            // Once the message has PDUs, GetSignalList returns a temporary array, so the signal is
            // kept in the message's own list.
            base.GetSignalList().Add(sig);
        }

        /// <summary>
        /// This method removes a CanDbSignal from the list of signals.
        /// </summary>
        /// <param name="sig"></param>
        public void RemoveSignal(ICanDBSignal sig)
        {
            base.GetSignalList().Remove(sig);
        }

        /// <summary>
        /// Adds an IImportedPdu to this CAN message
        /// </summary>
        /// <param name="pdu"></param>
        public void AddPdu(IPdu pdu)
        {
            // Unlike the FlexRay frame, this sets the parent before adding the PDU.
            pdu.Parent = this;
            AddChild(pdu);
        }

        /// <summary>
        /// Removes an IImportedPdu to this CAN message
        /// </summary>
        /// <param name="pdu"></param>
        public void RemovePdu(IPdu pdu)
        {
            RemoveChild(pdu);
        }

        /// <summary>
        /// Moves a CanDBSignal from its current framing (messege or PDU) to the given ICanMessage
        /// </summary>
        /// <param name="canDbSignal">The signal to be moved</param>
        /// <param name="destinationMessage">The message to receive this signal</param>
        public void MoveSignalToMessage(ICanDBSignal canDbSignal, ICanMessage destinationMessage)
        {
            // The signal is removed from whichever container holds it, a PDU or this message,
            // before it is added to the destination. A parent that is neither PDU nor this message
            // is still sent to RemoveSignal here.
            if (canDbSignal.Parent is IPdu parentPdu)
            {
                parentPdu.RemoveSignal(canDbSignal);
            }
            else
            {
                RemoveSignal(canDbSignal);
            }
            destinationMessage.AddSignal(canDbSignal);
        }

        /// <summary>
        /// Moves a CanDBSignal from its current framing (messege or PDU) to the given IPdu
        /// </summary>
        /// <param name="canDbSignal">The signal to be moved</param>
        /// <param name="destinationPdu">The PDU to receive this signal</param>
        public void MoveSignalToPdu(ICanDBSignal canDbSignal, IPdu destinationPdu)
        {
            // Same removal as MoveSignalToMessage. Only the destination type differs.
            if (canDbSignal.Parent is IPdu parentPdu)
            {
                parentPdu.RemoveSignal(canDbSignal);
            }
            else
            {
                RemoveSignal(canDbSignal);
            }
            destinationPdu.AddSignal(canDbSignal);
        }

        #endregion //public methods

        #region properties

        /// <summary>
        /// Indicates whether the message name is mixed.
        /// </summary>
        public bool NameMixed { get; set; }

        /// <summary>
        /// Indicates whether the CAN-ID is mixed.
        /// </summary>
        public bool CanIdMixed { get; set; }

        /// <summary>
        /// Indicates whether the CAN-Mask is mixed.
        /// </summary>
        public bool CanMaskMixed { get; set; }

        /// <summary>
        /// Indicates whether the data length is mixed.
        /// </summary>
        public bool LengthMixed { get; set; }

        /// <summary>
        /// Indicates whether the comment is mixed.
        /// </summary>
        public bool CommentMixed { get; set; }

        /// <summary>
        /// Indicates whether the Fd flag is mixed.
        /// </summary>
        public bool IsFdMixed { get; set; }

        /// <summary>
        /// Indicates acyclic/cyclic transmission
        /// </summary>
        public bool CyclicMixed { get; set; }

        /// <summary>
        /// Indicates whether the sender name is mixed.
        /// </summary>
        public bool SenderMixed { get; set; }

        #endregion //properties

        #region ICanMessage members

        /// <summary>
        /// Gets or sets the length of the CAN-message, in bytes.
        /// </summary>
        public ushort Length {get;set;}

        /// <summary>
        /// Gets or sets the CAN-ID of the CAN-message.
        /// </summary>
        public uint CanID {get;set;}

        /// <summary>
        /// Gets or sets the CAN-Mask of the CAN-message in iMC.
        /// </summary>
        public uint CanMask {get;set;}

        /// <summary>
        /// Gets or sets the name of the sender of the CAN-message.
        /// </summary>
        public string Sender {get;set;}

        /// <summary>
        /// Gets or sets the value indicating whether the CAN-message is a CAN-FD-message.
        /// </summary>
        public bool IsFd {get;set;}

        /// <summary>
        /// Gets or sets the value indicating whether the CAN-message is cyclic/event triggered.
        /// </summary>
        public bool Cyclic {get;set;}

        /// <summary>
        /// Gets or set the comment of the message.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the cycle time.
        /// </summary>
        public double CycleTime {get; set;}

        #endregion
    }
}
