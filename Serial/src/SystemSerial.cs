/*
 * Represents one serial system node. It keeps its COM port unique among sibling systems, checks
 * that its extension library file exists, and finds packet identifier conflicts among its child
 * packets. Ports in use come from the parent ConfigurationSerial. Packet identifiers are collected
 * here from the children and handed to PacketSerial through GetUsedPacketIdentifiers.
 * CheckConfiguration first runs each child's own check, which clears that child's conflict status,
 * and only then verifies this node, so the conflict marks it adds to packets are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace Serial
{	
	public class SystemSerial : IMalNodeExtension, ICheckConfiguration
	{
        // Data members...
        // Serial.Systems...
        public const ushort STATUS_INFORMATION = 0;
        /// <summary>
        /// Codes count on from PacketSerial.STATUS_INFORMATION (0): port conflict 1, packet ID
        /// conflict 2, library not specified 3, library not found 4. ClearStatus removes all four
        /// from this node.
        /// </summary>
        public const ushort STATUS_ERROR_PORT_NUMBER_CONFLICT = PacketSerial.STATUS_INFORMATION + 1;
        /// <summary>
        /// This value is 2, while packet nodes are marked with
        /// PacketSerial.STATUS_ERROR_PACKET_ID_CONFLICT (3). This constant is only removed from the
        /// system node.
        /// </summary>
        public const ushort STATUS_ERROR_PACKET_ID_CONFLICT = STATUS_ERROR_PORT_NUMBER_CONFLICT + 1;
        public const ushort STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED = STATUS_ERROR_PACKET_ID_CONFLICT + 1;
        public const ushort STATUS_ERROR_EXTENSION_LIBRARY_NOT_FOUND = STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED + 1;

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
            int comPortOriginal = ComPort;
            int comPortNew = comPortOriginal;
            string extensionLibrary = null;

            // Moves a newly created system to the lowest port not used by a sibling. With no
            // siblings, or no ConfigurationSerial parent, this is port 1.
            comPortNew = GetAvailablePortNumber();
            if (comPortNew != comPortOriginal)
            {
                ComPort = comPortNew;
            }

            // Set the suggested file for the extension library.
            extensionLibrary = MalNode.CustomDirectory + @"Serial\Serial.Acquisition.Extension.dll";
            // A suggested path that does not exist is stored as an empty string, which
            // VerifyExtensionLibrary later reports as not specified rather than not found.
            if (false == File.Exists(extensionLibrary))
            {
                extensionLibrary = "";
            }
            ExtensionLibrary = extensionLibrary;
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        // SerialSystem...
        // ------------------------------------------------------------
        // BEGIN: Serial.System.Extension...
        // ------------------------------------------------------------
        public int ComPort
        {
            // Stored as node parameter "comPort"; the unboxing cast requires the stored value to
            // be an int.
            get { return (int)(malNode.GetParameter("comPort")); }
            set { malNode.SetParameter("comPort", value); }
        }
        public string ExtensionLibrary
        {
            // File.Exists resolves a relative path here against the process working directory.
            get { return (string)(malNode.GetParameter("ExtensionLibrary")); }
            set { malNode.SetParameter("ExtensionLibrary", value); }
        }
        // ------------------------------------------------------------
        // END: Serial.System.Extension...
        // ------------------------------------------------------------
        // ------------------------------------------------------------
        // BEGIN: GUI-EVENTS of the Serial.System...
        // ------------------------------------------------------------
        public string ComPortChangingEx(MalParameterData newData)
        {
            int comPortNew = (int)(newData.Value);
            int comPortAvailable = comPortNew;

            // The own node is skipped in the lookup, so only a sibling already on comPortNew
            // produces a message.
            if (IsPortNumberAvailable(comPortNew))
            {
                return string.Empty;
            }

            // For example, siblings on ports 1, 2 and 4 and an input of 2 yield a message naming 2
            // and the suggestion 3.
            comPortAvailable = GetAvailablePortNumber();
            return string.Format(Serial.Configuration.Properties.Resources.PORT_NUMBER_USED_BY_OTHER_COMPONENT, comPortNew, comPortAvailable);
        }
        public string ExtensionLibraryChangingEx(MalParameterData newData)
        {
            string errorMessageOutput = string.Empty;
            string extensionLibrary = (string)(newData.Value);

            // Clear the status error message.
            MalNode.RemoveStatus(STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED);

            // An empty or null path is reported only through the node's status error, and an empty
            // string is returned. A missing file returns the message without setting any status.
            if (string.IsNullOrEmpty(extensionLibrary))
            {
                // Set the status error message.
                errorMessageOutput = string.Format(Serial.Configuration.Properties.Resources.EXTENSION_LIBRARY_NOT_SPECIFIED);
                MalNode.AddStatusError(STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED, errorMessageOutput);
                // Resetting the text keeps the return value empty for this case.
                errorMessageOutput = string.Empty;
            }
            else if (false == File.Exists(extensionLibrary))
            {
                errorMessageOutput = string.Format(Serial.Configuration.Properties.Resources.EXTENSION_LIBRARY_NOT_FOUND, extensionLibrary);
            }

            return errorMessageOutput;
        }
        // ------------------------------------------------------------
        // END: GUI-EVENTS of the Serial.System...
        // ------------------------------------------------------------

        protected void ClearStatus()
        {
            // Removes all four system codes, so VerifyNodeConfiguration starts with none of them
            // set.
            MalNode.RemoveStatus(STATUS_ERROR_PORT_NUMBER_CONFLICT);
            MalNode.RemoveStatus(STATUS_ERROR_PACKET_ID_CONFLICT);
            MalNode.RemoveStatus(STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED);
            MalNode.RemoveStatus(STATUS_ERROR_EXTENSION_LIBRARY_NOT_FOUND);
        }

        // ICheckConfiguration...
        public void CheckConfiguration()
        {
            List<IMalNodeExtension> childComponents = null;

            // Get the child components...
            childComponents = MalNode.ChildExtensionList;
            if (childComponents != null)
            {
                // Children are checked before this node. Each PacketSerial check removes its
                // conflict status, so running the children after VerifyPacketIdentifiers would
                // erase the conflicts just marked.
                foreach (IMalNodeExtension childComponent in childComponents)
                {
                    ICheckConfiguration childConfiguration = childComponent as ICheckConfiguration;
                    // Call the component's check method...
                    if (childConfiguration != null)
                    {
                        childConfiguration.CheckConfiguration();
                    }
                }
            }

            // Check the Serial.System's mal node...
            VerifyNodeConfiguration();
        }

        // Helper methods...
        protected void VerifyNodeConfiguration()
        {
            ClearStatus();

            // The two checks touch different nodes: library status goes on this node, and conflict
            // status goes on child packets.
            VerifyExtensionLibrary();
            VerifyPacketIdentifiers();
        }
        protected void VerifyExtensionLibrary()
        {
            string errorMessageOutput = string.Empty;
            string extensionLibrary = ExtensionLibrary;

            // Clear the status error messages.
            MalNode.RemoveStatus(STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED);
            // Both library codes are removed here as well, so a direct call still replaces an
            // earlier result.
            MalNode.RemoveStatus(STATUS_ERROR_EXTENSION_LIBRARY_NOT_FOUND);

            // For an empty or null path, only NOT_SPECIFIED is set and the file check is skipped.
            if (string.IsNullOrEmpty(extensionLibrary))
            {
                // Set the status error message.
                errorMessageOutput = string.Format(Serial.Configuration.Properties.Resources.EXTENSION_LIBRARY_NOT_SPECIFIED);
                MalNode.AddStatusError(STATUS_ERROR_EXTENSION_LIBRARY_NOT_SPECIFIED, errorMessageOutput);
                return;
            }
            // File.Exists returns false instead of throwing for a missing or inaccessible path, so
            // both cases are reported as not found.
            if (false == File.Exists(extensionLibrary))
            {
                errorMessageOutput = string.Format(Serial.Configuration.Properties.Resources.EXTENSION_LIBRARY_NOT_FOUND, extensionLibrary);
                MalNode.AddStatusError(STATUS_ERROR_EXTENSION_LIBRARY_NOT_FOUND, errorMessageOutput);
            }
        }
        protected void VerifyPacketIdentifiers()
        {
            int index = 0;
            uint packetIdentifier = 1;
            bool isDuplicate = false;
            bool isActive = false;
            IMalNode malNodeErrorReporting = null;
            PacketSerial serialPacket = null;
            List<uint> usedPacketIdentifiers = null;
            List<uint> duplicatePacketIdentifiers = new List<uint>();
            List<uint> numberOfActiveSerialPacketes = null;
            List<List<PacketSerial>> serialPacketes = null;
            List<IMalNodeExtension> childExtensions = null;

            string errorMessageStatus = null;

            // Skipping nothing collects every child's identifier, duplicates included.
            usedPacketIdentifiers = GetUsedPacketIdentifiers(null);
            usedPacketIdentifiers.Sort();
            // After sorting, equal identifiers sit next to each other, so comparing neighbours
            // lists each duplicated value once. For example, [1, 1, 1, 3] gives [1].
            for (index = 1; index < usedPacketIdentifiers.Count; index++)
            {
                if ((usedPacketIdentifiers[index - 1] == usedPacketIdentifiers[index]) &&
                    !(duplicatePacketIdentifiers.Contains(usedPacketIdentifiers[index])))
                {
                    duplicatePacketIdentifiers.Add(usedPacketIdentifiers[index]);
                }
            }
            // Holds one active-packet counter and one packet list per duplicated identifier, at
            // the same index as in duplicatePacketIdentifiers.
            numberOfActiveSerialPacketes = new List<uint>(duplicatePacketIdentifiers.Count);
            serialPacketes = new List<List<PacketSerial>>(duplicatePacketIdentifiers.Count);
            for (index = 0; index < duplicatePacketIdentifiers.Count; index++)
            {
                numberOfActiveSerialPacketes.Add(0);
                serialPacketes.Add(new List<PacketSerial>());
            }

            childExtensions = MalNode.ChildExtensionList ?? new List<IMalNodeExtension>();
            foreach (IMalNodeExtension childExtension in childExtensions)
            {
                // Children that are not packets are ignored here.
                serialPacket = childExtension as PacketSerial;
                if (serialPacket != null)
                {
                    isActive = serialPacket.MalNode.Active;
                    packetIdentifier = serialPacket.Identifier;
                    // Packets with a unique identifier get index -1 and are skipped; the others
                    // are grouped under their identifier's index.
                    index = duplicatePacketIdentifiers.IndexOf(packetIdentifier);
                    if (index >= 0)
                    {
                        if (isActive)
                        {
                            ++numberOfActiveSerialPacketes[index];
                        }
                        serialPacketes[index].Add(serialPacket);
                    }
                }
            }
            for (index = 0; index < duplicatePacketIdentifiers.Count; index++)
            {
                errorMessageStatus = string.Format(Serial.Configuration.Properties.Resources.ERROR_STATUS_PACKET_ID_CONFLICT, duplicatePacketIdentifiers[index]);
                // An error needs at least two active packets sharing the identifier. For example,
                // three packets on 5 with two active give errors to the two active ones and a
                // warning to the inactive one. If only one is active, all three get warnings.
                isDuplicate = numberOfActiveSerialPacketes[index] > 1;
                foreach (PacketSerial serialPacketToMark in serialPacketes[index])
                {
                    if (serialPacketToMark != null)
                    {
                        malNodeErrorReporting = serialPacketToMark.MalNode;
                        // Inactive packets, and every packet in a group with at most one active
                        // member, get a warning instead.
                        if (isDuplicate && serialPacketToMark.MalNode.Active)
                        {
                            malNodeErrorReporting.AddStatusError(PacketSerial.STATUS_ERROR_PACKET_ID_CONFLICT, errorMessageStatus);
                        }
                        else
                        {
                            malNodeErrorReporting.AddStatusWarning(PacketSerial.STATUS_ERROR_PACKET_ID_CONFLICT, errorMessageStatus);
                        }
                    }
                }
            }
        }
        // ------------------------------------------------------------
        // BEGIN: Serial.System.Extension-Interface...
        // ------------------------------------------------------------
        public List<int> GetUsedPortNumbers(object objectToBeSkipped)
        {
            List<int> usedPortNumbers = null;
            ConfigurationSerial parentExtension = null;

            // Yields null when the parent is not a ConfigurationSerial; GetAvailablePortNumber
            // treats that as no ports used.
            parentExtension = malNode.ParentExtension as ConfigurationSerial;
            if (parentExtension != null)
            {
                usedPortNumbers = parentExtension.GetUsedPortNumbers(objectToBeSkipped);
            }

            return usedPortNumbers;
        }
        public bool IsPortNumberAvailable(object objectToBeSkipped, int portNumberUnderTest)
        {
            bool isInRange = true;
            List<int> usedPortNumbers = null;

            // Checks the ports of every sibling system except objectToBeSkipped; passing null
            // counts every system.
            usedPortNumbers = GetUsedPortNumbers(objectToBeSkipped);
            if (usedPortNumbers.Contains(portNumberUnderTest))
            {
                isInRange = false;
            }

            return isInRange;
        }
        private bool IsPortNumberAvailable(int portNumberUnderTest)
        {
            bool isInRange = false;

            // Skips this system, so its own current port never counts against it.
            isInRange = IsPortNumberAvailable(this, portNumberUnderTest);

            return isInRange;
        }
        private int GetAvailablePortNumber()
        {
            int index = 0;
            // Ports start at 1, and 1 is returned when the list is null or empty.
            int comPort = 1;
            List<int> usedComPorts = null;

            usedComPorts = GetUsedPortNumbers(this);
            if ((usedComPorts != null) && (usedComPorts.Count > 0))
            {
                usedComPorts.Sort();
                comPort = 1;
                // Skips entries below 1, such as 0.
                for (index = 0; ((index < usedComPorts.Count) && (usedComPorts[index] < comPort)); index++)
                {
                    // Note: No code required...
                }
                // Stops at the first gap in the sorted run starting at 1. For example, [0, 1, 2,
                // 5] skips 0, matches 1 and 2, and returns 3.
                for (; ((index < usedComPorts.Count) && (usedComPorts[index] == comPort)); index++, comPort++)
                {
                    // Note: No code required...
                }
            }

            return comPort;
        }
        public List<uint> GetUsedPacketIdentifiers(object objectToBeSkipped)
        {
            uint packetIdentifier = 0;
            // Starts empty rather than null, so callers get an empty list when the node has no
            // child list.
            List<uint> usedPacketIdentifiers = new List<uint>();
            List<IMalNodeExtension> childExtensions = null;

            childExtensions = malNode.ChildExtensionList;
            if (childExtensions != null)
            {
                // The foreach casts each child to PacketSerial, which requires every child of a
                // system to be a packet.
                foreach (PacketSerial childExtension in childExtensions)
                {
                    // The object which should be skipped (normally the object, which is to be checked) is to be skipped, i.e. its Packet Identifier is not to be taken into account.
                    if (childExtension != objectToBeSkipped)
                    {
                        // Reached for every child that is not the same reference as
                        // objectToBeSkipped. A null skips none and keeps duplicates.
                        packetIdentifier = childExtension.Identifier;
                        usedPacketIdentifiers.Add(packetIdentifier);
                    }
                }
            }

            return usedPacketIdentifiers;
        }
        // ------------------------------------------------------------
        // END: Serial.System.Extension-Interface...
        // ------------------------------------------------------------
    }
}
