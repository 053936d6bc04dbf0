/*
 * Builds the synchronization node for a LIN protocol from a newly imported protocol and an
 * existing one. After comparing baud rate and version, the constructor takes one of two paths.
 * With syncByNameOnly it maps signals across both protocols through
 * SynchronizingProtocolFreeRunning.MapSignals and warns about signals it could not match.
 * Otherwise it pairs CAN messages by name and creates a SynchronizingCanMessage child for each
 * pair. ResetProperty undoes a property change using the same name constants that TestProperties
 * records.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolLin : SynchronizingProtocol
    {
        private const string PROPERTY_BAUDRATE = "BaudRate";
        private const string PROPERTY_VERSION = "Version";

        protected internal SynchronizingProtocolLin(SynchronizingEcu ecu, ILinProtocol protocol, ILinProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_LIN)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_LIN;
            TestProperties(protocol, oldProtocol);
            // The name-only path returns early, so none of the message-by-message children below
            // are created.
            if (syncByNameOnly)
            {
                // Get the signals that do not match by name
                List<ICanDBSignal> missingSignals = SynchronizingSignalsByName(ecu, protocol, oldProtocol, missingSignalHandling);

                // Unmatched signal names are joined with ", " into one warning; for example,
                // signals A and B give "A, B". No warning is raised when the returned list is
                // empty.
                if (missingSignals.Count > 0)
                {
                    var missingSignalsStr = string.Empty;
                    foreach (ISignal signal in missingSignals)
                    {
                        if (missingSignalsStr != string.Empty)
                        {
                            missingSignalsStr += ", ";
                        }
                        missingSignalsStr += signal.Name;
                    }

                    var message = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, missingSignalsStr);
                    ecu.FireErrorMessage(message, Shared.Base.ErrorHandling.MessageType.Warning, true);
                }
               
               
                return;
            }

            // The loop is driven by the old message list, so a new message with no old message of
            // the same name gets no child here.
            foreach (ICanMessageImporter oldCanMessage in oldProtocol.CanMessageList)
            {
                var messageFound = false;

                foreach (ICanMessageImporter message in protocol.CanMessageList)
                {
                    if (message.Name != oldCanMessage.Name)
                    {
                        continue;
                    }
                        
                    // The first new message with the same name wins, and later namesakes are not
                    // paired with this old message.
                    childs.Add(new SynchronizingCanMessage(this, message, oldCanMessage, missingSignalHandling));
                    messageFound = true;
                    break;
                }
                if (!messageFound)
                {
                    // Without a match, the old message is passed in the first message argument
                    // with null as its counterpart.
                    childs.Add(new SynchronizingCanMessage(this, oldCanMessage, null, missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Creates the children for the name-only path and returns only the unsynced list, which
        /// the constructor turns into a warning. Children are added in this order: message pairs
        /// interleaved with mapped signals, then entries of syncedSignals, then entries of
        /// unsyncedSignals.
        /// </summary>
        public List<ICanDBSignal> SynchronizingSignalsByName(SynchronizingEcu ecu, ILinProtocol protocol, ILinProtocol oldProtocol, MissingSignalHandling missingSignalHandling)
        {
            List<ICanDBSignal> syncedSignals;
            List<ICanDBSignal> unsyncedSignals;
            var map = SynchronizingProtocolFreeRunning.MapSignals(protocol, oldProtocol, out syncedSignals, out unsyncedSignals);
            var signalMessages = new List<ICanMessage>();
            foreach (ICanDBSignal newSignal in map.Keys)
            {
                // The parent of the mapped value is taken as the message. signalMessages ensures
                // each message is looked up and paired at most once, however many of its signals
                // are mapped.
                var newSignalCanMsg = (ICanMessageImporter)map[newSignal].Parent;
                if (!signalMessages.Contains(newSignalCanMsg))
                {
                    foreach (ICanMessageImporter oldCanMessage in oldProtocol.CanMessageList)
                    {
                        // Names are compared with string.Equals, so the match is exact and
                        // case-sensitive. If no old message has the name, only the signal children
                        // are added for it.
                        if (oldCanMessage.Name.Equals(newSignalCanMsg.Name))
                        {
                            childs.Add(new SynchronizingCanMessage(this, newSignalCanMsg, oldCanMessage));
                            break;
                        }
                    }
                    signalMessages.Add(newSignalCanMsg);
                }
                // The signal child gets a null message and is added to this protocol's childs
                // rather than to a message node.
                childs.Add(new SynchronizingSignalCanDb((SynchronizingCanMessage)null, map[newSignal], newSignal));
            }

            foreach (ICanDBSignal unsyncedSignal in syncedSignals)
            {
                childs.Add(new SynchronizingMissingSignal(unsyncedSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
            }
            
            foreach (ICanDBSignal unsyncedSignal in unsyncedSignals)
            {
                childs.Add(new SynchronizingMissingSignal(unsyncedSignal, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
            }

            return unsyncedSignals;
        }

        private static readonly string[] supportedProperties =
        {
            PROPERTY_BAUDRATE,
            PROPERTY_VERSION
        };

        protected override List<string> SupportedProperties
        {
            get
            {
                var list = new List<string>();
                foreach (string prop in supportedProperties)
                    list.Add(prop);
                return list;
            }
        }

        /// <summary>
        /// OldValue is cast to uint for baud rate and to double for version, matching the LIN
        /// property types. Other names are ignored.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_BAUDRATE:
                    ((ILinProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_VERSION:
                    ((ILinProtocol)prop.ImporterObject).Version = (double)prop.OldValue;
                    break;
            }
        }

        private void TestProperties(ILinProtocol protocol, ILinProtocol oldProtocol)
        {
            // A zero baud rate in the import is not compared, so it records no difference. Version
            // is always compared.
            if (protocol.Baudrate != 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate,
                    protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_LIN_BAUDRATE,
                    PropertyValueDisplayFormat.BaudRate);
            }
            CompareProperty(PROPERTY_VERSION, oldProtocol.Version,
                protocol.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
        }
    }
}
