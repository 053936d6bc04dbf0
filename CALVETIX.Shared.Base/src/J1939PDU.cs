namespace CALVETIX.Shared.Base
{
    using System;

    public class J1939PDU : IJ1939ProtocolDataUnit
    {
        /// <summary>
        /// Splits the header little-endian: byte 0 is the source address, byte 1 the PDU specific
        /// field, byte 2 the PDU format, and byte 3 holds the page bits and priority.
        /// </summary>
        public J1939PDU(uint pduValue)
        {
            var data = BitConverter.GetBytes(pduValue);
            SourceAddress = data[0];
            PduSpecific = data[1];
            PduFormat = data[2];
            DataPage = (data[3] & 0x01) != 0;
            ExtendedDataPage = (data[3] & 0x02) != 0;
            Priority = (byte)((data[3] & 0x1c) >> 2);
            // The shift is applied after the cast to int, and 18 bits are kept: data page,
            // extended data page, PDU format and PDU specific.
            ParameterGroupName = (int)pduValue >> 8 & 0x3FFFF;
        }

        public byte Priority { get; }

        public bool ExtendedDataPage { get; }

        /// <summary>
        /// Gets the value of the data page.
        /// </summary>
        public bool DataPage { get; }

        /// <summary>
        /// Gets the value of the pdu format field.
        /// </summary>
        public byte PduFormat { get; }

        /// <summary>
        /// Gets the value of the pdu specific field.
        /// </summary>
        public byte PduSpecific { get; }

        /// <summary>
        /// Gets the value of the Source Address.
        /// </summary>
        public byte SourceAddress { get; }
        public int ParameterGroupName { get; }
    }
}
