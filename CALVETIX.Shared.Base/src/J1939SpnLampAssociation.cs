/*
 * Immutable pairing of one trouble code with the four lamp states reported in the same message
 * block.
 */
namespace CALVETIX.Shared.Base
{
    public class J1939SpnLampAssociation : IJ1939SpnLampAssociation
    {
        /// <summary>
        /// Parameter order is MIL, red stop, amber warning, protect, and the DM31 parser passes its
        /// lamps in that order.
        /// </summary>
        public J1939SpnLampAssociation(IJ1939DiagnosticTroubleCode troubleCode, IJ1939Lamp malfunctionIndicatorLamp, IJ1939Lamp redStopLamp,
            IJ1939Lamp amberWarningLamp, IJ1939Lamp protectLamp)
        {
            TroubleCode = troubleCode;
            MalfunctionIndicatorLamp = malfunctionIndicatorLamp;
            RedStopLamp = redStopLamp;
            AmberWarningLamp = amberWarningLamp;
            ProtectLamp = protectLamp;
        }

        public IJ1939DiagnosticTroubleCode TroubleCode { get; }

        public IJ1939Lamp MalfunctionIndicatorLamp { get; }

        public IJ1939Lamp RedStopLamp { get; }

        public IJ1939Lamp AmberWarningLamp { get; }

        public IJ1939Lamp ProtectLamp { get; }
    }
}
