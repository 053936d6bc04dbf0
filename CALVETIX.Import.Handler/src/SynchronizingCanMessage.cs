/*
 * Builds the comparison node for one CAN message during import synchronization, pairing the newly
 * imported message with the previously stored one. The base constructor links the node to its
 * protocol parent. When an old message exists, TestProperties records each editable property whose
 * value changed, and the full constructors also call HandleSignals to match the old message's PDUs
 * and signals against the new ones. HandleSignals adds one child node per matched pair or per
 * unmatched old item. Without an old message, the full constructors turn every new signal into a
 * SynchronizingMissingSignal child. ResetProperty later writes a recorded old value back onto the
 * imported message.
 */
namespace CALVETIX.Import.Handler
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    #endregion Using directives

    public class SynchronizingCanMessage : SynchronizingObject
    {
        #region Constructors and Destructors

        /// <summary>
        /// Full comparison under a LIN protocol parent: it collects properties and children when an
        /// old message is given, otherwise one SynchronizingMissingSignal per signal of the new
        /// message, built with the given handling mode.
        /// </summary>
        protected internal SynchronizingCanMessage(SynchronizingProtocolLin protocol, ICanMessageImporter message, ICanMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
            : base(message, protocol, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_CAN)
        {
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
                this.HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                // Without an old message there is nothing to pair, so every signal of the new
                // message is wrapped as a missing-signal node with the given handling mode.
                foreach (var signal in message.GetSignalList())
                {
                    this.childs.Add(new SynchronizingMissingSignal(signal as ICanDBSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Property-only comparison under a LIN protocol parent; no child nodes are created, so
        /// signal and PDU differences are not collected for this node.
        /// </summary>
        internal SynchronizingCanMessage(SynchronizingProtocolLin protocol, ICanMessageImporter message, ICanMessageImporter oldMessage)
            : base(message, protocol, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_CAN)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_CAN;

            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
            }
        }

        /// <summary>
        /// Same flow as the full LIN variant, but parented to a free-running protocol.
        /// </summary>
        protected internal SynchronizingCanMessage(SynchronizingProtocolFreeRunning protocol, ICanMessageImporter message, ICanMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
            : base(message, protocol, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_CAN)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_CAN;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
                this.HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                foreach (var signal in message.GetSignalList())
                {
                    this.childs.Add(new SynchronizingMissingSignal(signal as ICanDBSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Property-only variant for a free-running protocol parent; no children are built.
        /// </summary>
        internal SynchronizingCanMessage(SynchronizingProtocolFreeRunning protocol, ICanMessageImporter message, ICanMessageImporter oldMessage)
            : base(message, protocol, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_CAN)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_CAN;

            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
            }
        }

        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// Returns a fresh list copied from the static array on every call, so a caller editing the
        /// list cannot alter the shared set. The base constructor reads this through a virtual call
        /// before this class's constructor body runs, which works because the getter depends only
        /// on static data.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                var returnList = new List<string>();
                foreach (var prop in supportedProperties)
                {
                    returnList.Add(prop);
                }

                return returnList;
            }
        }

        #endregion Properties

        #region Public methods

        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Restores the recorded old value onto prop.ImporterObject. Each unboxing cast
            // requires OldValue to be boxed as exactly that type (uint, string, double, ushort or
            // bool), otherwise it throws. Unknown property names fall through and change nothing.
            switch (prop.Property)
            {
                case PROPERTY_CAN_ID:
                    // The restored CAN ID is also copied down to every signal of the message, so
                    // the signals keep the same identifier as their message.
                    var canMessage = (ICanMessageImporter)prop.ImporterObject;
                    ((ICanMessage)canMessage).CanID = (uint)prop.OldValue;
                    foreach (var signal in canMessage.GetSignalList())
                    {
                        ((ICanDBSignal)signal).CanID = canMessage.CanID;
                    }

                    break;

                case PROPERTY_COMMENT:
                    ((ICanMessageImporter)prop.ImporterObject).Comment = (string)prop.OldValue;
                    break;

                case PROPERTY_CYCLE_TIME:
                    ((ICanMessageImporter)prop.ImporterObject).CycleTime = (double)prop.OldValue;
                    break;

                case PROPERTY_LENGTH:
                    ((ICanMessage)prop.ImporterObject).Length = (ushort)prop.OldValue;
                    break;

                case PROPERTY_IS_CAN_FD_MESSAGE:
                    ((ICanMessage)prop.ImporterObject).IsFd = (bool)prop.OldValue;
                    break;

                case PROPERTY_CYCLIC:
                    ((ICanMessageImporter)prop.ImporterObject).Cyclic = (bool)prop.OldValue;
                    break;
            }
        }

        #endregion Public methods

        #region Methods

        /// <summary>
        /// Each call adds a SynchronizingProperty only when the property is editable for
        /// MESSAGE_CAN and the two values differ, as decided by PropertyDiffers. The CAN ID is
        /// shown in 32-bit hex format.
        /// </summary>
        void TestProperties(ICanMessageImporter message, ICanMessageImporter oldMessage)
        {
            this.CompareProperty(PROPERTY_CAN_ID, oldMessage.CanID, message.CanID, Resources.PROPERTY_GRID_MESSAGE_CAN_ID, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_COMMENT, oldMessage.Comment, message.Comment, Resources.PROPERTY_GRID_MESSAGE_COMMENT);
            this.CompareProperty(PROPERTY_LENGTH, oldMessage.Length, message.Length, Resources.PROPERTY_GRID_MESSAGE_LENGTH);
            this.CompareProperty(PROPERTY_IS_CAN_FD_MESSAGE, oldMessage.IsFd, message.IsFd, Resources.PROPERTY_GRID_MESSAGE_IS_CAN_FD);
            this.CompareProperty(PROPERTY_CYCLIC, oldMessage.Cyclic, message.Cyclic, Resources.PROPERTY_GRID_MESSAGE_IS_CYCLIC);
        }

        /// <summary>
        /// Pairs the old message's children with the new message's: PDUs are matched by ordinal
        /// PduKey and signals by ImportHandlerNoUi.CompareCanDbSignals. Each old item yields
        /// exactly one child node, either matched or missing. New items with no old counterpart add
        /// no node here.
        /// </summary>
        void HandleSignals(ICanMessageImporter message, ICanMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
        {
            var oldMessageChilds = oldMessage.GetChildList();
            var oldSignals = new List<ICanDBSignal>();
            var oldPdus = new List<IImportedPdu>();
            // Any old child that is not an IImportedPdu is cast to ICanDBSignal, and that cast
            // throws InvalidCastException for any other child type.
            foreach (var child in oldMessageChilds)
            {
                var oldpdu = child as IImportedPdu;
                if (oldpdu == null)
                {
                    oldSignals.Add((ICanDBSignal)child);
                    continue;
                }

                oldPdus.Add(oldpdu);
            }

            // New signals come from GetSignalList, while new PDUs come from GetChildList.
            var newSignalArray = new SignalArray();
            var newSignalList = message.GetSignalList();
            newSignalArray.AddRange(newSignalList);
            var newPdus = new List<IImportedPdu>();
            foreach (var child in message.GetChildList())
            {
                var pdu = child as IImportedPdu;
                if(pdu != null)
                {
                    newPdus.Add(pdu);
                }
            }

            if (oldPdus.Count > 0)
            {
                foreach(var oldpdu in oldPdus)
                {
                    bool found = false;
                    // The first new PDU with the same key wins; any later new PDU with that key is
                    // not considered for this old PDU.
                    foreach(var newpdu in newPdus)
                    {
                        if(newpdu.PduKey.Equals(oldpdu.PduKey, StringComparison.Ordinal))
                        {
                            this.childs.Add(new SynchronizingPdu(this, newpdu, oldpdu, missingSignalHandling));
                            found = true;
                            break;
                        }
                    }
                    if(!found)
                    {
                        // An old PDU with no new counterpart becomes a missing-PDU node handled
                        // per missingSignalHandling.
                        this.childs.Add(new SynchronizingMissingPdu(oldpdu, this, ImporterObjectType.PDU, missingSignalHandling));
                    }
                }
            }
            
            foreach (var oldSignal in oldSignals)
            {
                bool found = false;
                // A matched new signal stays in newSignalArray, so it can also be paired with a
                // later old signal that compares equal to it.
                foreach (ICanDBSignal signal in newSignalArray)
                {
                    if (ImportHandlerNoUi.CompareCanDbSignals(signal, oldSignal))
                    {
                        // The old signal's Cyclic value is carried over only while the
                        // message-level Cyclic flag is unchanged; if the message flag changed, the
                        // new signal keeps its imported value. Example: old and new message both
                        // cyclic, so the new signal takes oldSignal.Cyclic.
                        if(message.Cyclic == oldMessage.Cyclic)
                        {
                            signal.Cyclic = oldSignal.Cyclic;
                        }
                        this.childs.Add(new SynchronizingSignalCanDb(this, signal, oldSignal));
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // An old signal with no counterpart becomes a missing-signal node handled per
                    // missingSignalHandling.
                    this.childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
                }
            }
        }
        #endregion Methods

        #region Constants

        /// <summary>
        /// Keys used by CompareProperty and ResetProperty. They are also the names passed to the
        /// old object's IsPropertyEditable when the editable list for MESSAGE_CAN is built.
        /// </summary>
        private const string PROPERTY_CAN_ID = "CanIdentifier";
        private const string PROPERTY_COMMENT = "Comment";
        private const string PROPERTY_LENGTH = "Dlc";
        private const string PROPERTY_IS_CAN_FD_MESSAGE = "IsFd";
        private const string PROPERTY_CYCLE_TIME = "CycleTime";
        private const string PROPERTY_CYCLIC = "Cyclic";
        /// <summary>
        /// Properties offered for comparison. The base class filters them once into the shared
        /// editable list for MESSAGE_CAN.
        /// </summary>
        private static readonly string[] supportedProperties =
        {
            PROPERTY_CAN_ID,
            PROPERTY_COMMENT,
            PROPERTY_LENGTH,
            PROPERTY_IS_CAN_FD_MESSAGE,
            PROPERTY_CYCLIC
        };
        #endregion Constants
    }
}
