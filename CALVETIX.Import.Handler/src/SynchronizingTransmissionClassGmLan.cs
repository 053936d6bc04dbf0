/*
 * Detects name and request-rate differences between a GM LAN transmission class and its older
 * counterpart, and can write the old values back. The constructor runs the comparison as soon as
 * the base object is set up. Request rates are compared in a frequency form, computed as 1000
 * divided by the stored integer, and converted back on reset.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
	internal class SynchronizingTransmissionClassGmLan : SynchronizingObject
	{
		private const string PROPERTY_NAME = "Name";

		private const string PROPERTY_REQUEST_RATE = "RequestRate";

		private static readonly string[] supportedProperties = 
		{
			PROPERTY_NAME, 
			PROPERTY_REQUEST_RATE,
		};

		public SynchronizingTransmissionClassGmLan(SynchronizingProtocolGmLan protocol, 
			ITransmissionClass transmissionClass, 
			ITransmissionClass oldTransmissionClass) :
			base(transmissionClass,
			     protocol, 
			     oldTransmissionClass as ISynchronizableImporterObject,
			     ImporterObjectType.TRANSMISSION_CLASS_GMLAN)
		{
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_TRANSMISSION_CLASS;

			TestProperties(protocol, transmissionClass, oldTransmissionClass);
		}

		/// <summary>
		/// Builds a new list on each call, so callers cannot change the shared static array.
		/// </summary>
		protected override List<string> SupportedProperties
		{
			get
			{
				List<string> properties = new List<string>();

				foreach (string prop in supportedProperties)
				{
					properties.Add(prop);
				}

				return properties;
			}
		}

		public override void ResetProperty(SynchronizingProperty prop)
		{
			switch (prop.Property)
			{
				case PROPERTY_NAME:
				{
					prop.ImporterObject.Name = (string)prop.OldValue;
					break;
				}
				case PROPERTY_REQUEST_RATE:
				{
					((ITransmissionClass)prop.ImporterObject).RequestRate = (double)prop.OldValue < 1000.0 ? (int)Math.Round(1000.0 / (double)prop.OldValue) : 1;
					break;
				}
			}
		}

		private void TestProperties(
			SynchronizingProtocolGmLan protocol,
			ITransmissionClass transmissionClass, 
			ITransmissionClass oldTransmissionClass)
		{
			CompareProperty(PROPERTY_NAME,
			                oldTransmissionClass.Name,
			                transmissionClass.Name,
			                Resources.PROPERTY_GRID_TRANSMISSION_CLASS_PROP_NAME);

			// Only the new rate is matched against the protocol's supported sample rates; the old
			// rate is compared in its raw frequency form.
			double requestRate = ImportHandlerNoUi.FindBestMatchingValueInRangeList(
				1000.0 / transmissionClass.RequestRate, protocol.SupportedSampleRates);
			CompareProperty(PROPERTY_REQUEST_RATE,
			                1000.0 / oldTransmissionClass.RequestRate,
			                requestRate,
			                Resources.PROPERTY_GRID_TRANSMISSION_CLASS_PROP_REQUEST_RATE,
			                PropertyValueDisplayFormat.Frequency);
		}
	}
}
