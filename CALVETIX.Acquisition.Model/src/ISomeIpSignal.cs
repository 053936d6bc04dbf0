namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// SOME/IP signal tied to its message by ID.
    /// </summary>
    public interface ISomeIpSignal : IImportedSignal
    {
        /// <summary>
        /// Service id and method id as one value
        /// </summary>
        uint MessageID
        {
            // Same combined service and method value as ISomeIpMessageHeader.MessageId.
            get; 
            set;
        }
    }
}
