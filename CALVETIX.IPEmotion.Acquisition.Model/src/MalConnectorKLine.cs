namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.Shared.Model;

    ///<summary>
    ///The Class collects all attributes of a K-Line-Connector in the IPEmotion Hardwaremodel
    ///</summary>
    public class MalConnectorKLine : MalConnectorBus
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MalConnectorKLine"/> class.
        /// </summary>
        public MalConnectorKLine()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MalConnectorKLine"/> class.
        /// </summary>
        /// <param name="idServer">The id server.</param>
        public MalConnectorKLine(IDServer idServer) : base(idServer)
        {
        }

        #endregion
    }
}
