/*
 * Builds the synchronization node for a SOME/IP transport layer, comparing an imported layer with
 * an existing one and filling the inherited childs list. With no old layer, every new message
 * becomes a child. With an old layer, the four layer properties are compared first. The children
 * then come either from a flat by-name signal mapping through MapSignals, or from pairing messages
 * by MessageId. ResetProperty later writes a property's old value back into the importer object,
 * using the keys and value types TestProperties recorded.
 */
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class SynchronizingSomeIpTransportLayer : SynchronizingObject
    {
        private const string PROPERTY_TRANSPORT_LAYER_TYPE = "TransportLayerType";
        private const string PROPERTY_IP4_ADDRESS = "Ip4Address";
        private const string PROPERTY_PORT_NUMBER = "PortNumber";
        private const string PROPERTY_IP4_SUBNET_MASK = "Ip4SubNetMask";

        /// <summary>
        /// Property keys this node compares; the same constants drive the switch in ResetProperty.
        /// </summary>
        private static readonly string[] supportedProperties = new string[] 
        {
            PROPERTY_TRANSPORT_LAYER_TYPE,
            PROPERTY_IP4_ADDRESS,
            PROPERTY_PORT_NUMBER,
            PROPERTY_IP4_SUBNET_MASK
        };

        protected internal SynchronizingSomeIpTransportLayer(SynchronizingEcu ecu, 
            SynchronizingProtocolSomeIp proto, 
            ISomeIpTransportLayer layer, 
            ISomeIpTransportLayer oldLayer,
            MissingSignalHandling missingSignalHandling, 
            bool syncByNameOnly)
            : base(layer, proto, oldLayer as ISynchronizableImporterObject, ImporterObjectType.TRANSPORT_LAYER_SOME_IP)
        {
                // Both layers must also implement ISomeIpV4TransportLayer, because TestProperties
                // casts them to read the address and subnet mask.
                this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER_SOME_IP;
            if (oldLayer != null)
            {
                TestProperties(layer, oldLayer);
                if (syncByNameOnly)
                {
                    // The signal names gathered below are joined with ", ", so two signals A and B
                    // appear as "A, B" in the info message.
                    List<ISomeIpSignal> conflictingSignals = SynchronizingSignalsByName(layer, oldLayer, missingSignalHandling);

                    if (conflictingSignals.Count > 0)
                    {
                        string conflictingSignalNames = string.Empty;
                        foreach (ISignal sig in conflictingSignals)
                        {
                            if(conflictingSignalNames != string.Empty) conflictingSignalNames += ", ";
                            conflictingSignalNames += sig.Name;
                        }

                        string info = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, conflictingSignalNames);
                        ecu.FireErrorMessage(info, MessageType.Info, true);
                    }

                    // Returning here skips HandleMessages, so in by-name mode the children are
                    // only the nodes SynchronizingSignalsByName adds.
                    return;
                }
                HandleMessages(layer, oldLayer, missingSignalHandling);
            }
            else
            {
                // create new objects      
                foreach (ISomeIpMessageImporter msg in layer.SomeIpMessageList)
                {
                    childs.Add(new SynchronizingSomeIpMessage(this, msg, null, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// The map pairs each old signal (key) with its new signal (value). The new signal's
        /// message is added once, paired with the first old message of the same name. If no old
        /// message has that name, no message node is added, but the message still counts as
        /// handled. Signal nodes are added with a null parent, followed by missing-signal nodes for
        /// both unmatched lists.
        /// </summary>
        public List<ISomeIpSignal> SynchronizingSignalsByName(ISomeIpTransportLayer layer, ISomeIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            List<ISomeIpSignal> missingSignals = new List<ISomeIpSignal>();
            List<ISomeIpSignal> conflictingSignals = new List<ISomeIpSignal>();
            // MapSignals fills its third argument with signals FindSignal reports missing and its
            // fourth with signals that matched nothing. Here those land in conflictingSignals and
            // missingSignals respectively, so the returned list holds the unmatched signals.
            Dictionary<ISomeIpSignal, ISomeIpSignal> signalMap = MapSignals(layer, oldLayer, conflictingSignals, missingSignals);

            // add messages to syncronizer
            List<ISomeIpMessage> mappedMessages = new List<ISomeIpMessage>();
            foreach (ISomeIpSignal key in signalMap.Keys)
            {
                ISomeIpMessageImporter newMessage = (ISomeIpMessageImporter)signalMap[key].Parent;

                if (!mappedMessages.Contains(newMessage))
                {
                    foreach (ISomeIpMessageImporter oldMessage in oldLayer.SomeIpMessageList)
                    {
                        if (oldMessage.Name.Equals(newMessage.Name))
                        {
                            childs.Add(new SynchronizingSomeIpMessage(this, newMessage, oldMessage));
                            break;
                        }
                    }
                    mappedMessages.Add(newMessage);
                }
                childs.Add(new SynchronizingSignalSomeIp(null, signalMap[key], key));
            }

            foreach (ISomeIpSignal missingSig in conflictingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(missingSig, this, ImporterObjectType.SIGNAL_SOME_IP, missingSignalHandling));
            }
            foreach (ISomeIpSignal missingSig in missingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(missingSig, this, ImporterObjectType.SIGNAL_SOME_IP, missingSignalHandling));
            }
            return missingSignals;
        }

        /// <summary>
        /// Flattens the signals of both layers and resolves each old signal against all new ones
        /// through FindSignal. Each old signal ends up in exactly one of three places: the third
        /// list if reported missing, the returned map if a new signal is found, or otherwise the
        /// fourth list.
        /// </summary>
        internal static Dictionary<ISomeIpSignal, ISomeIpSignal> MapSignals(ISomeIpTransportLayer layer, ISomeIpTransportLayer oldLayer, List<ISomeIpSignal> missingSignals, List<ISomeIpSignal> conflictingSignals)
        {
            // Load all signals of current layer
            List<ISomeIpSignal> oldLayerSignals = new List<ISomeIpSignal>();
            foreach (ISomeIpMessage msg in oldLayer.SomeIpMessageList)
            {
                foreach (ISomeIpSignal sig in msg.GetSignalList())
                {
                    oldLayerSignals.Add(sig);
                }
            }

            // Load all signals of new layer
            List<ISomeIpSignal> newLayerSignals = new List<ISomeIpSignal>();
            foreach (ISomeIpMessage msg in layer.SomeIpMessageList)
            {
                foreach (ISomeIpSignal sig in msg.GetSignalList())
                {
                    newLayerSignals.Add(sig);
                }
            }

            // Synchronize the signals
            Dictionary<ISomeIpSignal, ISomeIpSignal> signalMap = new Dictionary<ISomeIpSignal, ISomeIpSignal>();
            foreach (ISomeIpSignal sig in oldLayerSignals)
            {
                bool missing;
                // An old signal counts as conflicting when its SignalKey occurs on more than one
                // old signal; this count includes the signal itself.
                bool conflict = oldLayerSignals.FindAll(o => o.SignalKey.Equals(sig.SignalKey)).Count > 1;

                ISomeIpSignal newSig = ImportHandlerNoUi.FindSignal(newLayerSignals, sig, true, conflict, out missing);
                if (missing)
                {
                    missingSignals.Add(sig);
                }
                else if (newSig != null)
                {
                    signalMap.Add(sig, newSig);
                }
                else
                {
                    conflictingSignals.Add(sig);
                }
            }
            return signalMap;
        }

        /// <summary>
        /// Returns a fresh copy on each call, so changes made by callers never reach the static
        /// array.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                List<string> props = new List<string>();
                foreach (string prop in supportedProperties)
                {
                    props.Add(prop);
                }
                return props;
            }
        }

        /// <summary>
        /// Switches on the property key and unboxes OldValue to the exact type TestProperties
        /// stored for it: EthernetTransportLayerType, uint or ushort. Unknown keys leave the object
        /// unchanged.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_TRANSPORT_LAYER_TYPE:
                    ((ISomeIpTransportLayer)prop.ImporterObject).TransportLayerType = ((EthernetTransportLayerType)prop.OldValue);
                    break;
                case PROPERTY_IP4_ADDRESS:
                    ((ISomeIpV4TransportLayer)prop.ImporterObject).Ip4Address = ((uint)prop.OldValue);
                    break;
                case PROPERTY_PORT_NUMBER:
                    ((ISomeIpTransportLayer)prop.ImporterObject).PortNumber = ((ushort)prop.OldValue);
                    break;
                case PROPERTY_IP4_SUBNET_MASK:
                    ((ISomeIpV4TransportLayer)prop.ImporterObject).Ip4SubNetMask = ((uint)prop.OldValue);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The arguments pass the old value first and the new value second; the address and mask
        /// use Ip4Number so they display in dotted form.
        /// </summary>
        private void TestProperties(ISomeIpTransportLayer layer, ISomeIpTransportLayer oldLayer)
        {
            CompareProperty(PROPERTY_TRANSPORT_LAYER_TYPE, (oldLayer).TransportLayerType, (layer).TransportLayerType, Resources.PROPERTY_GRID_TRANSPORT_LAYER_TYPE);
            CompareProperty(PROPERTY_IP4_ADDRESS, ((ISomeIpV4TransportLayer)oldLayer).Ip4Address, ((ISomeIpV4TransportLayer)layer).Ip4Address, Resources.PROPERTY_GRID_IP4_ADDRESS, PropertyValueDisplayFormat.Ip4Number);
            CompareProperty(PROPERTY_PORT_NUMBER, (oldLayer).PortNumber, (layer).PortNumber, Resources.PROPERTY_GRID_PORT_NUMBER);
            CompareProperty(PROPERTY_IP4_SUBNET_MASK, ((ISomeIpV4TransportLayer)oldLayer).Ip4SubNetMask, ((ISomeIpV4TransportLayer)layer).Ip4SubNetMask, Resources.PROPERTY_GRID_IP4_SUBNET_MASK, PropertyValueDisplayFormat.Ip4Number);
        }

        /// <summary>
        /// Each old message is paired with the first new message that has the same MessageId. An
        /// old message with no match gets a node built from the old message alone. New messages
        /// with no old counterpart get no node in this method.
        /// </summary>
        private void HandleMessages(ISomeIpTransportLayer layer, ISomeIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            List<ISomeIpMessageImporter> newMessages = new List<ISomeIpMessageImporter>();
            foreach (ISomeIpMessageImporter msg in layer.SomeIpMessageList)
            {
                newMessages.Add(msg);
            }

            foreach (ISomeIpMessageImporter oldMessage in oldLayer.SomeIpMessageList)
            {
                ISomeIpMessageImporter newMessage = newMessages.Find(o => o.MessageId == oldMessage.MessageId);
                if (newMessage != null)
                {
                    childs.Add(new SynchronizingSomeIpMessage(this, newMessage, oldMessage, missingSignalHandling));
                }
                else
                {
                    childs.Add(new SynchronizingSomeIpMessage(this, oldMessage, null, missingSignalHandling));
                }
            }
        }
    }
}
