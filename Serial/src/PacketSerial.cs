/*
 * Represents one packet under a serial system node and keeps its numeric identifier unique among
 * sibling packets. The identifier is held in the node parameter "Identifier". The identifiers in
 * use come from the parent SystemSerial, so the lookups here depend on the node having that
 * parent. A new packet is moved to the lowest free identifier, and an edit that collides is
 * answered with a message naming the next free one. Conflicts are marked on packet nodes by the
 * parent system during its check; this class only clears its own conflict status before that.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace Serial
{
    public class PacketSerial : IMalNodeExtension, ICheckConfiguration
	{
        // Data members...
        // Serial.Packets...
        public const ushort STATUS_INFORMATION = 0;
        /// <summary>
        /// Status code 3 on the packet's own node. SystemSerial.VerifyPacketIdentifiers adds errors
        /// and warnings under this code, and ClearStatus removes them.
        /// </summary>
        public const ushort STATUS_ERROR_PACKET_ID_CONFLICT = 3;

        // Property Accessors...
        // IMalNodeExtension...
        private IMalNode malNode;
        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }

        // Methods...
        // IMalNodeExtension...
        public void InitAfterUserCreate()
        {
            uint packetIdentifierOriginal = Identifier;
            uint newAvailablePacketIdentifier = packetIdentifierOriginal;

            // The lowest identifier not used by a sibling replaces the stored value. For example,
            // siblings using 1 and 2 move a new packet to 3.
            newAvailablePacketIdentifier = GetAvailablePacketIdentifier();
            if (newAvailablePacketIdentifier != packetIdentifierOriginal)
            {
                Identifier = newAvailablePacketIdentifier;
            }
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        // PacketSerial...
        public uint Identifier
        {
            get { return (uint)malNode.GetParameter("Identifier"); }
            set { malNode.SetParameter("Identifier", value); }
        }
        public virtual bool IdentifierEditable
        {
            get { return true; }
        }
        // ------------------------------------------------------------
        // GUI-EVENTS of the serial Packet components...
        // ------------------------------------------------------------
        public string IdentifierChangingEx(MalParameterData newData)
        {
            uint packetIdentifierNew = (uint)(newData.Value);
            uint packetIdentifierAvailable = packetIdentifierNew;

            // This packet is skipped in the lookup, so re-entering its current value conflicts
            // only if a sibling also uses it.
            if (IsPacketIdentifierAvailable(packetIdentifierNew))
            {
                return string.Empty;
            }

            // The suggestion is computed from the siblings alone and does not depend on the
            // rejected value. For example, siblings on 1 and 2 and an input of 2 give a message
            // naming 2 and 3.
            packetIdentifierAvailable = GetAvailablePacketIdentifier();
            return string.Format(Serial.Configuration.Properties.Resources.PACKET_ID_USED_BY_OTHER_COMPONENT, packetIdentifierNew, packetIdentifierAvailable);
        }

        protected void ClearStatus()
        {
            // Only the packet-ID conflict code is removed. The parent system's check runs after
            // its children's and adds the code back where the conflict still holds.
            MalNode.RemoveStatus(STATUS_ERROR_PACKET_ID_CONFLICT);
        }

        // ICheckConfiguration...
        public void CheckConfiguration()
        {
            // Check this mal node...
            VerifyNodeConfiguration();
        }

        // Helper methods...
        protected void VerifyNodeConfiguration()
        {
            ClearStatus();
        }
        public List<uint> GetUsedPacketIdentifiers(object objectToBeSkipped)
        {
            List<uint> usedPacketIdentifiers = null;
            SystemSerial parentExtension = null;

            // Yields null when the parent is not a SystemSerial; GetAvailablePacketIdentifier then
            // falls back to 1.
            parentExtension = malNode.ParentExtension as SystemSerial;
            if (parentExtension != null)
            {
                usedPacketIdentifiers = parentExtension.GetUsedPacketIdentifiers(objectToBeSkipped);
            }

            return usedPacketIdentifiers;
        }
        public bool IsPacketIdentifierAvailable(object objectToBeSkipped, uint packetIdentifierUnderTest)
        {
            bool isInRange = true;
            List<uint> usedPacketIdentifiers = null;

            usedPacketIdentifiers = GetUsedPacketIdentifiers(objectToBeSkipped);
            if (usedPacketIdentifiers.Contains(packetIdentifierUnderTest))
            {
                isInRange = false;
            }

            return isInRange;
        }
        private bool IsPacketIdentifierAvailable(uint packetIdentifierUnderTest)
        {
            bool isInRange = false;

            isInRange = IsPacketIdentifierAvailable(this, packetIdentifierUnderTest);

            return isInRange;
        }
        private uint GetAvailablePacketIdentifier()
        {
            int index = 0;
            // Identifiers start at 1. With a null or empty list, 1 is returned.
            uint packetIdentifier = 1;
            List<uint> usedPacketIdentifiers = null;

            usedPacketIdentifiers = GetUsedPacketIdentifiers(this);
            if ((usedPacketIdentifiers != null) && (usedPacketIdentifiers.Count > 0))
            {
                usedPacketIdentifiers.Sort();
                packetIdentifier = 1;
                // Skips values below 1, such as 0, so they do not shift the search.
                for (index = 0; ((index < usedPacketIdentifiers.Count) && (usedPacketIdentifiers[index] < packetIdentifier)); index++)
                {
                    // Note: No code required...
                }
                // Advances while the sorted list holds exactly the next candidate, and the first
                // gap is the result. For example, [0, 1, 2, 4] skips 0, matches 1 and 2, and
                // returns 3.
                for (; ((index < usedPacketIdentifiers.Count) && (usedPacketIdentifiers[index] == packetIdentifier)); index++, packetIdentifier++)
                {
                    // Note: No code required...
                }
            }

            return packetIdentifier;
        }
    }
}
