/*
 * Abstract base for protocol-level synchronization nodes. It adds no behavior of its own and
 * passes the new protocol, the owning ECU, the previous object and the object type straight to
 * SynchronizingObject.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public abstract class SynchronizingProtocol : SynchronizingObject
    {
        //---constructors---------------------------------------------------------
        #region Constructors

        protected SynchronizingProtocol(IProtocol protocol, SynchronizingEcu ecu, ISynchronizableImporterObject oldObj, ImporterObjectType objType)
            : base(protocol, ecu, oldObj, objType)
        {
        }

        #endregion
    }
}
