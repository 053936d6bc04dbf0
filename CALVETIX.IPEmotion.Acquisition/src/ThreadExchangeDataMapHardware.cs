/*
 * Carries an acquisition configuration for hardware mapping, along with the inherited result and
 * mode.
 */
namespace CALVETIX.IPEmotion.Acquisition
{
    public class ThreadExchangeDataMapHardware : ThreadExchangeData
    {
        public Model.AcquisitionConfiguration MappingConfiguration
        {
            get;
            set;
        }
    }
}
