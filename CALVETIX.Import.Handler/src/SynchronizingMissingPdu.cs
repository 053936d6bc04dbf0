namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler.Properties;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Missing pdu
    /// </summary>
    public class SynchronizingMissingPdu : SynchronizingObject
    {
        #region Variables

        #region Property Names

        // none, except those declared by the parent

        #endregion Property Names

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingMissingPdu" /> class.
        /// </summary>
        /// <param name="oldPdu">The old missing pdu.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="objType">Type of the objet.</param>
        /// <param name="missingSignalHandling">The missing signal handling.</param>
        public SynchronizingMissingPdu(IPdu oldPdu, SynchronizingObject parent, ImporterObjectType objType, MissingSignalHandling missingSignalHandling)
            : base(oldPdu, parent, null, objType)
        {
            // The handling mode is stored here and also passed to every child missing signal, so
            // the reset of the keep flag and the children follow the same mode.
            this.MissingSignalHandling = missingSignalHandling;
            this.objectTypeName = " " + Resources.PROPERTY_GRID_CAPTION_MISSING_PDU;
            foreach (ICanDBSignal sig in oldPdu.GetSignalList())
            {
                // Each signal of the missing pdu becomes its own child, so every signal can be
                // kept or dropped on its own.
                this.childs.Add(new SynchronizingMissingSignal(sig, this, ImporterObjectType.SIGNAL_CANDB, missingSignalHandling));
            }
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the missing signal handling.
        /// </summary>
        /// <value>
        /// The missing signal handling.
        /// </value>
        internal MissingSignalHandling MissingSignalHandling { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [old active state].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [old active state]; otherwise, <c>false</c>.
        /// </value>
        private bool OldActiveState { get; set; }

        /// <summary>
        /// Gets a list of supported properties.
        /// </summary>
        protected override List<string> SupportedProperties
        {
            get
            {
                return new List<string> { PROPERTY_KEEP_SIGNAL };
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resets the property.
        /// </summary>
        /// <param name="prop">The property.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Only the keep flag is supported, so any other property name is ignored and nothing
            // is reset.
            if (prop.Property == PROPERTY_KEEP_SIGNAL)
            {
                // The stored old value means something different in each mode, so it is not always
                // written back as it stands.
                switch (this.MissingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        ((IImportedSignal)prop.ImporterObject).Active = (bool)prop.OldValue;
                        break;
                    // In this mode the old value of the property is not used, and the signal gets
                    // back the saved active state instead.
                    case MissingSignalHandling.DisableMissingSignals:
                        ((IImportedSignal)prop.ImporterObject).Active = this.OldActiveState;
                        break;
                    // In all other modes the signal gets the opposite of the stored old value.
                    default:
                        ((IImportedSignal)prop.ImporterObject).Active = !(bool)prop.OldValue;
                        break;
                }

            }
        }


        #endregion Methods
    }
}
