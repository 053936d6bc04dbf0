/*
 * Holds an imported LIN protocol with one or more CAN message lists and LIN-specific settings.
 * MessageLengths starts as an empty array rather than null.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolLin : ImportedProtocolCanBased, ILinProtocol, IImportedProtocolLin
    {
        public byte[] MessageLengths { get; set; } = new byte[0];

        public ImportedProtocolLin ()
        {
            ProtocolType = ProtocolTypes.LIN;
        }

        private readonly List<ICanMessageList> canMessageList = new List<ICanMessageList>();

        public void AddCanMsgList (ICanMessageList canMsgListToAdd)
        {
            canMsgListToAdd.Parent = this;
            canMessageList.Add(canMsgListToAdd);
        }

        public ICanMessageList CanMessageList
        {
            // Returns the first list that was added. If AddCanMsgList was never called, the List
            // indexer throws ArgumentOutOfRangeException.
            get { return canMessageList[0]; }
        }

        public void RemoveCanMsgList (ICanMessageList canMsgListToAdd)
        {
            // LIN does not know a remove, just ignore it.
        }

        public double Version { get; set; }

        public string ScheduleTableName { get; set; }
    }
}
