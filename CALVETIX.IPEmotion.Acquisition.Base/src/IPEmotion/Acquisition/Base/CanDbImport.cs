/*
 * Imports a CAN database description file through the shared DescriptionFileImporter path and
 * exposes the messages it produced. Import installs a fresh CanDbConnector carrying the CAN FD
 * flag and runs a free-running import. MessageList then collects the CanDbMessage objects under
 * that connector, and MessageMap indexes them by CAN ID once per import. Before Import has set a
 * connector, both properties return empty results.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class CanDbImport : DescriptionFileImporter
    {
        /// <summary>
        /// Built lazily by MessageMap; Import sets it back to null so a map built from an earlier
        /// file is not served for a new one.
        /// </summary>
        private Dictionary<UInt32, CanDbMessage> messageMap;

        public bool Import(string fileName, bool canFdSupported = false)
        {
            // A null or empty name returns false before the connector or the cached map is
            // touched, so results of an earlier import stay readable.
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            messageMap = null;
            // ImportFile passes this connector and its Factory to the import handler, so it must
            // be assigned before the base call.
            connector = new CanDbConnector();
            ((CanDbConnector)connector).CanFdSupported = canFdSupported;

            ProtocolTypes protocolTypes = ProtocolTypes.FreeRunning;
            return base.ImportFile(fileName, protocolTypes);

        }

        /// <summary>
        /// Built anew on each read, so changing the returned list does not alter the connector;
        /// empty until Import has set a connector.
        /// </summary>
        public List<CanDbMessage> MessageList
        {
            get
            {
                List<CanDbMessage> retList = new List<CanDbMessage>();
                if (connector == null)
                {
                    return retList;
                }
                IParamObjectList paramList = connector.GetChildListWithType(typeof(CanDbMessage), true);
                foreach (IParamObject msgObj in paramList)
                {
                    retList.Add(msgObj as CanDbMessage);
                }
                return retList;
            }
        }

        /// <summary>
        /// Built once per import and cached; when CAN IDs repeat, the first message wins because Add throws
        /// and the exception is swallowed.
        /// </summary>
        public Dictionary<UInt32, CanDbMessage> MessageMap
        {
            get
            {
                if (messageMap == null)
                {
                    List<CanDbMessage> msgList = this.MessageList;
                    messageMap = new Dictionary<UInt32, CanDbMessage>();
                    foreach (CanDbMessage msg in msgList)
                    {
                        try
                        {
                            messageMap.Add(msg.CanID, msg);
                        }
                        catch { }
                    }
                }
                return messageMap;
            }
        }
    }
}
