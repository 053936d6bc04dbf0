using System.Collections.Generic;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolFreeRunning : ImportedProtocolCanFdBased, IFreeRunningProtocol 
    {
        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportedProtocolFreeRunning() : base() 
        {
            // Free-running CAN uses the CAN-FD based protocol with a fixed free-running type.
            ProtocolType = CALVETIX.Shared.Types.ProtocolTypes.FreeRunning;
        }

        #endregion //ctor

        #region methods

        /// <summary>
        /// Add ImportedCanMessageList to ImportedProtocolFreeRunning.
        /// </summary>
        /// <param name="canMsgListToAdd">instance of the ImportedCanMessageList</param>
        public void AddCanMsgList(ICanMessageList canMsgListToAdd)
        {
            // The parent is set first so the list points to this protocol before it is stored.
            canMsgListToAdd.Parent = this;
            canMessageList.Add(canMsgListToAdd);
        }

        #endregion methods

        #region properties

        /// <summary>
        /// Stores all imported CanMessageLists for the protocol.
        /// </summary>
        private readonly List<ICanMessageList> canMessageList = new List<ICanMessageList>();

        /// <summary>
        /// Returns the first imported CAN message list.
        /// </summary>
        public ICanMessageList CanMessageList
        { 
            get
            {
                // Throws ArgumentOutOfRangeException until at least one list has been added. Any
                // later lists are never returned here.
                return canMessageList[0];
            }
        }

        /// <summary>
        /// Does nothing; removing CAN message lists is not supported.
        /// </summary>
        /// <param name="canMsgListToAdd">instance of the ImportedCanMessageList</param>
        public void RemoveCanMsgList(ICanMessageList canMsgListToAdd)
        {
        }

        /// <summary>
        /// Determines if the bus is J1939.
        /// </summary>
        public bool IsJ1939
        {
            get; set;
        }

        /// <summary>
        /// Sample Point of acceleration phase.
        /// </summary>
        public double SamplePointFast
        {
            // Reads and writes the FD receiver sample point from the base class.
            get
            {
                return FdReceiverSamplePoint;

            }
            set
            {
                // Convert.ToByte rounds to the nearest whole number, with ties going to even. For
                // example, 80.5 is stored as 80 and 81.5 as 82. Values below 0 or above 255 throw
                // OverflowException.
                FdReceiverSamplePoint = System.Convert.ToByte(value);
            }
        }

        #endregion properties
    }
}
