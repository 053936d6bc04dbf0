using System;

namespace CALVETIX.IPEmotion.License
{
    /// <summary>
    /// Thrown when the configuration or the hardware goes beyond the licence.
    /// </summary>
    public class IPEmotionLicenseException : Exception
    {
        public IPEmotionLicenseException(string message)
            : base(message)
        {
        }
    }
}
