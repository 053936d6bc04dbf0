/*
 * XCP on FlexRay settings: a FIBEX file name, cluster ID, Nax, T1, header format, packet alignment
 * and FlexRay buffers. The two initial command buffers are read-only properties that change only
 * through their Set methods. The pool buffers are exposed as an IList and also through the
 * AddPoolBuffer and RemovePoolBuffer methods.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpOnFlexRay : IImportedProtocolXcp
    {
        UInt16 T1 { get; }

        String FibexFileName { get; }

        String ClusterId { get; }

        byte Nax { get; }

        XcpOnFlexRayHeaderFormatType HeaderFormat { get; }

        PacketAlignmentType PacketAlignment { get; }

        IXcpProtocolFlexRayBuffer InitialCmdBuffer { get; }
        IXcpProtocolFlexRayBuffer InitialCmdResponseOrErrorBuffer { get; }
        IList<IXcpProtocolFlexRayBuffer> PoolBuffer { get; }

        void SetInitialCmdBuffer(IXcpProtocolFlexRayBuffer bufferToSet);
        void SetInitialCmdResponseOrErrorBuffer(IXcpProtocolFlexRayBuffer bufferToSet);

        void AddPoolBuffer(IXcpProtocolFlexRayBuffer bufferToAdd);
        void RemovePoolBuffer(IXcpProtocolFlexRayBuffer bufferToRemove);

    }
}
