/*
 * Builds a synchronization tree for an IPv6 PDU transport layer by comparing the new layer with an
 * earlier one and adding child synchronizers for its messages and signals. With an old layer, the
 * constructor first records property differences through TestProperties. It then takes one of two
 * paths: it matches signals by name across the whole layer (SynchronizingSignalsByName, which
 * relies on MapSignals), or it pairs messages by MessageId (HandleMessages). Without an old layer,
 * each new message becomes a child with no counterpart. ResetProperty later writes back the old
 * values held in a SynchronizingProperty, keyed by the same name constants that TestProperties
 * passes to CompareProperty.
 */
namespace CALVETIX.Import.Handler
{
    #region Using Directives

    #region Using System

    using CALVETIX.Import.Handler.Properties;
    using System.Collections.Generic;

    #endregion

    #region Using Acquisition Model

    using CALVETIX.Acquisition.Model;

    #endregion

    #region Using Import

    using CALVETIX.Import.Interfaces;

    #endregion

    #region Using Shared

    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    #endregion

    #endregion Using Directives

    /// <summary>
    /// Synchronizes a <see cref="CALVETIX.Acquisition.Model.IPduIp6TransportLayer"/> with another
    /// <see cref="CALVETIX.Acquisition.Model.IPduIp6TransportLayer"/> object.
    /// </summary>
    public class SynchronizingPduIp6TransportLayer : SynchronizingObject
    {
        #region Constants

        /// <summary>
        /// Names of the properties this synchronizer compares and can reset; it may list the
        /// constants declared below because they are compile-time constants. Each entry here has a
        /// matching CompareProperty call in TestProperties and a case in ResetProperty.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
                                                               {
                                                                   PROPERTY_TRANSPORT_LAYER_TYPE,
                                                                   PROPERTY_IP4_ADDRESS, PROPERTY_PORT_NUMBER,
                                                                   PROPERTY_IP6_PREFIX_LENGTH
                                                               };

