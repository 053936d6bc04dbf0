using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Represents a standard dlt protocol (see. autosar standard)
	/// </summary>
	public interface IDltProtocol : IProtocol, ISignalList
    {
        /// <summary>
        /// This string is used in the ecu_id field in the dlt header. 
        /// If this value is not set the field is set to zero = '\0'.
        /// </summary>
        string EcuId { get; set; }

        /// <summary>
        /// attribute is used for RECEIVE settings, to describe what kind of log messages are debloped. 
        /// It will be set on the dlt server side as well to configure dlt message filter.
        /// </summary>
        DltMessageLogLevelType LogLevel { get; set; }

        /// <summary>
        /// attribute is used for RECEIVE settings, to describe choose (filter) out specific messages. 
        /// It will be set on the dlt server side as well to configure dlt log level filter.
        /// </summary>
        bool TraceStatus { get; set; }

        /// <summary>
        /// generic parameter object collection, deriving from base class
        /// </summary>
        IParamObjectList MessageList { get; }

        /// <summary>
        /// Adding a message for the dlt protocol
        /// </summary>
        /// <param name="message"></param>
        void AddMessage(IDltMessage message);

        /// <summary>
        /// Removing a dlt message from the dlt protocol
        /// </summary>
        /// <param name="message"></param>
        void RemoveMessage(IDltMessage message);
    }
}
