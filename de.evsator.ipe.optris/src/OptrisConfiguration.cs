/*
 * Implements the configuration extension interface with no behaviour of its own: every lifecycle,
 * hardware and acquisition hook has an empty body. The only state is the node held by the MalNode
 * property, which is stored and returned unchanged.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace de.evsator.ipe.optris
{
    public class OptrisConfiguration : IMalConfigurationExtensionV2
    {

        /// <summary>
        /// Only the MalNode setter writes this field and no hook reads it, so it stays null until a
        /// value is assigned.
        /// </summary>
        IMalNode malNode;

        public void InitAfterUserCreate()
        {
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        public IMalNode MalNode
        {
            get
            {
                return malNode;
            }
            set
            {
                malNode = value;
            }
        }

        /// <summary>
        /// Each Pre/Post hook pair from here on is empty, so calling them in any order leaves this
        /// object unchanged.
        /// </summary>
        public void PreDetectHardware()
        {
        }

        public void PostDetectHardware()
        {
        }

        public void PreInitHardware()
        {
        }

        public void PostInitHardware()
        {
        }

        public void PreResetHardware()
        {
        }

        public void PostResetHardware()
        {
        }

        public void PreSyncHardware()
        {
        }

        public void PostSyncHardware()
        {
        }

        public void PreExitConfiguration()
        {
        }

        public void PostExitConfiguration()
        {
        }

        public void PreStartAcquisition()
        {
        }

        public void PostStartAcquisition()
        {
        }

        public void PreStopAcquisition()
        {
        }

        public void PostStopAcquisition()
        {
        }
    }
}
