/*
 * Copies a UDS signal for merging and sets a Mixed flag for each addressing or string-parameter
 * property that differs from a compared signal.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedUdsSignal : ImportedUdsSignal
    {
        public ImportedMergedUdsSignal(ImportedUdsSignal sig) : base(sig)
        {
            // Unlike the SOME/IP merged types, no merged parent is built; the copy points to the
            // same parent object as the source, so Sender resolves to the same ECU.
            Parent = sig.Parent;
        }

        /// <summary>
        /// The direct casts require the argument to be an ImportedUdsSignal; any other type throws
        /// InvalidCastException. Flags are only set to true, never cleared, so across repeated
        /// comparisons a flag records whether any compared signal differed. For example, comparing
        /// Address 0x10 against 0x10 and then 0x20 leaves AddressMixed true after the second call.
        /// </summary>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);
            if (Address != ((ImportedUdsSignal)sig).Address)
            {
                AddressMixed = true;
            }
            if (AddressExt != ((ImportedUdsSignal)sig).AddressExt)
            {
                AddressExtMixed = true;
            }
            if (AddressType != ((ImportedUdsSignal)sig).AddressType)
            {
                AddressTypeMixed = true;
            }
            if (ReadService != ((ImportedUdsSignal)sig).ReadService)
            {
                ReadServiceMixed = true;
            }
            if (StringEncoding != ((ImportedUdsSignal)sig).StringEncoding)
            {
                StringEncodingMixed = true;
            }
            if (StringLengthInfo != ((ImportedUdsSignal)sig).StringLengthInfo)
            {
                StringLengthInfoMixed = true;
            }
            if (StringTermination != ((ImportedUdsSignal)sig).StringTermination)
            {
                StringTerminationMixed = true;
            }
            if (StringMinLength != ((ImportedUdsSignal)sig).StringMinLength)
            {
                StringMinLengthMixed = true;
            }
            if (StringMaxLength != ((ImportedUdsSignal)sig).StringMaxLength)
            {
                StringMaxLengthMixed = true;
            }
        }
    }
}
