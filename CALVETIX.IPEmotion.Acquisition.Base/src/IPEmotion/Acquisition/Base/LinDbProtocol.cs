/*
 * Describes a LIN protocol node of an imported database. Message lists are held as children, added
 * and removed through the inherited child methods, and CanMessageList looks only at direct
 * children. The remaining properties store whatever is assigned, with no checks.
 */
using System;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;

    public class LinDbProtocol : ImporterObject, ILinProtocol
    {

        public void AddCanMsgList(ICanMessageList canMsgListToAdd) {
            AddChild(canMsgListToAdd);
        }

        /// <summary>
        /// Returns the first child of this element of the type 'ICanMessageList'
        /// </summary>
        /// <returns>Returns 'null' if no message list was found.</returns>
        public ICanMessageList CanMessageList {
            get {
                return GetChildWithType(typeof(ICanMessageList), false) as ICanMessageList;
            }
        }

        public void RemoveCanMsgList(ICanMessageList canMsgListToRemove) {
            RemoveChild(canMsgListToRemove);
        }
        public uint Baudrate { get; set; }
        public byte[] MessageLengths { get; set; }
        public double Version { get; set; }
        public byte BtlCycles { get; set; }
        public double SamplePoint { get; set; }
        public byte Sjw { get; set; }
        public string ScheduleTableName { get; set; }
    }
}
