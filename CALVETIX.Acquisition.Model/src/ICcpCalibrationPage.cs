namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class represents a CCP/XCP calibration page.
    /// </summary>
    public interface ICcpCalibrationPage : ICalibrationPage
    {
        /// <summary>
        /// Adds a CCP signal.
        /// </summary>
        /// <param name="sig">the CCP signal to add</param>
        /// <param name="signalAlreadyExists">true if this ccp signal is already beeing referenced by some other page</param>
        void AddSignal(ICcpSignal sig, bool signalAlreadyExists);

        /// <summary>
        /// Removes a CCP signal.
        /// </summary>
        /// <param name="sig">the signal to remove</param>
        /// <param name="signalWillBeReused">true if this ccp signal will be used by another page, false otherwise</param>
        void RemoveSignal(ICcpSignal sig, bool signalWillBeReused);
    }
}
