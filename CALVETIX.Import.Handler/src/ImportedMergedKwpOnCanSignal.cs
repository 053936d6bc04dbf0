/*
 * Builds a merged KWP-on-CAN signal by copying the first signal and re-attaching its parent.
 * CompareSignalProperties, called with each further signal, raises the Mixed flag of each of five
 * inherited fields (address, address extension, bit operation mode, shift count, sign extension)
 * that differs. Flags are only ever set to true.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Merged")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedMergedKwpOnCanSignal : ImportedKwpOnCanSignal
    {
        public ImportedMergedKwpOnCanSignal(ImportedKwpOnCanSignal sig) :
            base(sig)
        {
            // ImportedKwpOnCanSignal's Parent setter casts the parent itself, not the grandparent,
            // to the protocol. Re-assigning it here makes the protocol-backed getters work on the
            // copy.
            Parent = sig.Parent;
        }

        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);

            // The argument must be an ImportedKwpOnCanSignal, or the casts throw
            // InvalidCastException.
            if (Address != ((ImportedKwpOnCanSignal)sig).Address)
            {
                AddressMixed = true;
            }

            if (AddressExt != ((ImportedKwpOnCanSignal)sig).AddressExt)
            {
                AddressExtMixed = true;
            }

            if (BitOperationMode != ((ImportedKwpOnCanSignal)sig).BitOperationMode)
            {
                BitOperationModeMixed = true;
            }

            if (ShiftCount != ((ImportedKwpOnCanSignal)sig).ShiftCount)
            {
                ShiftCountMixed = true;
            }

            if (SignExtend != ((ImportedKwpOnCanSignal)sig).SignExtend)
            {
                SignExtendMixed = true;
            }
        }
    }
}
