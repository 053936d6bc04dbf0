/*
 * Merged CCP signal: a copy of a source signal placed under the same parent. It is then compared
 * with further signals, raising the address, extension, bit-operation, shift and sign-extend Mixed
 * flags when they differ.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedCcpSignal : ImportedCcpSignal
    {
        #region Public-methods
        /// <summary>
        /// sig must be an ImportedCcpSignal or the casts throw. The flags here are only ever
        /// raised, never reset.
        /// </summary>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);

            if (Address != ((ImportedCcpSignal)sig).Address)
            {
                AddressMixed = true;
            }

            if (AddressExt != ((ImportedCcpSignal)sig).AddressExt)
            {
                AddressExtMixed = true;
            }

            if (BitOperationMode != ((ImportedCcpSignal)sig).BitOperationMode)
            {
                BitOperationModeMixed = true;
            }

            if (ShiftCount != ((ImportedCcpSignal)sig).ShiftCount)
            {
                ShiftCountMixed = true;
            }

            if (SignExtend != ((ImportedCcpSignal)sig).SignExtend)
            {
                SignExtendMixed = true;
            }
        }
        #endregion

        #region constructor/destructor
        public ImportedMergedCcpSignal(ImportedCcpSignal sig)
            : base(sig)
        {    
            // Reusing the source's parent makes the Parent setter cache the same CCP protocol, so
            // the protocol-backed getters work on the copy.
            Parent = sig.Parent;
        }          
        #endregion

    }    
}
