namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System.Collections.Generic;

    /// <summary>
    /// This interface allows to add an FFT spectrum to the workspace.
    /// 
    /// An FFT can have a FFT spectrum.
    /// </summary>
    public interface IFftSpectrum
    {
        /// <summary>
        /// Reads data of a FFT
        /// </summary>
        /// <param name="ydata">Amplitude data array</param>
        void ReadData(IList<double> ydata);
    }
}
