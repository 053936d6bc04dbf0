/*
 * Builds the synchronization tree for a J1939 protocol by comparing the baud rate and then pairing
 * old and new content, either message by message or signal by signal. In the default mode, each
 * old message is paired with the first new message of the same name. Old messages with no match
 * still get a node with a null partner. With syncByNameOnly, MapSignals pairs old signals with new
 * ones, nodes are built from the pairs, and unmatched or ambiguous old signals become
 * missing-signal nodes. The names of old signals that found no match are reported as an info
 * message.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;
using CALVETIX.Import.Handler.Properties;

namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolJ1939 : SynchronizingProtocol
    {
        /// <summary>
        /// Only the baud rate is compared and can be reset for J1939.
        /// </summary>
        private static readonly string[] supportedProperties = new[] { PROPERTY_BAUDRATE };

        protected internal SynchronizingProtocolJ1939(SynchronizingEcu ecu, IJ1939Protocol protocol, IJ1939Protocol oldProtocol,
                MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_J1939)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_J1939;

            TestProperties(protocol, oldProtocol);

            if (syncByNameOnly)
            {
                // The returned list holds the old signals for which no new signal was found. Their
                // names are joined with ", " into the info message; for example, signals named
                // Speed and Rpm give "Speed, Rpm".
                List<IJ1939Signal> allConflictingSignals = SynchronizingSignalsByName(ecu, protocol, oldProtocol, missingSignalHandling);
                if (allConflictingSignals.Count > 0)
                {
                    string fsxSignalNames = string.Empty;
                    foreach (INamedObject namedObject in allConflictingSignals)
                    {
                        if (fsxSignalNames != string.Empty)
                        {
                            fsxSignalNames += ", ";
                        }
                        fsxSignalNames += namedObject.Name;
                    }
                    string message = string.Format(Resources.INFORMATION_SIGNALS_NOT_SYNCHRONIZED, fsxSignalNames);
                    ecu.FireErrorMessage(message, MessageType.Info, true);
                }
            }
            else
            {
                // Pairing runs over the old messages, so new messages with no old counterpart get
                // no node here.
                foreach (IJ1939MessageImporter fmx in oldProtocol.J1939MessageList)
                {
                    bool setParent = false;
                    foreach (IJ1939MessageImporter fm in protocol.J1939MessageList)
                    {
                        if (fm.Name == fmx.Name)
                        {
                            childs.Add(new SynchronizingJ1939Message(this, fm, fmx, missingSignalHandling));
                            setParent = true;
                            break;
                        }
                    }
                    if (!setParent)
                    {
                        // An old message without a new match is passed as the first argument, with
                        // a null partner.
                        childs.Add(new SynchronizingJ1939Message(this, fmx, null, missingSignalHandling));
                    }
                }
            }
        }

        /// <summary>
        /// Turns the old-to-new signal map into nodes. For each pair, the new signal's parent
        /// message is paired once with the old message of the same name, and then a signal node is
        /// added with a null parent. A new message with no same-named old message gets no message
        /// node but is still marked visited. Both ambiguous and unmatched old signals become
        /// missing-signal nodes, but only the unmatched ones are returned.
        /// </summary>
        public List<IJ1939Signal> SynchronizingSignalsByName(SynchronizingEcu ecu, IJ1939Protocol protocol, IJ1939Protocol oldProtocol,
            MissingSignalHandling missingSignalHandling)
        {
            List<IJ1939Signal> conflictingSignals;
            List<IJ1939Signal> missingSignals;
            Dictionary<IJ1939Signal, IJ1939Signal> dict = MapSignals(protocol, oldProtocol, out missingSignals, out conflictingSignals);

            var visitedMessages = new List<IJ1939Message>();

            foreach (IJ1939Signal signal in dict.Keys)
            {
                var message = (IJ1939MessageImporter)dict[signal].Parent;
                if (!visitedMessages.Contains(message))
                {
                    foreach (IJ1939MessageImporter oldMessage in oldProtocol.J1939MessageList)
                    {
                        if (oldMessage.Name.Equals(message.Name))
                        {
                            childs.Add(new SynchronizingJ1939Message(this, message, oldMessage));
                            break;
                        }
                    }
                    visitedMessages.Add(message);
                }

                childs.Add(new SynchronizingSignalJ1939(null, dict[signal], signal));
            }

            foreach (IJ1939Signal sig in missingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_J1939, missingSignalHandling));
            }

            foreach (IJ1939Signal sig in conflictingSignals)
            {
                childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_J1939, missingSignalHandling));
            }

            return conflictingSignals;
        }

        /// <summary>
        /// Maps each old signal, as the key, to its new counterpart, as the value. Old signals come
        /// from the protocol-level list and new ones from every message. Each old signal lands in
        /// exactly one place: missingSignals when FindSignal reports several new matches, the map
        /// when it returns one signal, or conflictingSignals when it returns null.
        /// </summary>
        internal static Dictionary<IJ1939Signal, IJ1939Signal> MapSignals(IJ1939Protocol protocol, IJ1939Protocol oldProtocol,
            out List<IJ1939Signal> missingSignals, out List<IJ1939Signal> conflictingSignals)
        {
            conflictingSignals = new List<IJ1939Signal>();
            var oldSignals = new List<IJ1939Signal>();
            foreach (IJ1939Signal sig in oldProtocol.GetSignalList())
            {
                oldSignals.Add(sig);
            }
            var newSignals = new List<IJ1939Signal>();
            foreach (IJ1939Message m in protocol.J1939MessageList)
            {
                foreach (IJ1939Signal sig in m.GetSignalList())
                {
                    newSignals.Add(sig);
                }
            }
            var retVal = new Dictionary<IJ1939Signal, IJ1939Signal>();
            missingSignals = new List<IJ1939Signal>();
            foreach (IJ1939Signal sig in oldSignals)
            {
                // Test if 'sig' is in old protocol multiple times (means protocol is defect)
                bool duplicates = oldSignals.FindAll(o => o.SignalKey.Equals(sig.SignalKey)).Count > 1;
                // Find sig in new protocol
                bool multipleMatchesInNew = false;
                IJ1939Signal found = ImportHandlerNoUi.FindSignal(newSignals, sig, true, duplicates, out multipleMatchesInNew);
                // The multiple-match flag is checked before the result, so a returned signal is
                // ignored when the match is ambiguous.
                if (multipleMatchesInNew)
                {
                    missingSignals.Add(sig);
                }
                else if (found != null)
                {
                    retVal.Add(sig, found);
                }
                else
                {
                    conflictingSignals.Add(sig);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns a fresh copy on each call, which keeps the static array unchanged.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                var retList = new List<string>();
                foreach (string supportedProperty in supportedProperties)
                {
                    retList.Add(supportedProperty);
                }
                return retList;
            }
        }

        /// <summary>
        /// Any property name other than the baud rate is ignored. OldValue must be a boxed uint, or
        /// the unboxing throws.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            if (prop.Property == PROPERTY_BAUDRATE)
            {
                ((IJ1939Protocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
            }
        }

        private void TestProperties(IJ1939Protocol protocol, IJ1939Protocol oldProtocol)
        {
            // A new baud rate of 0 is skipped, so it never shows up as a difference.
            if (protocol.Baudrate != 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate, protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_CAN_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }
        }

        private const string PROPERTY_BAUDRATE = "BaudRate";
    }
}
