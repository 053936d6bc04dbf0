namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Importer view of a J1939 message, with comment and cycle data and the ability to move
    /// signals.
    /// </summary>
    public interface IJ1939MessageImporter : IJ1939Message
    {
        string Comment
        {
            get;
            set;
        }

        /// <summary>
        /// cycle time in s, default is 0.0s which mean no trasmission.
        /// </summary>
        double CycleTime
        {
            // A value of 0.0, the default, means the message is not transmitted.
            get;
            set;
        }

        bool Cyclic
        {
            get;
            set;
        }

        /// <summary>
        /// Moves a signal from this message into the destination message.
        /// </summary>
        void MoveSignalToMessage(IJ1939Signal j1939Signal, IJ1939Message destinationMessage);
    }
}
