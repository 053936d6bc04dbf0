/*
 * Represents several merged XCP signals as one. It starts as a copy of one signal with every mixed
 * flag false, then is compared against each other signal in turn. Any property that differs sets
 * its matching mixed flag. The flags are only ever set here, never cleared, so after all
 * comparisons they mark exactly the properties that are not uniform across the group.
 */
namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Imported merged Xcp implementation of signal.
    /// </summary>
    public class ImportedMergedXcpSignal : ImportedXcpSignal
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CALVETIX.Import.Handler.ImportedMergedXcpSignal"/> class.
        /// </summary>
        /// <param name='sig'>
        /// Signal
        /// </param>
        public ImportedMergedXcpSignal(ImportedXcpSignal sig)
            : base(sig)
        {
            // Going through the Parent setter also takes the protocol from the parent's parent and
            // caches the CAN, Ethernet, TcpFx and FlexRay views that the redirect properties read.
            base.Parent = sig.Parent;
        }

        /// <inheritdoc/>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            // The base comparison runs first and covers the inherited properties; only the
            // XCP-specific ones are checked below.
            base.CompareSignalProperties(sig);

            // Each cast expects an ImportedXcpSignal; passing any other ImportedSignalBase throws
            // InvalidCastException.
            if (Address != ((ImportedXcpSignal) sig).Address)
            {
                AddressMixed = true;
            }
            if (AddressExt != ((ImportedXcpSignal) sig).AddressExt)
            {
                AddressExtMixed = true;
            }
            if (TransmissionRate != ((ImportedXcpSignal) sig).TransmissionRate)
            {
                TransmissionRateMixed = true;
            }
            if (BitOperationMode != ((ImportedXcpSignal) sig).BitOperationMode)
            {
                BitOperationModeMixed = true;
            }
            if (ShiftCount != ((ImportedXcpSignal) sig).ShiftCount)
            {
                ShiftCountMixed = true;
            }
            if (SignExtend != ((ImportedXcpSignal) sig).SignExtend)
            {
                SignExtendMixed = true;
            }

            // If only one side has a characteristic description, the flag is set and the method
            // returns early, because the field-by-field check below would dereference the missing
            // one.
            if ((CharacteristicDescription != null) != (((ImportedXcpSignal)sig).CharacteristicDescription != null))
            {
                CharacteristicDescriptionMixed = true;   
                return;
            }

            // Both descriptions are present here, or both are null. One differing field is enough:
            // for example, ArraySizeX 4 against 8 sets the flag.
            if (CharacteristicDescription != null)
            {
                if (CharacteristicDescription.ArraySizeX != ((ImportedXcpSignal) sig).CharacteristicDescription.ArraySizeX ||
                    CharacteristicDescription.ArraySizeY != ((ImportedXcpSignal) sig).CharacteristicDescription.ArraySizeY ||
                    CharacteristicDescription.DataAddress != ((ImportedXcpSignal) sig).CharacteristicDescription.DataAddress ||
                    CharacteristicDescription.DataSize != ((ImportedXcpSignal) sig).CharacteristicDescription.DataSize ||
                    CharacteristicDescription.XAxisDataAddress != ((ImportedXcpSignal) sig).CharacteristicDescription.XAxisDataAddress ||
                    CharacteristicDescription.XAxisDataSize != ((ImportedXcpSignal) sig).CharacteristicDescription.XAxisDataSize ||
                    CharacteristicDescription.YAxisDataAddress != ((ImportedXcpSignal) sig).CharacteristicDescription.YAxisDataAddress ||
                    CharacteristicDescription.YAxisDataSize != ((ImportedXcpSignal) sig).CharacteristicDescription.YAxisDataSize ||
                    CharacteristicDescription.LowerLimit != ((ImportedXcpSignal) sig).CharacteristicDescription.LowerLimit ||
                    CharacteristicDescription.UpperLimit != ((ImportedXcpSignal) sig).CharacteristicDescription.UpperLimit ||
                    CharacteristicDescription.CalibrationAccess !=
                    ((ImportedXcpSignal) sig).CharacteristicDescription.CalibrationAccess)
                    CharacteristicDescriptionMixed = true;
            }
        }
    }
}
