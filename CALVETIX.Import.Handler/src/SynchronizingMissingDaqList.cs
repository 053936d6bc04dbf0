using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using System.Collections.Generic;

using static CALVETIX.Import.Handler.SynchronizingObject;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Entry for a DAQ list the re-import no longer contains; setting DaqType to NotAssigned marks
    /// it, and a reset puts the saved type back.
    /// </summary>
    internal class SynchronizingMissingDaqList : SynchronizingObject
    {
        #region constructor

        /// <summary>
        /// </summary>
        /// <param name="protocol"> just having this explicit for any automatic react on DaqOverload later on </param>
        /// <param name="oldDaqList"> the daqList within the acquisition. Either it the one to be replaced
        /// or the one to be kept (depending on synchronisation result - user decision)
        /// </param>
        public SynchronizingMissingDaqList(SynchronizingProtocol protocol, IDaqList oldDaqList, ImporterObjectType objType, bool readOnly)
           : base(oldDaqList, protocol, null, objType)
        {
            objectTypeName = " " + Resources.PROPERTY_GRID_CAPTION_MISSING_DAQ_LIST;
            properties.Add(new SynchronizingProperty(this, PROPERTY_KEEP_SIGNAL, Resources.PROPERTY_MISSING_DAQ_LIST_HANDLING, PropertyValueDisplayFormat.Boolean, false, true) { ReadOnly = readOnly });

            // Saved before the change so ResetProperty can restore it; when readOnly the list is
            // left untouched.
            OldDaqType = oldDaqList.DaqType;
            if (!readOnly)
                oldDaqList.DaqType = DaqType.NotAssigned;
        }

        protected DaqType OldDaqType { get; set; }

        #endregion
        protected override List<string> SupportedProperties
        {
            get
            {
                return new List<string> { PROPERTY_KEEP_SIGNAL };
            }
        }


        /// <summary>
        /// 
        /// Memo: the part where the 'not selected' list of DAQ list is removed is in the host!
        /// See AddMissingDaqList(..) / AddNewDaqList(..) where the old signals respectively are added
        /// The part in the handler is responsible for keeping consistency on deselecting  CombinedDaqSignals 
        /// </summary>
        /// <param name="prop"></param>
        public override void ResetProperty(SynchronizingProperty prop)
        {          
            // Read-only entries never changed DaqType, so there is nothing to restore.
            if (prop.Property == PROPERTY_KEEP_SIGNAL && !prop.ReadOnly)    // just one available property here so far
            {                
                (prop.ImporterObject as IDaqList).DaqType = OldDaqType;                
            }
        }
    }
}
