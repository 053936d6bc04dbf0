/*
 * Models an Ethernet transport layer (IPv4 or IPv6 address, port, mask or prefix) that holds
 * SOME/IP messages as children. Messages are added and removed through the child list inherited
 * from SignalList. SomeIpMessageList gathers them into a newly built list on each read. A copy
 * constructor rebuilds a layer from another. CompareLayers sets per-field Mixed flags where two
 * layers differ, so after several comparisons a flag shows whether that field differed in any of
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedSomeIpTransportLayer : SignalList, ISomeIpTransportLayer, ISomeIpV4TransportLayer, IEthernetIp4TransportLayer, ISomeIpV6TransportLayer, IEthernetIp6TransportLayer
    {
        /// <summary>
        /// Only AddressType is set here; Ip6Address stays null until assigned, and CompareLayers
        /// treats null as a state of its own.
        /// </summary>
        public ImportedSomeIpTransportLayer(EthernetAddressType ipType)
        {
            AddressType = ipType;
        }

        /// <summary>
        /// Chains to the address-type constructor, then copies the fields; Ip6Address ends up
        /// sharing the same array rather than a copy.
        /// </summary>
        public ImportedSomeIpTransportLayer(ImportedSomeIpTransportLayer layer) : this(layer.AddressType)
        {
            Parent = layer.Parent;
            Name = layer.Name;
            TransportLayerType = layer.TransportLayerType;
            AddressSource = layer.AddressSource;
            Ip4Address = layer.Ip4Address;
            Ip6Address = layer.Ip6Address;
            PortNumber = layer.PortNumber;
            DynamicallyAssignedPortNumber = layer.DynamicallyAssignedPortNumber;
            Ip4SubNetMask = layer.Ip4SubNetMask;
            Ip6PrefixLength = layer.Ip6PrefixLength;

            // The foreach casts every child to ISomeIpMessage, so any other child type throws
            // InvalidCastException. Children are re-added with AddChild rather than AddSomeIpMsg,
            // so this constructor does not set their Parent.
            foreach (ISomeIpMessage child in layer.GetChildList())
            {
                AddChild(child);
            }
        }

        public bool TransportLayerTypeMixed { get; set; }

        public bool Ip4AddressMixed { get; set; }

        public bool Ip6AddressMixed { get; set; }

        public bool PortNumberMixed { get; set; }

        public bool Ip4SubNetMaskMixed { get; set; }

        public bool Ip6PrefixLengthMixed { get; set; }

        public bool AddressTypeMixed { get; set; }

        public EthernetTransportLayerType TransportLayerType { get; set; }

        public EthernetAddressSource AddressSource { get; set; }

        public EthernetAddressType AddressType { get; set; }

        public uint Ip4Address { get; set; }

        public byte[] Ip6Address { get; set; }

        public ushort PortNumber { get; set; }

        public bool DynamicallyAssignedPortNumber { get; set; }

        public uint Ip4SubNetMask { get; set; }

        public int Ip6PrefixLength { get; set; }
        /// <summary>
        /// Fills a new ImportedOdtEntryList from the current children on every read, so changes to
        /// a returned list are not seen by later reads; add messages through AddSomeIpMsg.
        /// </summary>
        public IParamObjectList SomeIpMessageList
        {
            get
            {
                IParamObjectList messages = new ImportedOdtEntryList();
                foreach (IParamObject childObject in GetChildList())
                {
                    messages.Add(childObject);
                }
                return messages;
            }
        }

        /// <summary>
        /// Sets Parent before AddChild so that the message refers back to this layer;
        /// RemoveSomeIpMsg does not reset it.
        /// </summary>
        public void AddSomeIpMsg(ISomeIpMessage msgToAdd)
        {
            msgToAdd.Parent = this;
            AddChild(msgToAdd);
        }

        public void RemoveSomeIpMsg(ISomeIpMessage msgToRemove)
        {
            RemoveChild(msgToRemove);
        }

        /// <summary>
        /// A null layer counts as differing everywhere and sets all seven flags.
        /// </summary>
        public void CompareLayers(ImportedSomeIpTransportLayer layer)
        {
            if (layer == null)
            {
                AddressTypeMixed = true;
                TransportLayerTypeMixed = true;
                Ip4AddressMixed = true;
                Ip6AddressMixed = true;
                PortNumberMixed = true;
                Ip4SubNetMaskMixed = true;
                Ip6PrefixLengthMixed = true;
                return;
            }
            if (AddressTypeMixed == false && AddressType != layer.AddressType)
            {
                AddressTypeMixed = true;
            }
            if (TransportLayerTypeMixed == false && TransportLayerType != layer.TransportLayerType)
            {
                TransportLayerTypeMixed = true;
            }
            if (Ip4AddressMixed == false && Ip4Address != layer.Ip4Address)
            {
                Ip4AddressMixed = true;
            }
            // Presence is compared first, even when the flag is already set, so one null and one
            // non-null address set Ip6AddressMixed.
            if ((Ip6Address != null) != (layer.Ip6Address != null))
            {
                Ip6AddressMixed = true;
            }
            // Reached only when both arrays are non-null, because a mismatch in presence has
            // already set the flag. Bytes 0 to 15 are compared one by one, so addresses differing
            // only in the last byte still set the flag. An array shorter than 16 bytes throws
            // IndexOutOfRangeException, and bytes past index 15 are ignored.
            if (Ip6AddressMixed == false && Ip6Address != null)
            {
                if (Ip6Address[0] != layer.Ip6Address[0] || Ip6Address[1] != layer.Ip6Address[1] || Ip6Address[2] != layer.Ip6Address[2] || Ip6Address[3] != layer.Ip6Address[3]
                    || Ip6Address[4] != layer.Ip6Address[4] || Ip6Address[5] != layer.Ip6Address[5] || Ip6Address[6] != layer.Ip6Address[6] || Ip6Address[7] != layer.Ip6Address[7]
                    || Ip6Address[8] != layer.Ip6Address[8] || Ip6Address[9] != layer.Ip6Address[9] || Ip6Address[10] != layer.Ip6Address[10] || Ip6Address[11] != layer.Ip6Address[11]
                    || Ip6Address[12] != layer.Ip6Address[12] || Ip6Address[13] != layer.Ip6Address[13] || Ip6Address[14] != layer.Ip6Address[14] || Ip6Address[15] != layer.Ip6Address[15])
                {
                    Ip6AddressMixed = true;
                }
            }
            if (PortNumberMixed == false && PortNumber != layer.PortNumber)
            {
                PortNumberMixed = true;
            }
            if (Ip4SubNetMaskMixed == false && Ip4SubNetMask != layer.Ip4SubNetMask)
            {
                Ip4SubNetMaskMixed = true;
            }
            if (Ip6PrefixLengthMixed == false && Ip6PrefixLength != layer.Ip6PrefixLength)
            {
                Ip6PrefixLengthMixed = true;
            }
        }
    }
}
