/*
 * Builds the synchronization node that compares an old IPv4 PDU transport layer with a newly
 * imported one. The constructor first records differences in transport type, address, port and
 * subnet mask. It then fills the node's children in one of two ways: by pairing messages on their
 * message id, or, when syncing by name only, by mapping signals one by one across all messages of
 * both layers. Without an old layer, every new message is added unpaired. ResetProperty later
 * writes a recorded old value back, using the same property keys that TestProperties and
 * SupportedProperties use.
 */
namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Synchronizing class for a pdu ip4 transport layer
    /// </summary>
    public class SynchronizingPduIp4TransportLayer : SynchronizingObject
    {
        #region Variables

        #region Property Names

        /// <summary>
        /// TestProperties, SupportedProperties and ResetProperty share these keys, so a property
        /// compared under one key can only be reset if the switch handles that same string.
        /// </summary>
        private const string PROPERTY_TRANSPORT_LAYER_TYPE = "TransportLayerType";
        private const string PROPERTY_IP4_ADDRESS = "Ip4Address";
        private const string PROPERTY_PORT_NUMBER = "PortNumber";
        private const string PROPERTY_IP4_SUBNET_MASK = "Ip4SubNetMask";

        #endregion Property Names

        private static readonly string[] supportedProperties = new []
        {
            PROPERTY_TRANSPORT_LAYER_TYPE,  PROPERTY_IP4_ADDRESS, PROPERTY_PORT_NUMBER, PROPERTY_IP4_SUBNET_MASK
        };

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingPduIp4TransportLayer" /> class.
        /// </summary>
        /// <param name="ecu">The ecu.</param>
        /// <param name="proto">The proto.</param>
        /// <param name="layer">The layer.</param>
        /// <param name="oldLayer">The old layer.</param>
        /// <param name="missingSignalHandling">The missing signal handling.</param>
        /// <param name="syncByNameOnly">if set to <c>true</c> [sync by name only].</param>
        internal protected SynchronizingPduIp4TransportLayer(SynchronizingEcu ecu, SynchronizingProtocolPdu proto, IPduIp4TransportLayer layer, IPduIp4TransportLayer oldLayer, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(layer, proto, oldLayer as ISynchronizableImporterObject, ImporterObjectType.TRANSPORT_LAYER_PDU_IP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER_SIGNAL_PDU;

            // A null old layer means there is no counterpart, so no property is compared and
            // nothing is paired.
            if (oldLayer != null)
            {
                this.TestProperties(layer, oldLayer);

                if (syncByNameOnly)
                {
                    // The returned old signals have already been added as missing signal children
                    // inside this call; here their names are only reported.
                    var conflictingSignals = this.SynchronizingSignalsByName(layer, oldLayer, missingSignalHandling);
                    if (conflictingSignals.Count > 0)
                    {
                        string name = string.Empty;
                        string msg;

                        // Joins the names with ", " and no trailing separator: for names A, B, C
                        // the loop yields "A", then "A, B", then "A, B, C".
                        foreach (var tmp in conflictingSignals)
                        {
                            if (name != string.Empty)
                            {
                                name += ", ";
                            }

                            name += tmp.Name;
                        }

                        msg = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, name);
                        ecu.FireErrorMessage(msg, MessageType.Info, true);
                    }
                }
                else
                {
                    // Default path: messages are paired on message id, and each paired message
                    // then matches its own signals.
                    this.HandleMessages(layer, oldLayer, missingSignalHandling);
                }
            }
            else
            {
                // Each new message becomes a node with no old counterpart, and that constructor
                // lists each of its signals as a missing signal.
                foreach (IPduMessageImporter msg in layer.MessageList)
                {
                    this.childs.Add(new SynchronizingPduMessage(this, msg, null, missingSignalHandling));
                }
            }


        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Synchronizings the signals by name.
        /// </summary>
        /// <param name="layer">The new layer</param>
        /// <param name="oldLayer">The old layer.</param>
        /// <param name="missingSignalHandling">The missing signal handling.</param>
        /// <returns>List with conflicting signals</returns>
        public List<IPduSignal> SynchronizingSignalsByName(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            List<IPduSignal> missingOldSignals = new List<IPduSignal>();
            List<IPduSignal> missingNewSignals = new List<IPduSignal>();

            // MapSignals fills missingNewSignals with old signals that FindSignal reported as
            // missing, and missingOldSignals with old signals it could not resolve. The
            // dictionary's keys are old signals and its values are their matches in the new layer.
            Dictionary<IPduSignal, IPduSignal> mapping = MapSignals(layer, oldLayer, missingNewSignals, missingOldSignals);

            //Create message in transport layer for the mapped signals
            List<IPduMessage> messages = new List<IPduMessage>(); 

            // Each key here is an old signal, and mapping[newSig] is the new signal it was matched
            // to.
            foreach (IPduSignal newSig in mapping.Keys)
            {
                // The message node is built from the message that holds the matched new signal.
                IPduMessageImporter parent = (IPduMessageImporter)mapping[newSig].Parent;

                // messages records each new message already handled, so a message holding several
                // mapped signals gets at most one node and the old layer is searched for it only
                // once.
                if (!messages.Contains(parent))
                {
                    foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
                    {
                        // Here old and new messages are paired by name, not by message id as in
                        // HandleMessages.
                        if (oldMessage.Name.Equals(parent.Name))
                        {
                            // The three-argument constructor only compares message properties;
                            // signals are added separately as children of this transport layer
                            // node.
                            this.childs.Add(new SynchronizingPduMessage(this, parent, oldMessage));
                            break;
                        }
                    }

                    // The message is recorded even when no old message has the same name, so it is
                    // never searched again and gets no node.
                    messages.Add(parent);
                }


                // The signal node receives the new signal first, then the old one, with null as
                // its first argument.
                this.childs.Add(new SynchronizingSignalPdu(null, mapping[newSig], newSig));
            }

            // Both unmatched lists end up as missing signal entries under this layer node.
            foreach (var sig in missingNewSignals)
            {
                this.childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
            }

            foreach (var sig in missingOldSignals)
            {
                this.childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
            }

            // Only the unresolved old signals are returned, and the constructor reports their
            // names.
            return missingOldSignals;
        }
        
        /// <summary>
        /// Flattens the signals of all messages in each layer, then looks up every old signal in
        /// the new list. Each old signal lands in one of three places: the returned mapping,
        /// missingSignals or conflictingSignals.
        /// </summary>
        internal static Dictionary<IPduSignal, IPduSignal> MapSignals(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, List<IPduSignal> missingSignals, List<IPduSignal> conflictingSignals)
        {
            //oldSignalList 
            List<IPduSignal> oldSignalList = new List<IPduSignal>();

            foreach (IPduMessage m in oldLayer.MessageList)
            {
                foreach (IPduSignal oldSignal in m.GetSignalList())
                {
                    oldSignalList.Add(oldSignal);
                }
            }

            //signalList
            List<IPduSignal> newSignalList = new List<IPduSignal>();
            foreach (IPduMessage m in layer.MessageList)
            {
                foreach (IPduSignal newSignal in m.GetSignalList())
                {
                    newSignalList.Add(newSignal);
                }
            }


            Dictionary<IPduSignal, IPduSignal> mapping = new Dictionary<IPduSignal, IPduSignal>();
            foreach (var sig in oldSignalList)
            {
                bool isMissing;
                // True when another old signal shares the same SignalKey; for example, two old
                // signals with one key give a count of 2. This scans the whole old list once per
                // signal.
                bool hasMultipleNames = oldSignalList.FindAll(o => { return o.SignalKey.Equals(sig.SignalKey); }).Count > 1;

                // The result is read in this order: isMissing first, then a null result.
                IPduSignal signal = ImportHandlerNoUi.FindSignal(newSignalList, sig, true, hasMultipleNames, out isMissing);
                if (isMissing)
                {
                    // mapping not found
                    missingSignals.Add(sig);
                    continue;
                }

                if (signal != null)
                {
                    mapping.Add(sig, signal);
                }
                else
                {
                    // A null result without isMissing counts as a conflict.
                    conflictingSignals.Add(sig);
                }
            }

            return mapping;
        }


        /// <summary>
        /// Gets a list of supported properties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on each call, so changes made by a caller never reach the
                // static array.
                List<string> props = new List<string>();
                foreach (var item in supportedProperties)
                {
                    props.Add(item);
                }

                return props;
            }
        }

        /// <summary>
        /// Resets the property.
        /// </summary>
        /// <param name="prop">The property.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Puts the recorded old value back. The casts unbox OldValue, so it must hold exactly
            // the property's type (uint for address and mask, ushort for port) or the cast throws.
            // Property names not listed here are ignored.
            switch (prop.Property)
            {
                // Type and port are set through IPduIpTransportLayer, while address and mask go
                // through the IPv4 interface.
                case PROPERTY_TRANSPORT_LAYER_TYPE:
                    ((IPduIpTransportLayer)prop.ImporterObject).TransportLayerType = (EthernetTransportLayerType)prop.OldValue;
                    break;
                case PROPERTY_IP4_ADDRESS:
                    ((IPduIp4TransportLayer)prop.ImporterObject).Ip4Address = (uint)prop.OldValue;
                    break;
                case PROPERTY_PORT_NUMBER:
                    ((IPduIpTransportLayer)prop.ImporterObject).PortNumber = (ushort)prop.OldValue;
                    break;
                case PROPERTY_IP4_SUBNET_MASK:
                    ((IPduIp4TransportLayer)prop.ImporterObject).Ip4SubNetMask = (uint)prop.OldValue;
                    break;
            }
        }

        /// <summary>
        /// Tests the properties.
        /// </summary>
        /// <param name="layer">The new layer.</param>
        /// <param name="oldLayer">The old layer.</param>
        private void TestProperties(IPduIp4TransportLayer layer, IPduIp4TransportLayer oldLayer)
        {
            this.CompareProperty(PROPERTY_TRANSPORT_LAYER_TYPE, oldLayer.TransportLayerType, layer.TransportLayerType, Resources.PROPERTY_GRID_TRANSPORT_LAYER_TYPE);
            // Address and mask use the Ip4Number display format, while type and port use the
            // default.
            this.CompareProperty(PROPERTY_IP4_ADDRESS, oldLayer.Ip4Address, layer.Ip4Address, Resources.PROPERTY_GRID_IP4_ADDRESS, PropertyValueDisplayFormat.Ip4Number);
            this.CompareProperty(PROPERTY_PORT_NUMBER, oldLayer.PortNumber, layer.PortNumber, Resources.PROPERTY_GRID_PORT_NUMBER);
            this.CompareProperty(PROPERTY_IP4_SUBNET_MASK, oldLayer.Ip4SubNetMask, layer.Ip4SubNetMask, Resources.PROPERTY_GRID_IP4_SUBNET_MASK, PropertyValueDisplayFormat.Ip4Number);
        }

        /// <summary>
        /// Handles the messages.
        /// </summary>
        /// <param name="layer">The new layer.</param>
        /// <param name="oldLayer">The old layer.</param>
        /// <param name="missingSignalHandling">The missing signal handling.</param>
        private void HandleMessages(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            // Copy of the new messages searched below. Nothing is removed from it, so two old
            // messages with the same id would both pair with the same new message.
            List<IPduMessageImporter> tempMessageList = new List<IPduMessageImporter>();
            // fill temp list with the new messages

            foreach (IPduMessageImporter message in layer.MessageList)
            {
                tempMessageList.Add(message);
            }

            foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
            {
                // Find returns the first new message with an equal MessageId, or null if there is
                // none.
                IPduMessageImporter newMessage = tempMessageList.Find((o) => { return o.MessageId == oldMessage.MessageId; });
                if (newMessage != null)
                {
                    this.childs.Add(new SynchronizingPduMessage(this, newMessage, oldMessage, missingSignalHandling));
                }
                else
                {
                    // An old message without a counterpart is passed as the message itself with a
                    // null old message, so each of its signals is listed as a missing signal
                    // entry. New messages that match no old message get no node here.
                    this.childs.Add(new SynchronizingPduMessage(this, oldMessage, null, missingSignalHandling));
                }
            }
        }

        #endregion Methods
    }
}
