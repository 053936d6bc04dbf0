namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Synchronizing class for a pdu message
    /// </summary>
    public class SynchronizingPduMessage : SynchronizingObject
    {
        #region Variables

        #region Property Names

        private const string PROPERTY_MESSAGE_ID = "MessageIdentifier";
        private const string PROPERTY_COMMENT = "Comment";
        private const string PROPERTY_LENGTH = "Length";
        private const string PROPERTY_CYCLE_TIME = "CycleTime";
        private const string PROPERTY_CYCLIC = "Cyclic";

        #endregion Property Names

        /// <summary>
        /// CycleTime is not in this list and is not compared, but ResetProperty still handles it if
        /// such a property is given.
        /// </summary>
        private static readonly string[] supportedProperties = new[]
        {
            PROPERTY_MESSAGE_ID, PROPERTY_COMMENT, PROPERTY_LENGTH, PROPERTY_CYCLIC
        };

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingPduMessage"/> class.
        /// </summary>
        /// <param name="layer">The ip4 transport layer.</param>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        /// <param name="missingSignalHandling">The channel missing signal handling.</param>
        internal protected SynchronizingPduMessage(SynchronizingPduIp4TransportLayer layer, IPduMessageImporter message, IPduMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_PDU)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SIGNAL_PDU;
            // A null old message means the message has no counterpart, and each of its signals is
            // then listed as a missing signal.
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
                this.HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                // Each signal is passed on with the as cast, so a signal that is not an IPduSignal
                // reaches the child as null.
                foreach (ISignal signal in message.GetSignalList())
                {
                    this.childs.Add(new SynchronizingMissingSignal(signal as IPduSignal, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
                }
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingPduMessage" /> class.
        /// </summary>
        /// <param name="layer">The ip4 transport layer.</param>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        internal SynchronizingPduMessage(SynchronizingPduIp4TransportLayer layer, IPduMessageImporter message, IPduMessageImporter oldMessage)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_PDU)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SIGNAL_PDU;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingPduMessage" /> class.
        /// </summary>
        /// <param name="layer">The ip6 transport layer.</param>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        /// <param name="missingSignalHandling">The channel missing signal handling.</param>
        internal protected SynchronizingPduMessage(SynchronizingPduIp6TransportLayer layer, IPduMessageImporter message, IPduMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_PDU)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SIGNAL_PDU;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
                this.HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                foreach (ISignal signal in message.GetSignalList())
                {
                    this.childs.Add(new SynchronizingMissingSignal(signal as IPduSignal, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
                }
            }

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingPduMessage" /> class.
        /// </summary>
        /// <param name="layer">The ip6 transport layer.</param>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        internal SynchronizingPduMessage(SynchronizingPduIp6TransportLayer layer, IPduMessageImporter message, IPduMessageImporter oldMessage)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_PDU)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SIGNAL_PDU;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
            }
        }
        #endregion Constructors

        #region Property

        /// <summary>
        /// Gets a list of supported properties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                List<string> props = new List<string>();
                foreach (var item in supportedProperties)
                {
                    props.Add(item);
                }

                return props;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the property.
        /// </summary>
        /// <param name="prop">The property.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // A property name that is not listed here is ignored.
            switch (prop.Property)
            {
                case PROPERTY_MESSAGE_ID:
                    IPduMessageImporter m = (IPduMessageImporter)prop.ImporterObject;
                    // The message id is written back before the signals are updated, because each
                    // signal copies the id from the message.
                    m.MessageId = (uint)prop.OldValue;
                    var sigList = m.GetSignalList();
                    foreach (IPduSignal signal in sigList)
                    {
                        // Each signal keeps its own copy of the message id, so it has to be set
                        // again here or the signals keep the new id.
                        signal.MessageID = m.MessageId;
                    }

                    break;
                case PROPERTY_COMMENT:
                    ((IPduMessageImporter)prop.ImporterObject).Comment = (string)prop.OldValue;
                    break;
                case PROPERTY_CYCLE_TIME:
                    ((IPduMessageImporter)prop.ImporterObject).CycleTime = (double)prop.OldValue;
                    break;
                case PROPERTY_LENGTH:
                    ((IPduMessage)prop.ImporterObject).Length = (ushort)prop.OldValue;
                    break;
                case PROPERTY_CYCLIC:
                    ((IPduMessageImporter)prop.ImporterObject).Cyclic = (bool)prop.OldValue;
                    break;
            }
        }

        /// <summary>
        /// Tests the properties.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        private void TestProperties(IPduMessageImporter message, IPduMessageImporter oldMessage)
        {
            // The message id is shown as a 32-bit hex value.
            this.CompareProperty(PROPERTY_MESSAGE_ID, oldMessage.MessageId, message.MessageId, Resources.PROPERTY_GRID_MESSAGE_MESSAGE_ID, PropertyValueDisplayFormat.Hex32);
            this.CompareProperty(PROPERTY_COMMENT, oldMessage.Comment, message.Comment, Resources.PROPERTY_GRID_MESSAGE_COMMENT);
            this.CompareProperty(PROPERTY_LENGTH, oldMessage.Length, message.Length, Resources.PROPERTY_GRID_MESSAGE_LENGTH);
            this.CompareProperty(PROPERTY_CYCLIC, oldMessage.Cyclic, message.Cyclic, Resources.PROPERTY_GRID_MESSAGE_IS_CYCLIC);
        }

        /// <summary>
        /// Handles the signals.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="oldMessage">The old message.</param>
        /// <param name="missingSignalHandling">The missing signal handling.</param>
        private void HandleSignals(IPduMessageImporter message, IPduMessageImporter oldMessage, MissingSignalHandling missingSignalHandling)
        {
            // The matching runs over a copy of the new signal list, not over the message's own
            // list.
            ISignalArray tempSignalList = new SignalArray();

            // fill temp list with the new message signals
            ISignalArray newSignalList = message.GetSignalList();
            tempSignalList.AddRange(newSignalList);

            // iterate over old signal list
            foreach (IPduSignal oldSignal in oldMessage.GetSignalList())
            {
                bool signalFound = false;

                // 1. search matching signal
                foreach (IPduSignal newSignal in tempSignalList)
                {
                    // Only the first new signal that matches is used for an old signal, and the
                    // search then stops.
                    if (ImportHandlerNoUi.ComparePduSignals(newSignal, oldSignal))
                    {
                        // the cyclic setting is only taken over if both messages are cyclic or both are not
                        if (message.Cyclic == oldMessage.Cyclic)
                        {
                            // The new signal only takes over the old cyclic flag when both
                            // messages have the same cyclic setting.
                            newSignal.Cyclic = oldSignal.Cyclic;
                        }

                        this.childs.Add(new SynchronizingSignalPdu(this, newSignal, oldSignal));
                        signalFound = true;
                        break;
                    }
                }

                if (!signalFound)
                {
                    // An old signal with no match in the new message is listed as missing and
                    // handled by the given mode.
                    this.childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_PDU, missingSignalHandling));
                }

            }
        }

        #endregion
    }
}
