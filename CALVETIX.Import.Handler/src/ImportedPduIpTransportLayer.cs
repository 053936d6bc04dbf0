/*
 * Describes one imported IP transport layer (v4 or v6) that owns a list of PDU messages, plus the
 * optional container PDU ids and header type. A copy constructor builds a duplicate from another
 * layer. CompareLayers is called with other layers one after another, and each Mixed flag it sets
 * stays set. This lets the flags show which fields differ anywhere across the compared layers. A
 * null argument marks every compared field as mixed.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedPduIpTransportLayer : SignalList, IPduIp6TransportLayer, IPduIp4TransportLayer
    {
        /// <summary>
        /// Only AddressType is set here; every other field keeps its default until assigned.
        /// </summary>
        public ImportedPduIpTransportLayer (EthernetAddressType ipType)
        {
            AddressType = ipType;
        }

        /// <summary>
        /// The messages themselves are shared with the source layer rather than duplicated. They
        /// are added through AddChild directly instead of AddMessage, so this constructor does not
        /// reassign their Parent.
        /// </summary>
        public ImportedPduIpTransportLayer (ImportedPduIpTransportLayer layer) : this(layer.AddressType)
        {
            // copy members
            Parent = layer.Parent;
            Name = layer.Name;
            TransportLayerType = layer.TransportLayerType;
            AddressSource = layer.AddressSource;
            // This repeats the value already set by the chained constructor.
            AddressType = layer.AddressType;
            // Assigning the array copies only its reference, so both layers share one IPv6 byte
            // array, while ContainerPduIds below gets its own copy.
            Ip4Address = layer.Ip4Address;
            Ip6Address = layer.Ip6Address;
            PortNumber = layer.PortNumber;
            DynamicallyAssignedPortNumber = layer.DynamicallyAssignedPortNumber;
            Ip4SubNetMask = layer.Ip4SubNetMask;
            Ip6PrefixLength = layer.Ip6PrefixLength; 

            // copy message list
            foreach (IPduMessage message in layer.GetChildList())
            {
                AddChild(message);
            }

            // copy container info
            if (layer.ContainerPduIds != null)
            {
                // The element-wise copy makes this array independent of the source layer's array.
                // A null source leaves ContainerPduIds null.
                ContainerPduIds = new uint[layer.ContainerPduIds.Length];
                for (int i=0; i < layer.ContainerPduIds.Length; ++i)
                {
                    ContainerPduIds[i] = layer.ContainerPduIds[i];
                }
            }
            ContainerPduHeaderType = layer.ContainerPduHeaderType;
        }

        public bool TransportLayerTypeMixed { get; set; }

        public bool Ip4AddressMixed { get; set; }

        public bool Ip6AddressMixed { get; set; }

        public bool PortNumberMixed { get; set; }

        public bool Ip4SubNetMaskMixed { get; set; }

        public bool Ip6PrefixLengthMixed { get; set; }

        public bool AddressTypeMixed { get; set; }
        public bool ContainerPduIdsMixed { get; set; }
        public bool ContainerPduHeaderTypeMixed { get; set; }

        public EthernetTransportLayerType TransportLayerType { get; set; }

        public EthernetAddressSource AddressSource { get; set; }

        public EthernetAddressType AddressType { get; set; }

        public uint Ip4Address { get; set; }

        public byte[] Ip6Address { get; set; }

        public ushort PortNumber { get; set; }

        public bool DynamicallyAssignedPortNumber { get; set; }

        public uint Ip4SubNetMask { get; set; }

        public int Ip6PrefixLength { get; set; }

        public IParamObjectList MessageList
        {
            get
            {
                // A fresh list is built on every get, so adding to or removing from the returned
                // list does not change this layer's children.
                IParamObjectList pduMessageList = new ImportedOdtEntryList();
                foreach (IParamObject p in GetChildList())
                {
                    pduMessageList.Add(p);
                }
                return pduMessageList;
            }
        }

        public uint[] ContainerPduIds { get; set; }
        public PduHeaderType ContainerPduHeaderType { get; set; }

        public void AddMessage (IPduMessage msgToAdd)
        {
            // Parent is set before the message is added; RemoveMessage does not clear it.
            msgToAdd.Parent = this;
            AddChild(msgToAdd);
        }

        public void RemoveMessage (IPduMessage msgToRemove)
        {
            RemoveChild(msgToRemove);
        }

        /// <summary>
        /// AddressSource, DynamicallyAssignedPortNumber and Name are not compared here. Only fields
        /// with a Mixed flag take part.
        /// </summary>
        public void CompareLayers (ImportedPduIpTransportLayer layer)
        {
            if (layer != null)
            {
                if(!AddressTypeMixed && AddressType != layer.AddressType)
                    AddressTypeMixed = true;

                if(!TransportLayerTypeMixed && TransportLayerType != layer.TransportLayerType)
                    TransportLayerTypeMixed = true;

                if(!Ip4AddressMixed && Ip4Address != layer.Ip4Address)
                    Ip4AddressMixed = true;

                // This flags the case where one side has an IPv6 address and the other does not.
                // If both are null, the flag is left untouched.
                if((Ip6Address != null && layer.Ip6Address == null) || (Ip6Address == null && layer.Ip6Address != null))
                    Ip6AddressMixed = true;

                if (!Ip6AddressMixed && Ip6Address != null)
                {
                    // This reaches only when both arrays are non-null. It reads indices 0 to 15 of
                    // both, so each array must hold at least 16 bytes.
                    if (Ip6Address[0] != layer.Ip6Address[0] ||  
                        Ip6Address[1] != layer.Ip6Address[1] ||  
                        Ip6Address[2] != layer.Ip6Address[2] ||  
                        Ip6Address[3] != layer.Ip6Address[3] ||  
                        Ip6Address[4] != layer.Ip6Address[4] ||  
                        Ip6Address[5] != layer.Ip6Address[5] ||  
                        Ip6Address[6] != layer.Ip6Address[6] ||  
                        Ip6Address[7] != layer.Ip6Address[7] ||  
                        Ip6Address[8] != layer.Ip6Address[8] ||  
                        Ip6Address[9] != layer.Ip6Address[9] ||  
                        Ip6Address[10] != layer.Ip6Address[10] ||  
                        Ip6Address[11] != layer.Ip6Address[11] ||  
                        Ip6Address[12] != layer.Ip6Address[12] ||  
                        Ip6Address[13] != layer.Ip6Address[13] ||  
                        Ip6Address[14] != layer.Ip6Address[14] ||  
                        Ip6Address[15] != layer.Ip6Address[15] )
                            Ip6AddressMixed = true;
                }
                if(!PortNumberMixed && PortNumber != layer.PortNumber)
                    PortNumberMixed = true;

                if(!Ip4SubNetMaskMixed && Ip4SubNetMask != layer.Ip4SubNetMask)
                    Ip4SubNetMaskMixed = true;

                if(!Ip6PrefixLengthMixed && Ip6PrefixLength != layer.Ip6PrefixLength)
                    Ip6PrefixLengthMixed = true;

                // Comparison rules: if this side is null, an empty array or null on the other side
                // still counts as equal, but a non-empty array counts as mixed. If this side is
                // non-null and the other side is null, that is always mixed, even when this side
                // is empty. Otherwise the lengths must match and then every element must match.
                if (!ContainerPduIdsMixed)
                {
                    if (ContainerPduIds == null)
                    {
                        if (layer.ContainerPduIds != null && layer.ContainerPduIds.Length != 0)
                        {
                            ContainerPduIdsMixed = true;
                        }
                    }
                    else if (layer.ContainerPduIds == null)
                    {
                        ContainerPduIdsMixed = true;
                    }
                    else if (ContainerPduIds.Length != layer.ContainerPduIds.Length)
                    {
                        ContainerPduIdsMixed = true;
                    }
                    else
                    {
                        // The loop stops at the first difference. For example, {1, 2} against {1,
                        // 3} flags at i = 1.
                        for (int i = 0; i < ContainerPduIds.Length; i++)
                        {
                            if (ContainerPduIds[i] != layer.ContainerPduIds[i])
                            {
                                ContainerPduIdsMixed = true;
                                break;
                            }
                        }
                    }
                }

                if (!ContainerPduHeaderTypeMixed && ContainerPduHeaderType != layer.ContainerPduHeaderType)
                {
                    ContainerPduHeaderTypeMixed = true;
                }
            }
            else
            {
                // Having no layer to compare against counts as a difference in all nine compared
                // fields.
                AddressTypeMixed = TransportLayerTypeMixed = Ip4AddressMixed = Ip6AddressMixed = PortNumberMixed = Ip4SubNetMaskMixed = Ip6PrefixLengthMixed 
                    = ContainerPduIdsMixed = ContainerPduHeaderTypeMixed = true;
            }
        }
    }
}
