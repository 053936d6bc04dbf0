using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

using static CALVETIX.Import.Handler.SynchronizingObject;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Entry for a signal the re-import no longer contains, offering a single keep option whose
    /// effect depends on MissingSignalHandling.
    /// </summary>
    public class SynchronizingMissingSignal : SynchronizingObject
    {
        internal MissingSignalHandling MissingSignalHandling { get; private set; }

        private bool OldActiveState { get;  set; }

        #region constructor

        /// <summary>
        /// </summary>
        /// <param name="oldSignal"> the signal within the acquisition. Either it the one to be replaced
        /// or the one to be removed (depending on synchronisation result)
        /// </param>
        /// <param name="objType"></param>
        /// <param name="missingSignalHandling"></param>
        public SynchronizingMissingSignal(ISignal oldSignal, SynchronizingObject parent, ImporterObjectType objType, MissingSignalHandling missingSignalHandling)
           :base (oldSignal,parent, null, objType)
        {
            MissingSignalHandling = missingSignalHandling;
            objectTypeName = " " + Resources.PROPERTY_GRID_CAPTION_MISSING_SIGNAL;

            // The only property offered; it must match SupportedProperties below.
            properties.Add(new SynchronizingProperty(this, PROPERTY_KEEP_SIGNAL, Resources.PROPERTY_MISSING_SIGNAL_HANDLING, PropertyValueDisplayFormat.Boolean, false, true));

            switch (missingSignalHandling)
            {
                // The prior Active state is saved only in this mode because ResetProperty restores
                // it from OldActiveState rather than from the property's old value.
                case MissingSignalHandling.DisableMissingSignals:
                    OldActiveState = oldSignal.Active;
                    oldSignal.Active = false;
                    break;
                // Deactivated up front; a reset turns Active into the inverse of the property's
                // old value. KeepSignals leaves the signal untouched here.
                case MissingSignalHandling.RemoveMissingSignals:
                    oldSignal.Active = false;
                    break;
            }
        }

        #endregion
        protected override List<string> SupportedProperties
        {
            get
            {
                return new List<string> { PROPERTY_KEEP_SIGNAL };
            }
        }

        /// <summary>
        /// Restores Active per handling mode; the importer object must be an IImportedSignal or the
        /// cast yields null and throws.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            if (prop.Property == PROPERTY_KEEP_SIGNAL)    // just one available property here so far
            {
                switch (MissingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        (prop.ImporterObject as IImportedSignal).Active = (bool)prop.OldValue;
                        return;
                    case MissingSignalHandling.DisableMissingSignals:
                        (prop.ImporterObject as IImportedSignal).Active = OldActiveState;
                        return;
                    case MissingSignalHandling.RemoveMissingSignals:
                        (prop.ImporterObject as IImportedSignal).Active = !(bool)prop.OldValue;
                        return;
                }
            }
        }
    }
}
