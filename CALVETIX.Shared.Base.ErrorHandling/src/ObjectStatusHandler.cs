using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Collects the status entries of the program, newest first: configuration status and
    /// hardware status (one entry per object id).
    /// </summary>
    public static class ObjectStatusHandler
    {
        private static readonly ObjectStatusInfoList configurationStatusList = new ObjectStatusInfoList();
        private static readonly ObjectStatusInfoList hardwareStatusList = new ObjectStatusInfoList();

        public static ObjectStatusInfoList ConfigurationStatusList
        {
            get { return configurationStatusList; }
        }

        public static ObjectStatusInfoList HardwareStatusList
        {
            get { return hardwareStatusList; }
        }

        public static void AddConfigurationStatusInfo(ConfigurationStatusInfo statusInfo)
        {
            configurationStatusList.AddStatusMessageByTime(statusInfo);
        }

        /// <summary>Adds the entries of status whose type is at most statusLevel.</summary>
        public static void AddConfigurationStatus(ConfigurationStatus status, StatusType statusLevel)
        {
            foreach (ObjectStatusInfo info in status.StatusList)
            {
                if (info.StatusType <= statusLevel)
                {
                    configurationStatusList.AddStatusMessageByTime(info);
                }
            }
        }

        /// <summary>Replaces the hardware status of the same object id.</summary>
        public static void SetHardwareStatus(HardwareStatusInfo statusInfo)
        {
            hardwareStatusList.RemoveStatus(statusInfo.StatusId);
            hardwareStatusList.AddStatusMessageByTime(statusInfo);
        }
    }
}
