/*
 * Copies a SOME/IP message and gives it a merged transport layer parent, which in turn builds a
 * merged protocol and a new ECU above it.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedSomeIpMessage : ImportedSomeIpMessage
    {
        public ImportedMergedSomeIpMessage(ImportedSomeIpMessage msg) : base(msg)
        {
            // If the source message's parent is not a transport layer, no new parent is built and
            // Parent stays as the base constructor left it.
            ImportedSomeIpTransportLayer layer = msg.Parent as ImportedSomeIpTransportLayer;
            if (layer != null)
            {
                ImportedMergedSomeIpTransportLayer newParent = new ImportedMergedSomeIpTransportLayer(layer);
                Parent = newParent;
            }
        }
    }
}
