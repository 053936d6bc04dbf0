/*
 * Copies a SOME/IP signal into a merged signal and marks which properties differ from other
 * signals compared against it. Construction builds a new chain of ancestors above the copy: merged
 * message, merged transport layer, merged protocol and ECU. CompareSignalProperties then walks
 * both signals' ancestor chains and asks each level of this chain to compare itself with the
 * matching level of the other signal.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedSomeIpSignal : ImportedSomeIpSignal
    {
        public ImportedMergedSomeIpSignal(ImportedSomeIpSignal sig) : base(sig)
        {
            ImportedSomeIpMessage msg = sig.Parent as ImportedSomeIpMessage;
            if (msg != null)
            {
                // Constructing the merged message starts the chain of constructors that also
                // builds the merged transport layer, protocol and ECU.
                ImportedMergedSomeIpMessage newParent = new ImportedMergedSomeIpMessage(msg);
                Parent = newParent;
            }
        }

        /// <summary>
        /// The argument must be an ImportedSomeIpSignal, because the direct casts below throw
        /// InvalidCastException for any other signal type. Mixed flags are only ever set to true
        /// here, so after comparing against several signals a flag stays set once any one differed.
        /// For example, with Timeout values 10, 10 and 20, TimeoutMixed becomes true at the third
        /// comparison and stays true.
        /// </summary>
        public override void CompareSignalProperties(ImportedSignalBase sig)
        {
            base.CompareSignalProperties(sig);
            if (Timeout != ((ImportedSomeIpSignal)sig).Timeout)
            {
                TimeoutMixed = true;
            }
            if (Cyclic != ((ImportedSomeIpSignal)sig).Cyclic)
            {
                CyclicMixed = true;
            }
            if (MessageId != ((ImportedSomeIpSignal)sig).MessageId)
            {
                MessageIdMixed = true;
            }

            // Without a message parent on this side there is no chain to walk, so the ancestor
            // comparisons are skipped entirely.
            ImportedSomeIpMessage thisMsg = Parent as ImportedSomeIpMessage;
            if (thisMsg == null)
            {
                return;
            }
            ImportedSomeIpTransportLayer thisLayer = thisMsg.Parent as ImportedSomeIpTransportLayer;
            // The null-conditional operators let a broken chain yield nulls for the higher levels
            // instead of throwing.
            ImportedProtocolSomeIp thisProto = thisLayer?.Parent as ImportedProtocolSomeIp;
            ImportedEcu thisEcu = thisProto?.Parent as ImportedEcu;
            ImportedSomeIpMessage thatMsg = sig.Parent as ImportedSomeIpMessage;
            ImportedSomeIpTransportLayer thatLayer = thatMsg?.Parent as ImportedSomeIpTransportLayer;
            ImportedProtocolSomeIp thatProto = thatLayer?.Parent as ImportedProtocolSomeIp;
            ImportedEcu thatEcu = thatProto?.Parent as ImportedEcu;
            thisMsg.CompareMessages(thatMsg);
            // Each level is compared only when this side has it; the other side's level may still
            // be null when passed in.
            if (thisLayer != null)
            {
                thisLayer.CompareLayers(thatLayer);
            }
            if (thisProto != null)
            {
                thisProto.CompareProtocols(thatProto);
            }
            if (thisEcu != null)
            {
                thisEcu.CompareEcus(thatEcu);
            }
        }
    }
}
