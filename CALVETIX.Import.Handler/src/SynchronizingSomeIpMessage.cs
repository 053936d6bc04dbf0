/*
 * Compares a SOME/IP message with an earlier version and builds synchronizers for its signals. The
 * main constructor records property differences and then pairs signals through HandleSignals when
 * an old message exists; with no old message, it wraps every signal as a missing signal. The
 * internal constructor only compares properties and creates no children. ResetProperty restores
 * recorded old values, and when the message id is restored it copies that id back into every
 * signal of the message.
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

    using CALVETIX.Shared.Types;

    #endregion

    #endregion Using Directives

    /// <summary>
    /// Synchronizes a <see cref="CALVETIX.Acquisition.Model.ISomeIpMessageImporter"/> with another
    /// <see cref="CALVETIX.Acquisition.Model.ISomeIpMessageImporter"/> object.
    /// </summary>
    public class SynchronizingSomeIpMessage : SynchronizingObject
    {
        #region Constants

        /// <summary>
        /// Names of the properties TestProperties compares. The SupportedProperties getter returns
        /// a new copy of this array on each call.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]
                                                               {
                                                                   PROPERTY_MESSAGE_ID, PROPERTY_COMMENT,
                                                                   PROPERTY_LENGTH, PROPERTY_CYCLIC
                                                               };

        private const string PROPERTY_MESSAGE_ID = "MessageIdentifier";
        private const string PROPERTY_COMMENT = "Comment";
        private const string PROPERTY_LENGTH = "Length";
        private const string PROPERTY_CYCLE_TIME = "CycleTime";
        private const string PROPERTY_CYCLIC = "Cyclic";

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="layer">The reference to the layer the message is part of.</param>
        /// <param name="message">The <see cref="CALVETIX.Acquisition.Model.ISomeIpMessageImporter"/> that is to synchronized by the current class.</param>
        /// <param name="oldMessage">The <see cref="CALVETIX.Acquisition.Model.ISomeIpMessageImporter"/> to synchronize with.</param>
        /// <param name="missingSignalHandling">The missing signal handling</param>
        protected internal SynchronizingSomeIpMessage(
            SynchronizingSomeIpTransportLayer layer,
            ISomeIpMessageImporter message,
            ISomeIpMessageImporter oldMessage,
            MissingSignalHandling missingSignalHandling)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_SOME_IP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SOME_IP;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
                this.HandleSignals(message, oldMessage, missingSignalHandling);
            }
            else
            {
                // No old message to compare with: every signal is wrapped as a missing SOME/IP
                // signal under this message, using the caller's handling.
                foreach (ISignal sig in message.GetSignalList())
                {
                    this.childs.Add(
                        new SynchronizingMissingSignal(
                            sig as ISomeIpSignal,
                            this,
                            ImporterObjectType.SIGNAL_SOME_IP,
                            missingSignalHandling));
                }
            }
        }

        /// <summary>
        /// Variant without missing-signal handling: properties are compared when an old message
        /// exists, but this constructor adds no signal children.
        /// </summary>
        internal SynchronizingSomeIpMessage(
            SynchronizingSomeIpTransportLayer layer,
            ISomeIpMessageImporter message,
            ISomeIpMessageImporter oldMessage)
            : base(message, layer, oldMessage as ISynchronizableImporterObject, ImporterObjectType.MESSAGE_SOME_IP)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_MESSAGE_SOME_IP;
            if (oldMessage != null)
            {
                this.TestProperties(message, oldMessage);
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
        /// Resets a property to the value before synchronizing.
        /// </summary>
        /// <param name="prop">The property to reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_MESSAGE_ID:
                    // Restoring the message id also writes it into the MessageID of every signal,
                    // so the signals carry the same id as their message. The cast to ISomeIpSignal
                    // throws for any signal that does not implement it.
                    ISomeIpMessageImporter msg = (ISomeIpMessageImporter)prop.ImporterObject;
                    msg.MessageId = (uint)prop.OldValue;
                    foreach (ISignal sig in msg.GetSignalList())
                    {
                        ((ISomeIpSignal)sig).MessageID = msg.MessageId;
                    }

                    break;
                case PROPERTY_COMMENT:
                    ((ISomeIpMessageImporter)prop.ImporterObject).Comment = (string)prop.OldValue;
                    break;
                case PROPERTY_CYCLE_TIME:
                    ((ISomeIpMessageImporter)prop.ImporterObject).CycleTime = (double)prop.OldValue;
                    break;
                case PROPERTY_LENGTH:
                    ((ISomeIpMessage)prop.ImporterObject).Length = (uint)prop.OldValue;
                    break;
                case PROPERTY_CYCLIC:
                    ((ISomeIpMessageImporter)prop.ImporterObject).Cyclic = (bool)prop.OldValue;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Old values are passed before new ones; the message id is shown in the Hex32 display
        /// format.
        /// </summary>
        private void TestProperties(ISomeIpMessageImporter message, ISomeIpMessageImporter oldMessage)
        {
            this.CompareProperty(
                PROPERTY_MESSAGE_ID,
                oldMessage.MessageId,
                message.MessageId,
                Resources.PROPERTY_GRID_MESSAGE_MESSAGE_ID,
                PropertyValueDisplayFormat.Hex32);

            this.CompareProperty(
                PROPERTY_COMMENT,
                oldMessage.Comment,
                message.Comment,
                Resources.PROPERTY_GRID_MESSAGE_COMMENT);

            this.CompareProperty(
                PROPERTY_LENGTH,
                oldMessage.Length,
                message.Length,
                Resources.PROPERTY_GRID_MESSAGE_LENGTH);

            this.CompareProperty(
                PROPERTY_CYCLIC,
                oldMessage.Cyclic,
                message.Cyclic,
                Resources.PROPERTY_GRID_MESSAGE_IS_CYCLIC);
        }

        /// <summary>
        /// Builds a working copy of the new signals, then for each old signal takes the first new
        /// signal that CompareSomeIpSignals accepts. Matched new signals stay in the copy, so one
        /// new signal can be paired with several old ones. An old signal with no match becomes a
        /// missing-signal child, and new signals that no old signal matches get no child here.
        /// </summary>
        private void HandleSignals(
            ISomeIpMessageImporter message,
            ISomeIpMessageImporter oldMessage,
            MissingSignalHandling missingSignalHandling)
        {
            ISignalArray oldSignalList = new SignalArray();
            ISignalArray newSignalList = message.GetSignalList();
            oldSignalList.AddRange(newSignalList);
            foreach (ISomeIpSignal oldSignal in oldMessage.GetSignalList())
            {
                bool found = false;
                foreach (ISomeIpSignal signal in oldSignalList)
                {
                    if (ImportHandlerNoUi.CompareSomeIpSignals(signal, oldSignal))
                    {
                        // A signal takes the old signal's Cyclic flag only when the message-level
                        // Cyclic flag is unchanged. If the message changed from cyclic to
                        // non-cyclic, its signals keep their new values.
                        if (message.Cyclic == oldMessage.Cyclic)
                        {
                            signal.Cyclic = oldSignal.Cyclic;
                        }

                        // The new signal is changed before its synchronizer is created, so the
                        // child is built with the Cyclic value just copied.
                        this.childs.Add(new SynchronizingSignalSomeIp(this, signal, oldSignal));
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // Unmatched old signals are added with SIGNAL_SOME_IP as their type and the
                    // handling passed to the constructor.
                    this.childs.Add(new SynchronizingMissingSignal(oldSignal, this, ImporterObjectType.SIGNAL_SOME_IP, missingSignalHandling));
                }
            }
        }

        #endregion Methods
    }
}
