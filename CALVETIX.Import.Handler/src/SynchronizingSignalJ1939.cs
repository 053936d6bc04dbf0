using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// J1939 signal.
    /// </summary>
    public class SynchronizingSignalJ1939 : SynchronizingSignal
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SynchronizingSignalJ1939"/>.
        /// </summary>
        /// <param name="message">Message owning this signal.</param>
        /// <param name="signal">Signal to be synchronized.</param>
        /// <param name="oldSignal">Old signal.</param>
        protected internal SynchronizingSignalJ1939(SynchronizingJ1939Message message, IJ1939Signal signal, IJ1939Signal oldSignal)
            : base(signal, message, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_J1939)
        {
            this.objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_J1939;
            // Differences are compared once, in the constructor, so they are available as soon as
            // the object exists.
            this.TestProperties(signal, oldSignal);
        }

        /// <summary>
        /// Names of the supported properties.
        /// </summary>
        /// <seealso cref="SynchronizingProperty.Property"/>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on every read: parent names first, then sampling rate and
                // cyclic. Nothing removes duplicates.
                List<string> supportedProperties = new List<string>();

                // Add properties of parent class
                foreach (string property in base.SupportedProperties)
                {
                    supportedProperties.Add(property);
                }

                // Add properties of this class
                foreach (string property in SynchronizingSignalJ1939.supportedProperties)
                {
                    supportedProperties.Add(property);
                }

                return supportedProperties;
            }
        }

        /// <summary>
        /// Resets the value of the given <see cref="SynchronizingProperty"/> to its old value.
        /// </summary>
        /// <param name="prop">The property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                // Cannot be written by user => only for me
                case SynchronizingSignalJ1939.PROPERTY_SAMPLING_RATE:
                    // If ImporterObject is not an IImportedSignal, the reset is skipped without an
                    // error. OldValue must be a boxed double.
                    if (prop.ImporterObject is IImportedSignal signal)
                    {
                        signal.SamplingRate = (double)prop.OldValue;
                    }

                    break;

                case SynchronizingSignalJ1939.PROPERTY_CYCLIC:
                    if (prop.ImporterObject is IImportedSignal signal2)
                    {
                        // OldValue must be a boxed bool, matching the Cyclic values compared in
                        // TestProperties.
                        signal2.Cyclic = (bool)prop.OldValue;
                    }

                    break;

                default:
                    // Any name not listed here, including the common signal properties, is reset
                    // by ResetSignalProperty.
                    this.ResetSignalProperty(prop);
                    break;
            }
        }

        /// <summary>
        /// Compares the properties of the given signal with the given old signal and adds differences.
        /// </summary>
        /// <param name="signal">Signal to be compared.</param>
        /// <param name="oldSignal">Old signal to compare with.</param>
        private void TestProperties(IJ1939Signal signal, IJ1939Signal oldSignal)
        {
            // Signal properties
            this.CompareSignalProperties(signal, oldSignal);

            // Sampling rate
            if (signal.SamplingRate > 0)
            {
                // Only a positive imported rate is compared. A zero or negative rate in the new
                // definition is never reported as a difference.
                this.CompareProperty(SynchronizingSignalJ1939.PROPERTY_SAMPLING_RATE, oldSignal.SamplingRate, signal.SamplingRate, Resources.PROPERTY_GRID_SIGNAL_PROP_SAMPLING_RATE);
            }

            // Cyclic
            this.CompareProperty(SynchronizingSignalJ1939.PROPERTY_CYCLIC, oldSignal.Cyclic, signal.Cyclic, Resources.PROPERTY_GRID_SIGNAL_PROP_CYCLIC);
        }

        /// <summary>
        /// Name of property sampling rate.
        /// </summary>
        private const string PROPERTY_SAMPLING_RATE = "SamplingRate";

        /// <summary>
        /// Supported properties.
        /// </summary>
        private static readonly string[] supportedProperties = { SynchronizingSignalJ1939.PROPERTY_SAMPLING_RATE, SynchronizingSignalJ1939.PROPERTY_CYCLIC };
    }
}
