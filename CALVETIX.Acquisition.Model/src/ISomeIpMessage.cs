using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents a message within some ip
    /// </summary>
    public interface ISomeIpMessage : IParamObject, ISignalList, ISomeIpMessageHeader
    {
        /// <summary>
        /// Definition of the parameter list
        /// </summary>
	    ISomeIpMessageDefinition MessageDefinition
        {
            // Read-only, so the parameter layout is fixed for the message.
            get;
        }

        /// <summary>
        /// Adds a signal to this message
        /// </summary>
        /// <param name="signal">signal to add</param>
        void AddSignal(ISomeIpSignal signal);

        /// <summary>
        /// Remove signal from this message
        /// </summary>
        /// <param name="signal">signal to remove</param>
        void RemoveSignal(ISomeIpSignal signal);
    }
}
