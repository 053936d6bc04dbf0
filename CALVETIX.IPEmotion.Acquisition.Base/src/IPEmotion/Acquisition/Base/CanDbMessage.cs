/*
 * Models one CAN message of an imported database: its identifier, length, sender and cycle timing,
 * with signals and PDUs held as children. Signals move between messages and PDUs by first being
 * taken from whatever holds them and then added to the destination. SignalList and
 * ContainsMultiplexedSignals are worked out on first read and cached, so signals added or removed
 * after that first read do not show up in them.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    public class CanDbMessage : ImporterObject, ICanMessageImporter
    {
        private List<CanDbSignal> signalList;
        private bool? containsMultiplexedSignals = null;
        /// <summary>
        /// A new message counts as cyclic until the importer says otherwise.
        /// </summary>
        public CanDbMessage() {
            Cyclic = true;
        }

        public uint CanID { get; set; }
        public uint CanMask { get; set; }
        public ushort Length { get; set; }
        public string Sender { get; set; }
        public bool IsFd { get; set; }

        public void AddSignal(ICanDBSignal signal) {
            AddChild(signal);
        }

        
        public void RemoveSignal(ICanDBSignal signal) {
            RemoveChild(signal);
        }

        public void AddPdu(IPdu pdu) => AddChild(pdu);
        public void RemovePdu(IPdu pdu) => RemoveChild(pdu);

        /// <summary>
        /// TakeSignal runs first, because it looks at the signal's current Parent to decide where
        /// to remove it from; the destination gets the signal only after that.
        /// </summary>
        public void MoveSignalToMessage(ICanDBSignal canDbSignal, ICanMessage destinationMessage) {
            TakeSignal(canDbSignal);
            destinationMessage.AddSignal(canDbSignal);
        }

        public void MoveSignalToPdu(ICanDBSignal canDbSignal, IPdu destinationPdu) {
            TakeSignal(canDbSignal);
            destinationPdu.AddSignal(canDbSignal);
        }

        /// <summary>
        /// Removes the signal from the PDU holding it, or else from this message.
        /// </summary>
        private void TakeSignal(ICanDBSignal canDbSignal) {
            if (canDbSignal.Parent is IPdu pdu) {
                pdu.RemoveSignal(canDbSignal);
            } else {
                RemoveSignal(canDbSignal);
            }
        }

        public string Comment {
            get; set;
        }

        public double CycleTime { get; set; }
        public bool Cyclic { get; set; }

        /// <summary>
        /// Built once from the CanDbSignal objects in the subtree. Later AddSignal, RemoveSignal or
        /// move calls leave the cached list unchanged.
        /// </summary>
        public List<CanDbSignal> SignalList {
            get
            {
                if (signalList == null)
                {
                    signalList = new List<CanDbSignal>();
                    IParamObjectList sigList = GetChildListWithType(typeof(CanDbSignal), true);
                    foreach (IParamObject sig in sigList)
                    {
                        signalList.Add(sig as CanDbSignal);
                    }
                }
                return signalList;
            }
        }
        /// <summary>
        /// True as soon as any cached signal has a non-empty DataFilterList; false for a message
        /// with no signals. The result is cached after the first read.
        /// </summary>
        public bool ContainsMultiplexedSignals 
        {
            get
            {
                if (!containsMultiplexedSignals.HasValue) {
                    containsMultiplexedSignals = false;
                    foreach (var sig in SignalList)
                    {
                        if (sig.DataFilterList.Count > 0)
                        {
                            containsMultiplexedSignals = true;
                            break;
                        }
                    }
                }
                return containsMultiplexedSignals.Value;
            }
        }
    }
}
