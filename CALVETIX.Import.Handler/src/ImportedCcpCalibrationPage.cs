/*
 * Calibration page for CCP signals. Adding and removing pass straight to the inherited child list;
 * the second boolean of each call is accepted and does not change what happens.
 */
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    internal class ImportedCcpCalibrationPage : ImportedCalibrationPage, ICcpCalibrationPage
    {
        #region Operations
        public void AddSignal(ICcpSignal characteristic, bool signalAlreadyExists)
        {
            AddChild(characteristic);
        }

        public void RemoveSignal(ICcpSignal characteristic, bool signalWillBeReused)
        {
            RemoveChild(characteristic);
        }
        #endregion
    }
}
