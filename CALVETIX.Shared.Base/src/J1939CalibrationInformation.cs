/*
 * Holds a J1939 calibration verification number and the raw calibration identifier bytes, and
 * exposes the identifier as ASCII text.
 */
namespace CALVETIX.Shared.Base
{
    using System.Text;

    public class J1939CalibrationInformation : IJ1939CalibrationInformation
    {
        public J1939CalibrationInformation(uint verificationNumber, byte[] calibrationId)
        {
            this.CalibrationVerificationNumber = verificationNumber;
            this.CalibrationId = calibrationId;
        }

        public uint CalibrationVerificationNumber { get; }

        public byte[] CalibrationId { get; }

        public string CalibrationIdString
        {
            get
            {
                // Reads up to 16 bytes, stopping at the first zero. CalibrationId must be non-null
                // and hold 16 bytes unless a zero comes earlier. A leading zero gives an empty
                // string.
                int i = 0;
                for (; i < 16 && this.CalibrationId[i] != 0; i++)
                {
                }

                ASCIIEncoding ascii = new ASCIIEncoding();

                if (i <= 0)
                {
                    return string.Empty;
                }

                return ascii.GetString(this.CalibrationId, 0, i);
            }
        }
    }
}
