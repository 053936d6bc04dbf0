/*
 * Synchronizes a FlexRay signal that sits in either a frame or a PDU, extending the shared signal
 * comparison with sampling rate and update bit position. Each constructor sets the caption and
 * runs TestProperties once. ResetProperty restores these two keys itself and passes every other
 * key to ResetSignalProperty.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Imported flexRay signal
	/// </summary>
	public class SynchronizingSignalFlexRay : SynchronizingSignal
	{
		/// <summary>
		/// This private constant hides the protected one of the same name in SynchronizingSignal;
		/// both hold the same text, so recorded keys and reset keys still match.
		/// </summary>
		private const string PROPERTY_SAMPLING_RATE = "SamplingRate";
		private const string PROPERTY_UPDATE_BIT_POSITION = "UpdateBitPosition";

        /// <summary>
        /// These keys are appended after the base keys in SupportedProperties.
        /// </summary>
        private static readonly string[] supportedProperties = new string[] { PROPERTY_SAMPLING_RATE, PROPERTY_UPDATE_BIT_POSITION };

		/// <summary> See base class for documentation. </summary> 
		protected override List<string> SupportedProperties
		{
			get
			{
				List<string> props = new List<string>();

				foreach (string prop in base.SupportedProperties)
				{
					props.Add(prop);
				}
				foreach (string prop in supportedProperties)
				{
					props.Add(prop);
				}

                return props;
            }
        }

        /// <summary>
        /// FlexRay signal synchronizer within a frame
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="signal">Imported FlexRay signal</param>
        /// <param name="oldSignal">Signal of system to compare import with</param>
        protected internal SynchronizingSignalFlexRay(SynchronizingFlexRayFrame frame, IFlexRaySignal signal, IFlexRaySignal oldSignal)
            : base(signal, frame, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_FLEXRAY)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_FLEXRAY;
            TestProperties(signal, oldSignal);
        }

        /// <summary>
        /// Same as the frame constructor, except that the parent is a PDU.
        /// </summary>
        protected internal SynchronizingSignalFlexRay(SynchronizingPdu pdu, IFlexRaySignal signal, IFlexRaySignal oldSignal)
            : base(signal, pdu, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_FLEXRAY)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_FLEXRAY;
            TestProperties(signal, oldSignal);
        }

		/// <summary>
		/// See base class
		/// </summary>
		/// <param name="prop">Property to reset.</param>
		public override void ResetProperty(SynchronizingProperty prop)
		{
			switch (prop.Property)
			{
                // OldValue must be a boxed double, as recorded by TestProperties.
                case PROPERTY_SAMPLING_RATE:
                    if (prop.ImporterObject is CALVETIX.Acquisition.Model.IImportedSignal)
                    {
                        ((CALVETIX.Acquisition.Model.IImportedSignal)prop.ImporterObject).SamplingRate = (double)prop.OldValue; 
                    }
                    break;
                case PROPERTY_UPDATE_BIT_POSITION:
                    if (prop.ImporterObject is CALVETIX.Acquisition.Model.IImportedSignal)
                    {
                        ((IFlexRaySignal)prop.ImporterObject).UpdateBitPosition = (Int32)prop.OldValue;
                    }
                    break;
                default:
					// reset properties of base class
					ResetSignalProperty(prop);
					break;
			}
		}

        private void TestProperties(IFlexRaySignal signal,
                                    IFlexRaySignal oldSignal)
        {
            base.CompareSignalProperties(signal, oldSignal);

            // Sampling rate is compared only when the new value is positive. For example, a new
            // rate of 0 against an old rate of 10 records no sampling-rate difference.
            if (signal.SamplingRate > 0)
            {
                CompareProperty(PROPERTY_SAMPLING_RATE,
                    oldSignal.SamplingRate,
                    signal.SamplingRate, Resources.PROPERTY_GRID_SIGNAL_PROP_SAMPLING_RATE);
            }
            // Update bit position is always compared, whatever its value.
            CompareProperty(PROPERTY_UPDATE_BIT_POSITION,
                oldSignal.UpdateBitPosition,
                signal.UpdateBitPosition, Resources.PROPERTY_GRID_SIGNAL_PROP_UPDATE_BIT_POSITION);
        }
	}
}
