/*
 * Declares the settings of a CCP protocol node, mostly numeric, boolean and string properties with
 * both getter and setter. DaqListCcpList is the exception with only a getter. DAQ lists are
 * therefore reached through the returned list rather than by assigning a new one.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using System.Collections.Generic;
    using CALVETIX.Shared.Types;

    public interface IMalProtcolCcp : IMalProtocol, IMalNode
    {
        ushort Version
        {
            get;
            set;
        }
        byte AddrExtensionType
        {
            get;
            set;
        }
        ByteOrder ByteOrder
        {
            get;
            set;
        }
        bool BytesOnly
        {
            get;
            set;
        }
        uint CRO
        {
            get;
            set;
        }
        uint DTO
        {
            get;
            set;
        }
        /// <summary>
        /// Raw byte array of optional commands, set independently of the UseOptionalCmds flag
        /// below.
        /// </summary>
        byte[] OptionalCmdList
        {
            get;
            set;
        }
        bool ResumeOn
        {
            get;
            set;
        }
        /// <summary>
        /// Plain file-name string, stored separately from the UseSeedAndKey flag.
        /// </summary>
        string SeedAndKeyFilename
        {
            get;
            set;
        }
        uint StationID
        {
            get;
            set;
        }
        bool UseEpk
        {
            get;
            set;
        }
        bool UseOptionalCmds
        {
            get;
            set;
        }
        bool UseSeedAndKey
        {
            get;
            set;
        }
        List<IMalDaqListCcp> DaqListCcpList
        {
            get;
        }
    }
}
