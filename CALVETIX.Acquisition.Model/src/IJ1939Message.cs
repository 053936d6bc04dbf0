using System;
using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// J1939 message. Priority, the reserved and data page bits, PGN, PDU format, destination or
    /// group extension and source address are all read-only parts taken from CanID.
    /// </summary>
    public interface IJ1939Message : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject, ISignalList
    {
        void AddSignal(IJ1939Signal signal);
        void RemoveSignal(IJ1939Signal signal);

        /// <summary>
        /// Parameter_Length (Nutzdatenlänge) in Byte
        /// </summary>
        ushort Length
        {
            // Payload length in bytes.
            get;
            set;
        }

        /// <summary>
        /// Parameter_CanID (Kennung des J1939 Canframe)
        /// </summary>
        uint CanID
        {
            // Full 29-bit extended CAN ID. Setting it changes every derived read-only part below.
            get;
            set;
        }

        /// <summary>
        /// priority part of the can-id, readonly.
        /// </summary>
        byte Priority
        {
            get;
        }

        /// <summary>
        /// reserved bit from J1939 CAN-ID
        /// </summary>
        bool Reserved
        {
            get;
        }

        /// <summary>
        /// data page bit from J1939 CAN-ID, alias extended data page
        /// </summary>
        bool DataPage
        {
            get;
        }

        /// <summary>
        /// parameter group number part of the j1939 id. readonly
        /// </summary>
        Int32 ParameterGroupNumber
        {
            // Parameter group number. It is returned as Int32, although it comes from the 29-bit
            // CAN ID.
            get;
        }

        /// <summary>
        /// PDU Format from the J1939 CAN-ID 
        /// </summary>
        byte PduFormat
        {
            get;
        }

        /// <summary>
        /// Under J1939 the byte after PDU format serves as destination address when the PDU format
        /// is below 240, and as group extension otherwise. The two properties are alternate
        /// readings of the same byte.
        /// </summary>
        byte DestinationAddress
        {
            get;
        }

        byte GroupExtension
        {
            get;
        }

        byte SourceAddress
        {
            get;
        }

        string Sender
        {
            get;
            set;
        }

        /// <summary>
        /// If true, Only update in buffer, do not transmit to tester, specific to J1939Diagnostic
        /// </summary>

        bool OnRequestOnly
        {
            // When true the message is only updated in the buffer and not sent to the tester. This
            // applies to J1939 diagnostics.
            get;
            set;
        }
    }
}
