namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay factory implementation.
    /// </summary>
    public class FlexRayFactory : IFibexFactory
    {
        #region IFibexFactory Members

        /// <summary>
        /// Creates the project.
        /// </summary>
        /// <returns></returns>
        public FibexProject CreateProject()
        {
            return new FibexProject();
        }

        /// <summary>
        /// Creates the cluster.
        /// </summary>
        /// <returns></returns>
        public FibexCluster CreateCluster()
        {
            // The reader gets the FlexRay subtype here, so later casts to FlexRayCluster work only
            // for clusters created through this factory.
            return new FlexRayCluster();
        }

        /// <summary>
        /// Creates the channel.
        /// </summary>
        /// <returns></returns>
        public FibexChannel CreateChannel()
        {
            // FlexRayImport.FibexMessageMap casts every channel to FlexRayChannel in its foreach,
            // so a channel of any other type would throw there.
            return new FlexRayChannel();
        }

        /// <summary>
        /// Creates the frame triggering.
        /// </summary>
        /// <returns></returns>
        public FibexFrameTriggering CreateFrameTriggering()
        {
            // FibexMessageMap likewise casts every frame triggering to this subtype.
            return new FlexRayFrameTriggering();
        }

        /// <summary>
        /// Creates the pdu triggering.
        /// </summary>
        /// <returns></returns>
        public FibexPduTriggering CreatePduTriggering()
        {
            return new FlexRayPduTriggering();
        }

        /// <summary>
        /// Creates the ecu.
        /// </summary>
        /// <returns></returns>
        public FibexEcu CreateEcu()
        {
            // FlexRayCluster.SetRefs casts every ECU to FlexRayEcu and every controller to
            // FlexRayController, so this method and CreateController must keep returning these
            // subtypes.
            return new FlexRayEcu();
        }

        /// <summary>
        /// Creates the pdu.
        /// </summary>
        /// <returns></returns>
        public FibexPdu CreatePdu()
        {
            return new FlexRayPdu();
        }

        /// <summary>
        /// Creates the pdu instance.
        /// </summary>
        /// <returns></returns>
        public FibexPduInstance CreatePduInstance()
        {
            return new FlexRayPduInstance();
        }

        /// <summary>
        /// Creates the controller.
        /// </summary>
        /// <returns></returns>
        public FibexController CreateController()
        {
            return new FlexRayController();
        }

        /// <summary>
        /// Creates the frame.
        /// </summary>
        /// <returns></returns>
        public FibexFrame CreateFrame()
        {
            return new FlexRayFrame();
        }

        /// <summary>
        /// Creates the signal instance.
        /// </summary>
        /// <returns></returns>
        public FibexSignalInstance CreateSignalInstance()
        {
            return new FlexRaySignalInstance();
        }

        /// <summary>
        /// Creates the signal.
        /// </summary>
        /// <returns></returns>
        public FibexSignal CreateSignal()
        {
            return new FlexRaySignal();
        }

        /// <summary>
        /// Creates the unit.
        /// </summary>
        /// <returns></returns>
        public FibexUnit CreateUnit()
        {
            return new FibexUnit();
        }

        /// <summary>
        /// Creates the coding.
        /// </summary>
        /// <returns></returns>
        public FibexCoding CreateCoding()
        {
            return new FibexCoding();
        }

        /// <summary>
        /// Creates the signal group.
        /// </summary>
        /// <returns></returns>
        public FibexSignalGroup CreateSignalGroup()
        {
            return new FibexSignalGroup();
        }

        /// <summary>
        /// Create the ordered signal.
        /// </summary>
        /// <returns></returns>
        public FibexOrderedSignal CreateOrderedSignal()
        {
            return new FibexOrderedSignal();
        }

        #endregion
    }
}
