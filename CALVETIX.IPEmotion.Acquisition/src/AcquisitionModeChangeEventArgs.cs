using System;

using CALVETIX.IPEmotion.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
	/// <summary>
	/// Passes the old and new acquisition mode to listeners of a mode change.
	/// </summary>
	public class AcquisitionModeChangeEventArgs : EventArgs
	{
		/// <summary>
		/// ACQUISITION_MODE_UNDEFINED (0xffff) is outside the mode values set elsewhere and marks a mode that was never set.
		/// </summary>
		private AcquisitionMode newMode = AcquisitionMode.ACQUISITION_MODE_UNDEFINED;
		private AcquisitionMode oldMode = AcquisitionMode.ACQUISITION_MODE_UNDEFINED;

		public AcquisitionModeChangeEventArgs(AcquisitionMode modeNew, AcquisitionMode modeOld)
		{
			newMode = modeNew;
			oldMode = modeOld;
		}

        /// <summary>
        /// Settable, so a handler can change the mode reported onward.
        /// </summary>
        public AcquisitionMode NewMode
        {
            get { return newMode; }
            set { newMode = value; }
        }

        public AcquisitionMode OldMode
        {
			get { return oldMode; }
		}
	}
}
