using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// A status of an object: its type, source, text, id (or group) and time stamp.
    /// </summary>
    public class ObjectStatusInfo
    {
        public ObjectStatusInfo(StatusType type, String source, String info) : this(type, source, info, 0, DateTime.Now, null) { }

        public ObjectStatusInfo(StatusType type, String source, String info, Int32 statusId) : this(type, source, info, statusId, DateTime.Now, null) { }

        public ObjectStatusInfo(StatusType type, String source, String info, Object sourceObject) : this(type, source, info, 0, DateTime.Now, sourceObject) { }

        public ObjectStatusInfo(StatusType type, String source, String info, Int32 statusId, Object sourceObject) : this(type, source, info, statusId, DateTime.Now, sourceObject) { }

        public ObjectStatusInfo(StatusType type, String source, String info, Int32 statusId, DateTime time) : this(type, source, info, statusId, time, null) { }

        public ObjectStatusInfo(StatusType type, String source, String info, Int32 statusId, DateTime time, Object sourceObject)
        {
            StatusType = type;
            Source = source;
            StateInformation = info;
            StatusId = statusId;
            TimeStamp = time;
            SourceObject = sourceObject;
        }

        public StatusType StatusType { get; private set; }

        public String Source { get; private set; }

        public String StateInformation { get; private set; }

        public Int32 StatusId { get; private set; }

        public DateTime TimeStamp { get; private set; }

        public Object SourceObject { get; private set; }
    }
}
