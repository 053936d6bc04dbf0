/*
 * Holds an imported PDU protocol with its list of IP transport layers, baud rate and MTU. Adding a
 * layer makes this protocol its Parent, and removing it clears Parent again. CompareProtocols
 * folds differences from other protocols into two flags that stay set once raised. Protocols count
 * as the same only if both belong to ImportedEcu parents with equal EcuKey values.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolPdu : ImportedProtocol, IPduProtocol, IImportedProtocolPdu
    {
        private readonly IParamObjectList pduLayerList = new ImportedParamObjectList();

        public byte Version { get; set; }

        public ImportedProtocolPdu ()
        {
            ProtocolType = Shared.Types.ProtocolTypes.Pdu;
            // Version starts at 1; the copy constructor overwrites it afterwards.
            Version = 1;
        }

        public ImportedProtocolPdu (ImportedProtocolPdu proto) : this()
        {
            Parent = proto.Parent;
            Baudrate = proto.Baudrate;
            MTU = proto.MTU;
            Version = proto.Version;
            // The field takes the source protocol's list instance itself, not a copy. Layers added
            // to or removed from either protocol therefore show up in both.
            pduLayerList = proto.TransportLayerList;
        }

        public IParamObjectList TransportLayerList
        {
            get { return pduLayerList; }
        }

        public void AddTransportLayer(IPduIpTransportLayer layerToAdd)
        {
            layerToAdd.Parent = this;
            pduLayerList.Add(layerToAdd);
        }

        public void RemoveTransportLayer(IPduIpTransportLayer layerToRemove)
        {
            // Parent is cleared before removal, even if the layer turns out not to be in the list.
            layerToRemove.Parent = null;
            pduLayerList.Remove(layerToRemove);
        }

        public uint Baudrate { get; set; }

        public uint MTU { get; set; }

        public bool VersionMixed { get; set; }

        public bool ProtocolMixed { get; set; }

        public void CompareProtocols (ImportedProtocolPdu proto)
        {
            if (proto != null)
            {
                if(!VersionMixed && Version != proto.Version)
                    VersionMixed = true;

                if(!ProtocolMixed)
                {
                    // If either parent is not an ImportedEcu (including null), the protocols
                    // cannot be matched, so ProtocolMixed is set. Otherwise only EcuKey.Equals
                    // decides the result.
                    ImportedEcu importedEcu = Parent as ImportedEcu;
                    ImportedEcu importedEcuToCompare = proto.Parent as ImportedEcu;
                    if (importedEcu != null && importedEcuToCompare != null)
                    {
                        if (!importedEcu.EcuKey.Equals(importedEcuToCompare.EcuKey))
                        {
                            ProtocolMixed = true;
                        }
                    }
                    else
                    {
                        ProtocolMixed = true;
                    }
                }
            }
            else
            {
                VersionMixed = ProtocolMixed = true;
            }

        }
    }
}