        /// <summary>
        /// These strings are stored as SynchronizingProperty.Property when a difference is
        /// recorded, and ResetProperty switches on them later, so each value identifies one
        /// property across that round trip.
        /// </summary>
        private const string PROPERTY_TRANSPORT_LAYER_TYPE = "TransportLayerType";
        private const string PROPERTY_IP4_ADDRESS = "Ip4Address";
        private const string PROPERTY_PORT_NUMBER = "PortNumber";
        private const string PROPERTY_IP6_PREFIX_LENGTH = "Ip4PrefixLength";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ecu">The reference to the ecu</param>
        /// <param name="proto">The reference to the protocol</param>
        /// <param name="layer">The <see cref="CALVETIX.Acquisition.Model.IPduIp6TransportLayer"/> that is to synchronized by the current class.</param>
        /// <param name="oldLayer">The <see cref="CALVETIX.Acquisition.Model.IPduIp6TransportLayer"/> to synchronize with.</param>
        /// <param name="missingSignalHandling">The missing signal handling</param>
        /// <param name="syncByNameOnly">Synchronizing object by name only</param>
        protected internal SynchronizingPduIp6TransportLayer(
            SynchronizingEcu ecu,
            SynchronizingProtocolPdu proto,
            IPduIp6TransportLayer layer,
            IPduIp6TransportLayer oldLayer,
            MissingSignalHandling missingSignalHandling,
            bool syncByNameOnly)
            : base(layer, proto, oldLayer as ISynchronizableImporterObject, ImporterObjectType.TRANSPORT_LAYER_PDU_IP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER_SIGNAL_PDU;
            if (oldLayer != null)
            {
                // Property differences are recorded whenever an old layer exists, in both the
                // name-only mode and the MessageId mode.
                this.TestProperties(layer, oldLayer);
                if (syncByNameOnly)
                {
                    // In name-only mode, signal pairs are attached directly under this layer, not
                    // under their messages; the returned list holds the signals reported below as
                    // not synchronized.
                    List<IPduSignal> notImportable = this.SynchronizingSignalsByName(layer, oldLayer, missingSignalHandling);
                    if (notImportable.Count > 0)
                    {
                        // Joins the signal names with ", " and adds the separator only once the
                        // text is non-empty, so signals A, B and C give "A, B, C".
                        string notImp = string.Empty;
                        foreach (IPduSignal sig in notImportable)
                        {
                            if (notImp != string.Empty)
                            {
                                notImp += ", ";
                            }

                            notImp += sig.Name;
                        }

                        string message =
                            string.Format(
                                Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED,
                                notImp);
                        ecu.FireErrorMessage(message, MessageType.Warning, true);
                    }

                    // Returning here skips HandleMessages, so name-only mode never pairs messages
                    // by MessageId.
                    return;
                }

                this.HandleMessages(layer, oldLayer, missingSignalHandling);
            }
            else
            {
                // No old layer: each new message is wrapped with a null counterpart and given the
                // caller's missing-signal handling.
                foreach (IPduMessageImporter msg in layer.MessageList)
                {
                    this.childs.Add(new SynchronizingPduMessage(this, msg, null, missingSignalHandling));
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a list of supported properties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                // Builds a fresh list on every call, so a caller that changes the returned list
                // does not touch the shared static array.
                List<string> retVal = new List<string>();
                foreach (string prop in supportedProperties)
                {
                    retVal.Add(prop);
                }

                return retVal;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Synchronizing signals by name only
        /// </summary>
        /// <param name="layer"><see cref="CALVETIX.Acquisition.Model.IPduIpTransportLayer"/> to be synchornized</param>
        /// <param name="oldLayer">Old Transport layer</param>
        /// <param name="missingSignalHandling">Missing Signal handling</param>
        /// <returns>List of signals that could not be synchronized</returns>
        public List<IPduSignal> SynchronizingSignalsByName(
            IPduIpTransportLayer layer,
            IPduIpTransportLayer oldLayer,
            MissingSignalHandling missingSignalHandling)
        {
            // Lets MapSignals sort the old signals into matched pairs and two unmatched lists,
            // then turns each outcome into children of this layer.
            List<IPduSignal> missingSignals = new List<IPduSignal>();
            List<IPduSignal> conflictingSignals = new List<IPduSignal>();
            Dictionary<IPduSignal, IPduSignal> childSignals = MapSignals(layer, oldLayer, conflictingSignals, missingSignals);
            List<IPduMessage> messages = new List<IPduMessage>();
            // Keys are old signals and values are the new signals that MapSignals matched to them,
            // so childSignals[sig] is the new signal.
            foreach (IPduSignal sig in childSignals.Keys)
            {
                // Sort the signals that belong to one message into one SynchronizingPduMessage
                IPduMessageImporter child = (IPduMessageImporter)childSignals[sig].Parent;
                // The messages list keeps each new parent message from getting more than one
                // SynchronizingPduMessage, however many of its signals matched. A message goes
                // into the list even when no old message shares its name, so it is not searched
                // again.
                if (!messages.Contains(child))
                {
                    foreach (IPduMessageImporter parent in oldLayer.MessageList)
                    {
                        if (parent.Name.Equals(child.Name))
                        {
                            // Pairs the new message with the first old message of the same name,
                            // using the constructor overload that takes no missing-signal
                            // handling.
                            this.childs.Add(new SynchronizingPduMessage(this, child, parent));
                            break;
                        }
                    }

                    messages.Add(child);
                }

                // The signal pair goes under this layer, not under the message child, and passes
                // null as its parent.
                this.childs.Add(new SynchronizingSignalPdu(null, childSignals[sig], sig));
            }

            // Old signals that MapSignals neither matched nor flagged as missing also become
            // SynchronizingMissingSignal children, with the same handling as the flagged ones.
            foreach (IPduSignal child in conflictingSignals)
            {
                this.childs.Add(
                    new SynchronizingMissingSignal(
                        child,
                        this,
                        ImporterObjectType.SIGNAL_PDU,
                        missingSignalHandling));
            }

            foreach (IPduSignal child in missingSignals)
            {
                this.childs.Add(
                    new SynchronizingMissingSignal(
                        child,
                        this,
                        ImporterObjectType.SIGNAL_PDU,
                        missingSignalHandling));
            }

            // The constructor names every signal in this list in its warning message.
            return missingSignals;
        }

        /// <summary>
        /// Flattens the old and new signals across all messages of each layer. It then classifies
        /// every old signal as matched (a dictionary entry old to new), flagged missing by
        /// FindSignal, or neither.
        /// </summary>
        internal static Dictionary<IPduSignal, IPduSignal> MapSignals(
            IPduIpTransportLayer layer,
            IPduIpTransportLayer oldLayer,
            List<IPduSignal> missingSignals,
            List<IPduSignal> conflictingSignals)
        {
            List<IPduSignal> oldSignals = new List<IPduSignal>();

            // Get the list of all old signals
            foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
            {
                foreach (IPduSignal oldSignal in oldMessage.GetSignalList())
                {
                    oldSignals.Add(oldSignal);
                }
            }

            List<IPduSignal> newSignals = new List<IPduSignal>();

            // Get the list of all new signals
            foreach (IPduMessageImporter message in layer.MessageList)
            {
                foreach (IPduSignal signal in message.GetSignalList())
                {
                    newSignals.Add(signal);
                }
            }

            Dictionary<IPduSignal, IPduSignal> retVal = new Dictionary<IPduSignal, IPduSignal>();
            foreach (IPduSignal oldSig in oldSignals)
            {
                // isDuplicate counts the signal itself, so it is true only when at least one other
                // old signal has an equal SignalKey; with three old signals sharing a key, all
                // three are marked duplicate. Each check scans the whole list, so this loop is
                // quadratic.
                bool isDuplicate = oldSignals.FindAll(o => o.SignalKey.Equals(oldSig.SignalKey)).Count > 1;
                bool missingSignal;
                // The outcome depends on two results: the missing flag takes precedence, and a
                // null result without that flag falls through to the third list.
                IPduSignal sig = ImportHandlerNoUi.FindSignal(newSignals, oldSig, true, isDuplicate, out missingSignal);
                if (missingSignal)
                {
                    missingSignals.Add(oldSig);
                    continue;
                }

                if (sig != null)
                {
                    // Dictionary.Add throws if the same old signal object is reached twice, which
                    // happens if it appears in more than one old message.
                    retVal.Add(oldSig, sig);
                    continue;
                }

                conflictingSignals.Add(oldSig);
            }

            return retVal;
        }

        /// <summary>
        /// Resets a property to the value before synchronizing.
        /// </summary>
        /// <param name="prop">The property to reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Each case casts the importer object to the interface that owns the property and
            // unboxes OldValue to that property's type. For example, the port number must have
            // been recorded as a ushort, or the cast throws. Names with no case are ignored.
            switch (prop.Property)
            {
                case PROPERTY_TRANSPORT_LAYER_TYPE:
                    ((IPduIpTransportLayer)prop.ImporterObject).TransportLayerType = (EthernetTransportLayerType)prop.OldValue;
                    break;
                case PROPERTY_IP4_ADDRESS:
                    ((IPduIp6TransportLayer)prop.ImporterObject).Ip6Address = (byte[])prop.OldValue;
                    break;
                case PROPERTY_PORT_NUMBER:
                    ((IPduIpTransportLayer)prop.ImporterObject).PortNumber = (ushort)prop.OldValue;
                    break;
                case PROPERTY_IP6_PREFIX_LENGTH:
                    ((IPduIp6TransportLayer)prop.ImporterObject).Ip6PrefixLength = (int)prop.OldValue;
                    break;
                default:
                    break;
            }
        }

        private void TestProperties(IPduIp6TransportLayer layer, IPduIp6TransportLayer oldLayer)
        {
            // Each call passes the old value before the new one, followed by the caption shown for
            // the property.
            this.CompareProperty(
                PROPERTY_TRANSPORT_LAYER_TYPE,
                oldLayer.TransportLayerType,
                layer.TransportLayerType,
                Resources.PROPERTY_GRID_TRANSPORT_LAYER_TYPE);

            this.CompareProperty(
               PROPERTY_IP4_ADDRESS,
               oldLayer.Ip6Address,
               layer.Ip6Address,
               Resources.PROPERTY_GRID_IP4_ADDRESS,
               PropertyValueDisplayFormat.Ip4Number);

            this.CompareProperty(
                PROPERTY_PORT_NUMBER,
                oldLayer.PortNumber,
                layer.PortNumber,
                Resources.PROPERTY_GRID_PORT_NUMBER);

            this.CompareProperty(
                PROPERTY_IP6_PREFIX_LENGTH,
                oldLayer.Ip6PrefixLength,
                layer.Ip6PrefixLength,
                "IPv6 prefix length");
        }

        /// <summary>
        /// Pairs messages by MessageId: every old message produces one child. Paired with a new
        /// message when one has the same MessageId, otherwise the old message is wrapped alone with
        /// a null counterpart. A new message whose MessageId matches no old message gets no child
        /// here.
        /// </summary>
        private void HandleMessages(
            IPduIpTransportLayer layer,
            IPduIpTransportLayer oldLayer,
            MissingSignalHandling missingSignalHandling)
        {
            // Copies the layer's messages into a List so that List.Find can be used for the
            // lookup.
            List<IPduMessageImporter> newll = new List<IPduMessageImporter>();
            foreach (IPduMessageImporter p in layer.MessageList)
            {
                newll.Add(p);
            }

            foreach (IPduMessageImporter oldMessage in oldLayer.MessageList)
            {
                // Find returns the first match, so if two new messages share a MessageId, only the
                // first can ever be paired.
                IPduMessageImporter message = newll.Find(o => (o.MessageId == oldMessage.MessageId));
                if (message != null)
                {
                    this.childs.Add(new SynchronizingPduMessage(this, message, oldMessage, missingSignalHandling));
                }
                else
                {
                    this.childs.Add(new SynchronizingPduMessage(this, oldMessage, null, missingSignalHandling));
                }
            }
        }

        #endregion Methods
    }
}
