/*
 * Builds a merged GMLAN signal by copying the first signal and re-attaching its parent so the
 * protocol is cached again. CompareSignalProperties is then called with each further signal, and
 * it raises a Mixed flag for every addressing field that differs. Flags are only ever set to true,
 * so a field stays marked mixed once any compared signal disagrees.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;


    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Merged")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedMergedGmLanSignal : ImportedGmLanSignal
    {
        public ImportedMergedGmLanSignal(ImportedGmLanSignal sig) :
            base(sig)
        {
            // Assigning Parent runs the setter, which caches the protocol from the grandparent.
            // The copy constructor does not carry the protocol over.
            Parent = sig.Parent;
        }

        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            // The argument must be an ImportedGmLanSignal. The casts below throw
            // InvalidCastException for any other type.
            base.CompareSignalProperties(sig);

            if (Address != ((ImportedGmLanSignal)sig).Address)
            {
                AddressMixed = true;
            }

            if (AddressExt != ((ImportedGmLanSignal)sig).AddressExt)
            {
                AddressExtMixed = true;
            }

            if (IsEmptySlot != ((ImportedGmLanSignal)sig).IsEmptySlot)
            {
                IsEmptySlotMixed = true;
            }

            if (Size != ((ImportedGmLanSignal)sig).Size)
            {
                SizeMixed = true;
            }

            if (JobMode != ((ImportedGmLanSignal)sig).JobMode)
            {
                JobModeMixed = true;
            }

            if (DPID != ((ImportedGmLanSignal)sig).DPID)
            {
                DPIDMixed = true;
            }

            if (DPIDStartByte != ((ImportedGmLanSignal)sig).DPIDStartByte)
            {
                DPIDStartByteMixed = true;
            }

            if (PID != ((ImportedGmLanSignal)sig).PID)
            {
                PIDMixed = true;
            }
        }
    }
}
