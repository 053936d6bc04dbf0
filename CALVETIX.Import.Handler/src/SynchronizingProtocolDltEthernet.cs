/*
 * Builds the synchronization node for a DLT protocol over Ethernet, TCP or UDP, by pairing the old
 * protocol's messages with the new ones. No properties are compared or reset, so all of the
 * synchronization work happens in the message children created in the constructor.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolDltEthernet : SynchronizingProtocol
    {
        //---constructors---------------------------------------------------------
        #region Constructors

        internal protected SynchronizingProtocolDltEthernet(SynchronizingEcu ecu, IDltProtocolEthernet protocol, IDltProtocolEthernet oldProtocol, 
            MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, SynchronizingObject.ImporterObjectType.PROTOCOL_DLT)
        {
            // Any Ethernet DLT protocol that is not an IDltProtocolTcp gets the UDP caption.
            this.objectTypeName = (protocol is IDltProtocolTcp) ? Resources.PROPERTY_GRID_CAPTION_PROTOCOL_DLT_TCP 
                : Resources.PROPERTY_GRID_CAPTION_PROTOCOL_DLT_UDP;
            this.TestProperties(protocol, oldProtocol);

            // Each old message takes the first new message that CompareDltMessages accepts, the
            // new message inherits the old name, and the pair becomes a SynchronizingDltMessage. A
            // new message stays in the search after a match, so it can pair with several old
            // messages, and new messages that match no old message get no child here.
            foreach (IDltMessage oldMessage in oldProtocol.MessageList)
            {
                bool found = false;
                foreach (IDltMessage newMessage in protocol.MessageList)
                {
                    if (ImportHandlerNoUi.CompareDltMessages(oldMessage, newMessage))
                    {
                        newMessage.Name = oldMessage.Name;
                        childs.Add(new SynchronizingDltMessage(this, newMessage, oldMessage, missingSignalHandling));
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // With no match, the old message is passed in the new-message position, with
                    // null as the old one.
                    childs.Add(new SynchronizingDltMessage(this, oldMessage, null, missingSignalHandling));
                }
            }
        }

        #endregion

        //--- methods -----------------------------------------------------------
        #region private constants

        private static readonly string[] supportedProperties = new string[] { };

        #endregion

        #region protected methods
        /// <summary>
        /// Always empty, because supportedProperties has no entries.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                List<string> ret = new List<string>();
                foreach (string s in supportedProperties)
                {
                    ret.Add(s);
                }
                return ret;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Does nothing for any property name, consistent with the empty supported-property list.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            var propName = prop.Property;
        }

        #endregion

        //---private-------------------------------------------------------------
        #region private methods

        private void TestProperties(IDltProtocolEthernet protocol, IDltProtocolEthernet oldProtocol)
        {
        }
        #endregion
    }
}
