/*
 * Creates FIBEX element objects for any code that works through IFibexFactory. Each Create method
 * calls the parameterless constructor of one FIBEX element class and returns that new instance, so
 * nothing is shared between calls or between the returned objects.
 */
namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// No method sets a property, so callers fill every returned object themselves, and two calls
    /// to the same method always give two distinct objects.
    /// </summary>
    public class FibexFactory : IFibexFactory
    {
        public FibexProject CreateProject()
        {
            return new FibexProject();
        }

        public FibexCluster CreateCluster()
        {
            return new FibexCluster();
        }

        public FibexChannel CreateChannel()
        {
            return new FibexChannel();
        }

        public FibexFrameTriggering CreateFrameTriggering()
        {
            return new FibexFrameTriggering();
        }

        public FibexPduTriggering CreatePduTriggering()
        {
            return new FibexPduTriggering();
        }

        public FibexEcu CreateEcu()
        {
            return new FibexEcu();
        }

        public FibexPdu CreatePdu()
        {
            return new FibexPdu();
        }

        public FibexPduInstance CreatePduInstance()
        {
            return new FibexPduInstance();
        }

        public FibexController CreateController()
        {
            return new FibexController();
        }

        /// <summary>
        /// Returns a plain FibexFrame, not the FlexRayFrame subclass; FibexImporter skips any
        /// triggering whose frame is not a FlexRayFrame.
        /// </summary>
        public FibexFrame CreateFrame()
        {
            return new FibexFrame();
        }

        public FibexSignalInstance CreateSignalInstance()
        {
            return new FibexSignalInstance();
        }

        public FibexSignal CreateSignal()
        {
            return new FibexSignal();
        }

        public FibexUnit CreateUnit()
        {
            return new FibexUnit();
        }

        public FibexCoding CreateCoding()
        {
            return new FibexCoding();
        }

        public FibexSignalGroup CreateSignalGroup()
        {
            return new FibexSignalGroup();
        }

        public FibexOrderedSignal CreateOrderedSignal()
        {
            return new FibexOrderedSignal();
        }
    }
}
