/*
 * Base contract for every imported protocol: a parameter object that carries its protocol type and
 * name.
 */
using System;

using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocol : IParamObject
    {
        ProtocolTypes ProtocolType { get; }

        String ProtocolName { get; }
    }
}
