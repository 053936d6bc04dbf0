/*
 * Imports a CAN database with CanDbXmlImporter instead of the shared DescriptionFileImporter path,
 * then exposes the messages found. Import builds a new connector with the CAN FD flag, then
 * initialises the importer, prescans the file and imports it. It then adds the first imported ECU
 * to the connector through a new ECU list. MessageList reads the CanDbMessage objects back from
 * that connector.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public class CanDbXmlImport
    {
        /// <summary>
        /// Replaced at the start of each Import, before the file is read, so after a failed import
        /// MessageList reads the new connector, not the earlier one.
        /// </summary>
        private CanDbConnector connector;
        
        public bool Import(string fileName, bool canFdSupported = false)
        {
            // Any exception in the steps below, whether from the importer or from collecting the
            // ECU, is swallowed and reported as false.
            try
            {
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                connector = new CanDbConnector();
                connector.CanFdSupported = canFdSupported;
                CanDbXmlImporter importer = new CanDbXmlImporter();
                IAcquisitionFactory aqFactory = connector.Factory;
                importer.Init(fileName, connector, aqFactory);
                importer.PrescanFile();
                importer.Import(ProtocolTypes.FreeRunning);

                // Only the first imported ECU is added to the connector; any others are left out.
                IEcu ecu = importer.ImportedEcuList[0];
                IEcuList ecuList = aqFactory.CreateEcuList();
                ecuList.AddEcu(ecu);
                connector.AddEcuList(ecuList);

                return true;

            }
            catch (Exception)
            {                
                return false;
            }


        }

        /// <summary>
        /// Empty before the first Import, and a new list on each read.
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
    }
}
