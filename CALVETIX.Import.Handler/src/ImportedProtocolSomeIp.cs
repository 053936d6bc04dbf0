/*
 * Holds an imported SOME/IP protocol with its list of SOME/IP transport layers, baud rate, MTU and
 * version. Layers get this protocol as Parent when added and lose it when removed.
 * CompareProtocols marks VersionMixed or ProtocolMixed when another protocol differs in version,
 * or belongs to a different or non-ImportedEcu parent. Each flag stays set once raised, and a null
 * argument raises both.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolSomeIp : ImportedProtocol, ISomeIpProtocol, IImportedProtocolSomeIp
    {
        private readonly IParamObjectList someIpLayerList = new ImportedParamObjectList();

        public byte Version { get; set; }

        public ImportedProtocolSomeIp ()
        {
            ProtocolType = Shared.Types.ProtocolTypes.SomeIp;
            Version = 1;
        }

        public ImportedProtocolSomeIp (ImportedProtocolSomeIp proto) : this()
        {
            Parent = proto.Parent;
            Baudrate = proto.Baudrate;
            MTU = proto.MTU;
            Version = proto.Version;
            // Assigns the source's list instance, so the two protocols share one layer list and
            // see each other's additions and removals.
            someIpLayerList = proto.SomeIpTransportLayerList;
        }

        public IParamObjectList SomeIpTransportLayerList
        {
            get { return someIpLayerList; }
        }

        public void AddSomeIpTransportLayer(ISomeIpTransportLayer layerToAdd)
        {
            layerToAdd.Parent = this;
            someIpLayerList.Add(layerToAdd);
        }

        public void RemoveSomeIpTransportLayer(ISomeIpTransportLayer layerToRemove)
        {
            // Parent is set to null before Remove runs, whether or not the layer is actually in
            // the list.
            layerToRemove.Parent = null;
            someIpLayerList.Remove(layerToRemove);
        }

        public uint Baudrate { get; set; }

        public uint MTU { get; set; }

        public bool VersionMixed { get; set; }

        public bool ProtocolMixed { get; set; }

        public void CompareProtocols (ImportedProtocolSomeIp proto)
        {
            if (proto != null)
            {
                if(!VersionMixed && Version != proto.Version)
                    VersionMixed = true;

                if(!ProtocolMixed)
                {
                    ImportedEcu importedEcu = Parent as ImportedEcu;
                    // Both parents must be ImportedEcu instances whose EcuKey values are equal by
                    // Equals. Any other combination, including a null parent, sets ProtocolMixed.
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
