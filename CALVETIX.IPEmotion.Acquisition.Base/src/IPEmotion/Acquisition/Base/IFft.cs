namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System;

    /// <summary>
    /// This interface allows to add a fft (Fast Fourier Transformation) to the workspace. 
    /// A fft has different features that are for example a window function, an FFT order and an output mode.
    /// A fft needs at least one linked channel as input and has at least one FFT spectrum as output
    /// </summary>
    public interface IFft
    {
        /// <summary>
        /// The new data analysis result event.
        /// </summary>
        event EventHandler DataPresent;
    }    
}
