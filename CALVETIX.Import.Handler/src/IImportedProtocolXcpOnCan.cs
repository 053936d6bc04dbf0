/*
 * XCP on CAN joins the XCP and CAN-based contracts and adds the master and slave CAN IDs, a
 * maximum-DLC flag and a writable Sjw.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpOnCan : IImportedProtocolXcp, IImportedProtocolCanBased
    {
        UInt32 CanIDMaster { get; }
        UInt32 CanIDSlave { get; }

        Boolean MaxDlcRequired { get; }

        byte Sjw { set; get; }
    }
}
