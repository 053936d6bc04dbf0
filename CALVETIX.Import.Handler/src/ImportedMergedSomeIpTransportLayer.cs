/*
 * Copies a SOME/IP transport layer and gives it a merged protocol parent, which also builds a new
 * ECU above that protocol.
 */
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedMergedSomeIpTransportLayer : ImportedSomeIpTransportLayer
    {
        public ImportedMergedSomeIpTransportLayer(ImportedSomeIpTransportLayer layer) : base(layer)
        {
            // The parent is only replaced when it is an ImportedProtocolSomeIp; otherwise the base
            // constructor's Parent is kept.
            ImportedProtocolSomeIp proto = layer.Parent as ImportedProtocolSomeIp;
            if (proto != null)
            {
                ImportedMergedProtocolSomeIp newParent = new ImportedMergedProtocolSomeIp(proto);
                Parent = newParent;
            }
        }
    }
}
