using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace Serial
{
    /// <summary>
    /// Extension on the serial configuration node; it keeps COM ports unique across all serial
    /// systems below it and runs the configuration checks down the tree.
    /// </summary>
    public class ConfigurationSerial : IMalConfigurationExtensionV4, IMalConfigurationExtensionV3, IMalConfigurationExtensionV2, IMalConfigurationExtension, IMalNodeExtension, ICheckConfiguration
    {
        // Data members...
        // Property Accessors...
        // IMalConfigurationExtension (IMalConfigurationExtensionV3 & IMalConfigurationExtensionV2)...
        private IMalNode malNode;
        public IMalNode MalNode
        {
            get { return malNode; }
            set { malNode = value; }
        }

        // Methods...
        // IMalConfigurationExtension (IMalConfigurationExtensionV3 & IMalConfigurationExtensionV2)...
        public void InitAfterUserCreate()
        {
        }

        /// <summary>
        /// Runs the full check after loading, so conflicts stored in a saved configuration show as
        /// statuses.
        /// </summary>
        public void InitAfterLoad()
        {
            CheckConfiguration();
        }

        public void CleanupBeforeUserDelete()
        {
        }

        // IMalNodeExtension...
        public void PreDetectHardware()
        {
        }

        public void PostDetectHardware()
        {
            // This method is called after the hardware detection.
        }

        /// <summary>
        /// Checks again just before the hardware is set up, so conflicts are marked before init
        /// goes on.
        /// </summary>
        public void PreInitHardware()
        {
            CheckConfiguration();
        }

        public void PostInitHardware()
        {
            // This method is called after the hardware initialization.
        }

        public void PreResetHardware()
        {
            // This method is called before the hardware reset.
        }

        public void PostResetHardware()
        {
            // This method is called after the hardware reset.
        }

        public void PreSyncHardware()
        {
            // This method is called before the hardware synchronization.
        }

        public void PostSyncHardware()
        {
            // This method is called after the hardware synchronization.
        }

        public void PreExitConfiguration()
        {
            // This method is called before the configuration is exited.
        }

        public void PostExitConfiguration()
        {
            // This method is called after the configuration is exited.
        }

        public void PreStartAcquisition()
        {
            // This method is called immediately before the acquisition is started.
        }

        public void PostStartAcquisition()
        {
            // This method is called immediately after the acquisition is started.
        }

        public void PreStopAcquisition()
        {
            // This method is called immediately before the acquisition is stopped.
        }

        public void PostStopAcquisition()
        {
            // This method is called immediately after the acquisition is stopped.
        }

        // IMalNodeExtensionV2
        public void BuildCrossReference(IMalNode sourceNode, IMalChannelCrossReference channelCrossReference)
        {
        }

        // ICheckConfiguration...
        public void CheckConfiguration()
        {
            List<IMalNodeExtension> childExtensions = null;

            // Get the child extensions...
            childExtensions = MalNode.ChildExtensionList;
            // Children are checked before this node, so each system and packet clears and sets its
            // own statuses before the port conflicts are marked on the systems.
            if (childExtensions != null)
            {
                foreach (IMalNodeExtension childExtension in childExtensions)
                {
                    ICheckConfiguration childConfigurationExtension = childExtension as ICheckConfiguration;
                    // Call the child extension's check method...
                    if (childConfigurationExtension != null)
                    {
                        childConfigurationExtension.CheckConfiguration();
                    }
                }
            }

            // Check this mal node...
            VerifyNodeConfiguration();
        }

        // Helper methods...
        public List<int> GetUsedPortNumbers(object objectToBeSkipped)
        {
            int comPort = 0;
            List<int> usedPortNumbers = new List<int>();
            List<IMalNodeExtension> childExtensions = null;

            // Passing null as objectToBeSkipped skips nothing, because no child equals null;
            // duplicates then stay in the list.
            childExtensions = malNode.ChildExtensionList;
            if (childExtensions != null)
            {
                // The cast in foreach throws InvalidCastException if any child is not a
                // SystemSerial; only serial systems may sit below this node.
                foreach (SystemSerial childExtension in childExtensions)
                {
                    // The object which should be skipped (normally the object, which is to be checked) is to be skipped, i.e. its COM Port is not to be taken into account.
                    if (childExtension != objectToBeSkipped)
                    {
                        comPort = childExtension.ComPort;
                        usedPortNumbers.Add(comPort);
                    }
                }
            }

            return usedPortNumbers;
        }

        protected void ClearStatus()
        {
        }

        /// <summary>
        /// ClearStatus is empty here; port conflict statuses are cleared by each SystemSerial's own
        /// ClearStatus during the child checks.
        /// </summary>
        protected void VerifyNodeConfiguration()
        {
            ClearStatus();

            VerifyPortNumbers();
        }

        protected void VerifyPortNumbers()
        {
            int index = 0;
            int portNumber = 0;
            bool isDuplicate = false;
            bool isActive = false;
            IMalNode malNodeErrorReporting = null;
            SystemSerial serialSystem = null;
            List<int> usedPortNumbers = null;
            List<int> duplicatePortNumbers = new List<int>();
            List<uint> numberOfActiveSerialSystems = null;
            List<List<SystemSerial>> serialSystems = null;
            List<IMalNodeExtension> childExtensions = null;

            string errorMessageStatus = null;

            usedPortNumbers = GetUsedPortNumbers(null);
            usedPortNumbers.Sort();
            // After sorting, equal ports sit next to each other. Example: ports 3,1,3,3 sort to
            // 1,3,3,3 and yield the duplicate list {3} only once.
            for (index = 1; index < usedPortNumbers.Count; index++)
            {
                if ((usedPortNumbers[index - 1] == usedPortNumbers[index]) &&
                    !(duplicatePortNumbers.Contains(usedPortNumbers[index])))
                {
                    duplicatePortNumbers.Add(usedPortNumbers[index]);
                }
            }
            // Entries run parallel to duplicatePortNumbers: the same index holds the active count
            // and the systems that use that port.
            numberOfActiveSerialSystems = new List<uint>(duplicatePortNumbers.Count);
            serialSystems = new List<List<SystemSerial>>(duplicatePortNumbers.Count);
            for (index = 0; index < duplicatePortNumbers.Count; index++)
            {
                numberOfActiveSerialSystems.Add(0);
                serialSystems.Add(new List<SystemSerial>());
            }

            childExtensions = MalNode.ChildExtensionList ?? new List<IMalNodeExtension>();
            // Like GetUsedPortNumbers, this loop treats a null child list as empty; unlike it, it
            // uses a safe cast.
            foreach (IMalNodeExtension childExtension in childExtensions)
            {
                serialSystem = childExtension as SystemSerial;
                if (serialSystem != null)
                {
                    isActive = serialSystem.MalNode.Active;
                    portNumber = serialSystem.ComPort;
                    index = duplicatePortNumbers.IndexOf(portNumber);
                    if (index >= 0)
                    {
                        if (isActive)
                        {
                            ++numberOfActiveSerialSystems[index];
                        }
                        serialSystems[index].Add(serialSystem);
                    }
                }
            }
            for (index = 0; index < duplicatePortNumbers.Count; index++)
            {
                errorMessageStatus = string.Format(Serial.Configuration.Properties.Resources.ERROR_STATUS_PORT_NUMBER_CONFLICT, duplicatePortNumbers[index]);
                // A conflict is an error only when at least two active systems share the port.
                // Example: two active and one inactive on port 3 gives errors on the two and a
                // warning on the third; one active and one inactive gives warnings on both.
                isDuplicate = numberOfActiveSerialSystems[index] > 1;
                foreach (SystemSerial serialSystemToMark in serialSystems[index])
                {
                    if (serialSystemToMark != null)
                    {
                        malNodeErrorReporting = serialSystemToMark.MalNode;
                        if (isDuplicate && serialSystemToMark.MalNode.Active)
                        {
                            // The status code is SystemSerial's port conflict code, which
                            // ClearStatus in SystemSerial removes on the next check.
                            malNodeErrorReporting.AddStatusError(SystemSerial.STATUS_ERROR_PORT_NUMBER_CONFLICT, errorMessageStatus);
                        }
                        else
                        {
                            malNodeErrorReporting.AddStatusWarning(SystemSerial.STATUS_ERROR_PORT_NUMBER_CONFLICT, errorMessageStatus);
                        }
                    }
                }
            }
        }
    }
}
