/*
 * Wraps a SOME/IP protocol copy in a merged type whose ECU parent is replaced by a new ImportedEcu
 * built from the source protocol's ECU.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedProtocolSomeIp : ImportedProtocolSomeIp
    {
        public ImportedMergedProtocolSomeIp(ImportedProtocolSomeIp proto) : base(proto)
        {
            // The source protocol's parent is only replaced when it is an ImportedEcu; otherwise
            // Parent keeps whatever the base copy constructor set.
            ImportedEcu msg = proto.Parent as ImportedEcu;
            if (msg != null)
            {
                ImportedEcu newParent = new ImportedEcu(msg);
                Parent = newParent;
            }
        }
    }
}
