/*
 * Abstract base for KWP signals that stores a memory address, an address extension and
 * bit-operation settings, and pairs several of them with a flag whose name ends in Mixed.
 */
namespace CALVETIX.Import.Handler
{
    using System.Diagnostics.CodeAnalysis;

    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;


    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public abstract class ImportedKwpSignal : ImportedArraySignal, IKwpOnCanSignal
    {
        protected ImportedKwpSignal(bool s, string n, string k, string d) : base(s, n, k, d)
        {
            // New signals start at address and extension 0, with no bit operation, no shift, no
            // sign extension and every Mixed flag false.
            Address = 0;
            AddressExt = 0;
            AddressExtMixed = false;
            AddressMixed = false;
            BitOperationMode = BitOperationMode.NoOperation;
            ShiftCount = 0;
            SignExtend = false;
            SignExtendMixed = false;
            ShiftCountMixed = false;
            BitOperationModeMixed = false;
        }

        public bool AddressMixed { get; set; }

        /// <summary>
        /// Unlike the other Mixed flags, this one is internal, so code outside this assembly cannot
        /// read or set it.
        /// </summary>
        internal bool AddressExtMixed { get; set; }

        public bool BitOperationModeMixed { get; set; }

        public bool ShiftCountMixed { get; set; }

        public bool SignExtendMixed { get; set; }

        /// <summary>
        /// Copies values and resets every Mixed flag for a fresh comparison.
        /// </summary>
        protected internal ImportedKwpSignal(ImportedKwpSignal sig) :
            base(sig)
        {
            Address = sig.Address;
            AddressExt = sig.AddressExt;
            AddressExtMixed = false;
            AddressMixed = false;
            BitOperationMode = sig.BitOperationMode;
            ShiftCount = sig.ShiftCount;
            SignExtend = sig.SignExtend;
            SignExtendMixed = false;
            ShiftCountMixed = false;
            BitOperationModeMixed = false;
        }

        /// <summary>
        /// This auto-property overrides the base member, so the address is stored in this class's
        /// own backing field.
        /// </summary>
        public override uint Address { get; set; }

        /// <summary>
        /// AddressExt is a signed int while Address and ShiftCount are uint, so a negative
        /// extension is accepted.
        /// </summary>
        public int AddressExt { get; set; }

        public BitOperationMode BitOperationMode { get; set; }

        public uint ShiftCount { get; set; }

        public bool SignExtend { get; set; }
    }
}
