using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// Represents an object status information with hardware status.
    /// This class is completly derived from <see cref="ObjectStatusInfo">ObjectStatusInfo</see>.
    /// </summary>
    public class HardwareStatusInfo : ObjectStatusInfo
    {
        /// <summary>
        /// Creates a new <see cref="HardwareStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="objectId">Object id of the specific object</param>
        public HardwareStatusInfo(StatusType type, String source, String info, Int32 objectId) : base(type, source, info, objectId) { }

        /// <summary>
        /// Creates a new <see cref="HardwareStatusInfo"/> object with a certain time stamp.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="objectId">Object id of the specific object</param>
        /// <param name="time">Time stamp of the status info</param>
        public HardwareStatusInfo(StatusType type, String source, String info, Int32 objectId, DateTime time) : base(type, source, info, objectId, time) { }

        /// <summary>
        /// Creates a new <see cref="HardwareStatusInfo"/> object.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="objectId">Object id of the specific object</param>
        /// <param name="sourceObject">Additional object as source</param>
        public HardwareStatusInfo(StatusType type, String source, String info, Int32 objectId, Object sourceObject) : base(type, source, info, objectId, sourceObject) { }

        /// <summary>
        /// Creates a new <see cref="HardwareStatusInfo"/> object with a certain time stamp.
        /// </summary>
        /// <param name="type">Type of the status info</param>
        /// <param name="source">Source of the status info</param>
        /// <param name="info">Information of the status info</param>
        /// <param name="objectId">Object id of the specific object</param>
        /// <param name="time">Time stamp of the status info</param>
        /// <param name="sourceObject">Additional object as source</param>
        public HardwareStatusInfo(StatusType type, String source, String info, Int32 objectId, DateTime time, Object sourceObject) : base(type, source, info, objectId, time, sourceObject) { }
    }
}
