/*
 * Holds one lamp's two-bit on/off and flash fields. Derives a packed code and a display status
 * from them.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939Lamp : IJ1939Lamp
    {
        public J1939Lamp(byte status, byte flashStatus, string name)
        {
            StatusValue = status;
            FlashStatusValue = flashStatus;
            Name = name;
        }

        public string Name { get; }


        public byte StatusValue { get; }

        public byte FlashStatusValue { get; }

        /// <summary>
        /// Packs both fields into four bits; status 1 and flash 3 give (1 &lt;&lt; 2) + 3 = 7.
        /// </summary>
        public byte CompleteStatus => (byte) ((StatusValue << 2) + FlashStatusValue);


        public J1939LampStatus Status
        {
            get
            {
                // Only a status field of 1 counts as lit. Flash values 0, 1 and 3 then give slow
                // flash, fast flash and steady on, while flash 2 falls through to Off.
                if (StatusValue != 1) return J1939LampStatus.Off;
                // SLOW FLASH
                if (FlashStatusValue == 0) return J1939LampStatus.SlowFlash;
                // FAST FLASH
                if (FlashStatusValue == 1) return J1939LampStatus.FastFlash;
                // ON CASE
                if (FlashStatusValue == 3) return J1939LampStatus.On;
                return J1939LampStatus.Off;
            }
        }
    }
}
