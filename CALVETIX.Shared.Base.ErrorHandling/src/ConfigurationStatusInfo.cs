using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Represents an object status information with configuration status.
    /// This class is completly derived from <see cref="ObjectStatusInfo">ObjectStatusInfo</see>.
    /// </summary>
    public class ConfigurationStatusInfo : ObjectStatusInfo
    {
        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        public ConfigurationStatusInfo(StatusType type, String source, String info) : base(type, source, info) { }

        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object with status type configuration.
        /// </summary>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        public ConfigurationStatusInfo(String source, String info) : base(StatusType.STATUS_CONFIGURATION, source, info) { }

        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="statusId">Id or group of the status info</param>
        public ConfigurationStatusInfo(StatusType type, String source, String info, Int32 statusId) : base(type, source, info, statusId) { }

        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="sourceObject">Additional object as source</param>
        public ConfigurationStatusInfo(StatusType type, String source, String info, Object sourceObject) : base(type, source, info, sourceObject) { }

        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object with status type configuration.
        /// </summary>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="sourceObject">Additional object as source</param>
        public ConfigurationStatusInfo(String source, String info, Object sourceObject) : base(StatusType.STATUS_CONFIGURATION, source, info, sourceObject) { }

        /// <summary>
        /// Creates a new <see cref="ConfigurationStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="statusId">Id or group of the status info</param>
        /// <param name="sourceObject">Additional object as source</param>
        public ConfigurationStatusInfo(StatusType type, String source, String info, Int32 statusId, Object sourceObject) : base(type, source, info, statusId, sourceObject) { }
    }
}
