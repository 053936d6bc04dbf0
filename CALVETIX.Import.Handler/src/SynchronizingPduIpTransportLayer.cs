/*
 * Builds the synchronization node for a PDU-over-IP transport layer by comparing a newly imported
 * layer with the previous one and creating child nodes for its messages and signals. The
 * constructor first compares the four layer properties. It then pairs old and new content either
 * signal by signal through MapSignals and SynchronizingSignalsByName, or message by message by id
 * through HandleMessages. With no previous layer, every new message becomes an unpaired child. The
 * property name constants tie TestProperties, SupportedProperties and ResetProperty together, so a
 * difference recorded under one name can be undone by writing the old value back onto the layer.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Child nodes are appended to the inherited childs collection in the order they are created,
    /// so the sequence of calls in the constructor decides their order.
    /// </summary>
    public class SynchronizingPduIpTransportLayer : SynchronizingObject
    {
        /// <summary>
        /// Matched by exact string in ResetProperty's switch and passed to CompareProperty. A
        /// renamed constant must keep identical text in both places; otherwise the switch falls
        /// through and the reset does nothing.
        /// </summary>
        private const string PROPERTY_TRANSPORT_LAYER_TYPE = "TransportLayerType";
        private const string PROPERTY_IP4_ADDRESS = "Ip4Address";
        private const string PROPERTY_PORT_NUMBER = "PortNumber";
        private const string PROPERTY_IP4_SUBNET_MASK = "Ip4SubNetMask";

        /// <summary>
        /// Static and shared by all instances; only handed out through the copying
        /// SupportedProperties getter.
        /// </summary>
        private static readonly string[] supportedProperties = 
        { 
            PROPERTY_TRANSPORT_LAYER_TYPE, PROPERTY_IP4_ADDRESS,
            PROPERTY_PORT_NUMBER, PROPERTY_IP4_SUBNET_MASK
        };

        #region Konstruktoren (1) 
        protected internal SynchronizingPduIpTransportLayer(SynchronizingEcu ecu, SynchronizingProtocolPdu proto, IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(layer, proto, oldLayer, ImporterObjectType.TRANSPORT_LAYER_PDU_IP)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER_SIGNAL_PDU;
            // A null oldLayer means there is nothing to compare against, so properties are not
            // tested and each new message is added with null as its old counterpart.
            if (oldLayer != null)
            {
                TestProperties(layer, oldLayer);

                if (syncByNameOnly)
                {
                    List<IPduSignal> missingSignals = SynchronizingSignalsByName(layer, oldLayer, missingSignalHandling);
                    // Joins the names into one Info message; for example, signals A and B give "A,
                    // B". Nothing is reported when the list is empty.
                    if (missingSignals.Count > 0)
                    {
                        string strMissingSignals = string.Empty;
                        foreach (IPduSignal oldSig in missingSignals)
                        {
                            if (strMissingSignals != string.Empty)
                            {
                                strMissingSignals += ", ";
                            }
                            strMissingSignals += oldSig.Name;
                        }

                        string message = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, strMissingSignals);
                        ecu.FireErrorMessage(message, MessageType.Info);
                    }
                }
                else
                {
                    HandleMessages(layer, oldLayer, missingSignalHandling);
                }
            }
            else
            {
                foreach (IPduMessageImporter layerMessage in layer.MessageList)
                {
                    childs.Add(new SynchronizingPduMessage(this, layerMessage, null, missingSignalHandling));
                }
            }
        }

        public List<IPduSignal> SynchronizingSignalsByName(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            List<IPduSignal> missingSignals = new List<IPduSignal>();
            List<IPduSignal> conflictingSignals = new List<IPduSignal>();

            // The arguments are passed as (conflictingSignals, missingSignals) into MapSignals'
            // (missingSignals, conflictingSignals) slots. This local missingSignals, which is
            // returned and reported, therefore receives old signals for which FindSignal returned
            // null without setting isMissing. Signals with isMissing set land in
            // conflictingSignals.
            Dictionary<IPduSignal, IPduSignal> mappedSignals = MapSignals(layer, oldLayer, conflictingSignals, missingSignals);

           
            List<IPduMessage> processedMessages = new List<IPduMessage>();

            foreach(IPduSignal s in mappedSignals.Keys)
            {
                // Throws InvalidCastException if a new signal's parent is not an
                // IPduMessageImporter.
                IPduMessageImporter tmpMessage = (IPduMessageImporter)(mappedSignals[s].Parent);
                if (!processedMessages.Contains(tmpMessage))
                {
                    foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
                    {
                        // Pairs messages by name with Equals, so an old message with a null Name
                        // throws here. If no old message has the name, no message node is added,
                        // but the message is still marked processed.
                        if (oldMessage.Name.Equals(tmpMessage.Name))
                        {
                            childs.Add(new SynchronizingPduMessage(this, tmpMessage, oldMessage));
                            break;
                        }
                    }
                    processedMessages.Add(tmpMessage);
                }
                // Added once per paired signal, after its message node on first occurrence, with a
                // null parent and the new signal before the old one.
                childs.Add(new SynchronizingSignalPdu(null, mappedSignals[s], s));
            }


            // Both unpaired lists produce the same kind of node with the same handling; the split
            // only decides which list is returned and reported.
            foreach (IPduSignal oldSig in conflictingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(oldSig, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
            }

            foreach (IPduSignal oldSig in missingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(oldSig, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
            }

            return missingSignals;
        }
        /// <summary>
        /// Flattens the signals of every message on each side into one list, then sorts each old
        /// signal into the returned map, the third argument's list or the fourth argument's list.
        /// </summary>
        internal static Dictionary<IPduSignal, IPduSignal> MapSignals(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, List<IPduSignal> missingSignals, List<IPduSignal> conflictingSignals)
        {
            List<IPduSignal> oldSignals = new List<IPduSignal>();
            foreach (IPduMessage msg in oldLayer.MessageList)
            {
                foreach (IPduSignal sig in msg.GetSignalList())
                {
                    oldSignals.Add(sig);
                }
            }
            List<IPduSignal> newSignals = new List<IPduSignal>();
            foreach (IPduMessage msg in layer.MessageList)
            {
                foreach (IPduSignal sig in msg.GetSignalList())
                {
                    newSignals.Add(sig);
                }
            }

            Dictionary<IPduSignal, IPduSignal> matchingSignals = new Dictionary<IPduSignal, IPduSignal>();
            foreach (IPduSignal oldSig in oldSignals)
            {
                
                // Counts old signals sharing this key, itself included. With keys A, A, B, each A
                // gives 2 and so true, while B gives 1 and so false. Each check rescans the whole
                // list.
                bool multipleSignalSets = oldSignals.FindAll(delegate(IPduSignal o) { return o.SignalKey.Equals(oldSig.SignalKey); }).Count > 1;

                bool isMissing;
                IPduSignal matchingSignal = ImportHandlerNoUi.FindSignal(newSignals, oldSig, true, multipleSignalSets, out isMissing);
                if (isMissing)
                {
                    missingSignals.Add(oldSig);
                }
                else if (matchingSignal != null)
                {
                    // Dictionary.Add throws ArgumentException if the same old signal object occurs
                    // twice across the old messages.
                    matchingSignals.Add(oldSig, matchingSignal);
                }
                else
                {
                    conflictingSignals.Add(oldSig);
                }
            }
            return matchingSignals;
        }
        #endregion Konstruktoren 

        #region Eigenschaften (1) 

        protected override List<string> SupportedProperties
        {
            get
            {
                // Returns a new list on every call, so callers can change it without touching the
                // shared static array.
                List<string> copy = new List<string>();
                foreach (var s in supportedProperties)
                {
                    copy.Add(s);
                }
                return copy;
            }
        }

        #endregion Eigenschaften 


        #region Methoden (3) 

        // Öffentliche Methoden (1) 

        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Names outside the four constants are ignored. The unboxing casts need OldValue to
            // hold exactly the stored type (uint, ushort or the enum), and ImporterObject must be
            // an IPduIpTransportLayer.
            switch (prop.Property)
            {
                case PROPERTY_TRANSPORT_LAYER_TYPE:
                    ((IPduIpTransportLayer)prop.ImporterObject).TransportLayerType = (EthernetTransportLayerType)prop.OldValue;
                    break;

                case PROPERTY_IP4_ADDRESS:
                    ((IPduIpTransportLayer)prop.ImporterObject).Ip4Address = (uint)prop.OldValue;
                    break;
                case PROPERTY_PORT_NUMBER:
                    ((IPduIpTransportLayer)prop.ImporterObject).PortNumber = (ushort)prop.OldValue;
                    break;
                case PROPERTY_IP4_SUBNET_MASK:
                    ((IPduIpTransportLayer)prop.ImporterObject).Ip4SubNetMask = (uint)prop.OldValue;
                    break;
            }
        }

        /// <summary>
        /// Passes the old value before the new one, under the same names ResetProperty switches on.
        /// The address and subnet mask use Ip4Number display format.
        /// </summary>
        private void TestProperties(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer)
        {
            CompareProperty(PROPERTY_TRANSPORT_LAYER_TYPE, (oldLayer).TransportLayerType, (layer).TransportLayerType,
                Resources.PROPERTY_GRID_TRANSPORT_LAYER_TYPE);

            CompareProperty(PROPERTY_IP4_ADDRESS, (oldLayer).Ip4Address, (layer).Ip4Address,
                Resources.PROPERTY_GRID_IP4_ADDRESS, PropertyValueDisplayFormat.Ip4Number);

            CompareProperty(PROPERTY_PORT_NUMBER, (oldLayer).PortNumber, (layer).PortNumber,
                Resources.PROPERTY_GRID_PORT_NUMBER);

            CompareProperty(PROPERTY_IP4_SUBNET_MASK, (oldLayer).Ip4SubNetMask, (layer).Ip4SubNetMask,
                Resources.PROPERTY_GRID_IP4_SUBNET_MASK, PropertyValueDisplayFormat.Ip4Number);


        }

        /// <summary>
        /// Pairs by MessageId and loops only over old messages. A new message whose id matches no
        /// old one gets no node here, and two old messages with the same id both pair with the
        /// first matching new message.
        /// </summary>
        private void HandleMessages(IPduIpTransportLayer layer, IPduIpTransportLayer oldLayer, MissingSignalHandling missingSignalHandling)
        {
            List<IPduMessageImporter> newMessages = new List<IPduMessageImporter>();
            foreach (IPduMessageImporter newMessage in layer.MessageList)
            {
                newMessages.Add(newMessage);
            }

            foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
            {
                IPduMessageImporter foundMessage = newMessages.Find(delegate(IPduMessageImporter o)
                {
                    return o.MessageId == oldMessage.MessageId;
                });
                if (foundMessage != null)
                {
                    childs.Add(new SynchronizingPduMessage(this, foundMessage, oldMessage, missingSignalHandling));
                }
                else
                {
                    // An old message with no counterpart is added on its own, with null as its
                    // second message argument.
                    childs.Add(new SynchronizingPduMessage(this, oldMessage, null, missingSignalHandling));
                }
            }
        }

        #endregion Methoden 
    }
}
