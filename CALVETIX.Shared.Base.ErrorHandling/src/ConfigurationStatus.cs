using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>The configuration status of one object: its list of status entries.</summary>
    public class ConfigurationStatus
    {
        private readonly ObjectStatusInfoList statusList = new ObjectStatusInfoList();

        public ObjectStatusInfoList StatusList
        {
            get { return statusList; }
        }

        /// <summary>The most severe type in the list; STATUS_OK when it is empty.</summary>
        public StatusType StatusType
        {
            get
            {
                StatusType type = StatusType.STATUS_OK;
                foreach (ObjectStatusInfo info in statusList)
                {
                    if (info.StatusType > type)
                    {
                        type = info.StatusType;
                    }
                }
                return type;
            }
        }

        public void AddStatus(ObjectStatusInfo statusInfo)
        {
            statusList.AddStatus(statusInfo);
        }

        /// <summary>Replaces the entry with the same id, or adds it; null clears the list.</summary>
        public void SetStatus(ObjectStatusInfo statusInfo)
        {
            if (statusInfo == null)
            {
                statusList.Clear();
                return;
            }
            statusList.RemoveStatus(statusInfo.StatusId);
            statusList.AddStatus(statusInfo);
        }

        public bool ContainsStatus(int statusId)
        {
            return statusList.ContainsStatus(statusId);
        }

        /// <summary>
        /// Replaces the entry with the same id, or adds it; false when an equal entry was already
        /// there, so nothing changed.
        /// </summary>
        public bool SetOrAddStatus(ObjectStatusInfo statusInfo)
        {
            ObjectStatusInfo old = statusList.Find(info => info.StatusId == statusInfo.StatusId);
            if (old != null && old.StatusType == statusInfo.StatusType && old.StateInformation == statusInfo.StateInformation)
                return false;
            SetStatus(statusInfo);
            return true;
        }

        public bool RemoveStatus(int statusId)
        {
            return statusList.RemoveStatus(statusId);
        }

        public void RemoveInformations()
        {
            statusList.RemoveInformations();
        }
    }
}
