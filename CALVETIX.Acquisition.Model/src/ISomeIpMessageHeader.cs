namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// SOME/IP header fields as stored values.
    /// </summary>
    public interface ISomeIpMessageHeader
    {
        /// <summary>
        /// Service id and method id as one value
        /// </summary>
        uint MessageId
        {
            // Service ID in the high 16 bits and method ID in the low 16 bits; service 0x1234 with
            // method 0x0001 gives 0x12340001.
            get; 
            set;
        }

        /// <summary>
        /// Length of the message (header + payload)
        /// </summary>
        uint Length
        {
            get; 
            set;
        }

        /// <summary>
        /// Client id and session id as on value
        /// </summary>
        uint RequestId
        {
            // Client ID in the high 16 bits and session ID in the low 16 bits.
            get; 
            set;
        }

        /// <summary>
        /// Version of the protocol - current version is 1
        /// </summary>
        byte ProtocolVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Version of the interface
        /// </summary>
        byte InterfaceVersion
        {
            get;
            set;
        }

        /// <summary>
        /// 0x00 = REQUEST
        /// 0x01 = REQUEST_NO_RETURN
        /// 0x02 = NOTIFICATION
        /// 0x80 = RESPONSE
        /// 0x81 = ERROR
        /// </summary>
        byte MessageType
        {
            get;
            set;
        }

        /// <summary>
        /// 0x00 = E_OK
        /// 0x01 = E_NOT_OK
        /// 0x02 = E_UNKNOWN_SERVICE
        /// 0x03 = E_UNKNOWN_METHOD
        /// 0x04 = E_NOT_READY
        /// 0x05 = E_NOT_REACHABLE
        /// 0x06 = E_TIMEOUT
        /// 0x07 = E_WRONG_PROTOCOL_VERSION
        /// 0x08 = E_WRONG_INTERFACE_VERSION
        /// 0x09 = E_MALFORMED_MESSAGE
        /// 0x0A = E_UNEXPECTED_MESSAGE
        /// 0x20-0x5E = Service specific codes
        /// 0x5F-0xFF = Reserved        
        /// </summary>
        byte ReturnCode
        {
            get; 
            set;
        }
    }
}
