/*
 * Synchronizes a CAN database signal, held under either a CAN message or a PDU, by comparing the
 * imported signal with the existing one. Both constructors pass the parent to the base, set the
 * caption and compare the general signal properties, then the sampling rate, the cyclic flag and
 * the update bit position. ResetProperty writes the sampling rate and the cyclic flag back itself
 * and hands every other name to the shared signal reset.
 */
namespace CALVETIX.Import.Handler
{
    using CALVETIX.Import.Handler.Properties;
    using System.Collections.Generic;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base.ErrorHandling;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;

    public class SynchronizingSignalCanDb : SynchronizingSignal
    {
        #region Constructors

        /// <summary>Initializes a new instance of the synchronizing signal CanDB.</summary>
        protected internal SynchronizingSignalCanDb(SynchronizingCanMessage message, ICanDBSignal signal, ICanDBSignal oldSignal)
            : base(signal, message, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_CANDB)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_CANDB;
            this.TestProperties(signal, oldSignal);
        }

        /// <summary>
        /// Same steps as the message constructor, with a PDU as the parent.
        /// </summary>
        protected internal SynchronizingSignalCanDb(SynchronizingPdu pdu, ICanDBSignal signal, ICanDBSignal oldSignal)
            : base(signal, pdu, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_CANDB)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_CANDB;
            this.TestProperties(signal, oldSignal);
        }
        #endregion


        #region Properties (public)

        protected override List<string> SupportedProperties
        {
            get
            {
                // Base names come first, followed by SamplingRate and Cyclic; a new list is
                // returned on every read.
                List<string> allProperties = new List<string>();

                foreach (string property in base.SupportedProperties)
                {
                    allProperties.Add(property);
                }

                foreach (string property in supportedProperties)
                {
                    allProperties.Add(property);
                }

                return allProperties;
            }
        }
        #endregion


        #region Methods (public)
        /// <summary>Reset a property to its original value</summary>
        /// <param name = "prop">Synchronizing SignalProperty information</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // Both cases restore only when the importer object is an IImportedSignal; for any
                // other object the reset does nothing. OldValue must be a boxed double for the
                // sampling rate and a boxed bool for Cyclic.
                case PROPERTY_SAMPLING_RATE:
                    if (prop.ImporterObject is IImportedSignal canDbSignal)
                    {
                        canDbSignal.SamplingRate = (double)prop.OldValue;
                    }
                    break;
                case PROPERTY_CYCLIC:
                    if (prop.ImporterObject is IImportedSignal importedSignal)
                    {
                        importedSignal.Cyclic = (bool)prop.OldValue;
                    }
                    break;

                // Other names, including the update bit position, go to ResetSignalProperty rather
                // than to base.ResetProperty.
                default:
                    this.ResetSignalProperty(prop);
                    break;
            }
        }

        #endregion


        #region Methods (private)

        /// <summary>Compares all Signal properties.</summary>
        private void TestProperties(ICanDBSignal signal, ICanDBSignal oldSignal)
        {
            this.CompareSignalProperties(signal, oldSignal);
            // The sampling rate is compared only when the new rate is above zero and at least one
            // side is cyclic. A new rate of 10 with old cyclic true and new cyclic false is
            // compared, while a new rate of 0 is never compared.
            if (signal.SamplingRate > 0)
            {
                if (signal.Cyclic || oldSignal.Cyclic)
                {
                    this.CompareProperty(PROPERTY_SAMPLING_RATE, oldSignal.SamplingRate, signal.SamplingRate, Resources.PROPERTY_GRID_SIGNAL_PROP_SAMPLING_RATE);
                }
            }
            // These two comparisons run whatever the sampling rate is.
            this.CompareProperty(PROPERTY_CYCLIC, oldSignal.Cyclic, signal.Cyclic, Resources.PROPERTY_GRID_SIGNAL_PROP_CYCLIC);
            this.CompareProperty(PROPERTY_UPDATE_BIT_POSITION, oldSignal.UpdateBitPosition, signal.UpdateBitPosition, Resources.PROPERTY_GRID_SIGNAL_PROP_UPDATE_BIT_POSITION);
        }
        #endregion

        #region Fields (private)
        /// <summary>
        /// PROPERTY_CYCLIC and PROPERTY_UPDATE_BIT_POSITION are inherited; only the sampling rate
        /// name is declared here, and the update bit position is not added to the list.
        /// </summary>
        private const string PROPERTY_SAMPLING_RATE = "SamplingRate";
        private static readonly string[] supportedProperties = new string[]
        {
            PROPERTY_SAMPLING_RATE,
            PROPERTY_CYCLIC
        };
        #endregion
    }
}
