/*
 * Extends a CAN connector with CAN FD settings: a flag that turns FD on and a separate data rate.
 * Both are stored as recordable values under the two parameter keys below. Their setters validate
 * and notify through the matching MAL template property when one exists, then raise a runtime-init
 * node change. After import, FD is switched on when an FD-marked CAN message is found under the
 * connector. Paste copies both settings from another FD connector, compare reports them as
 * differences, and the script property table adds their access expressions to the inherited ones.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class MalConnectorCanFd : MalConnectorCan, IMalConnectorCanFd
	{
		public const string PARAMETER_USE_FD = "useFd";
		public const string PARAMETER_DATA_RATE = "dataRate";

		#region Static members
		/// <summary>
		/// Shared by all instances and built on the first read of KnownProperties from the base
		/// table plus the two FD entries.
		/// </summary>
		static Dictionary<string, string> commands;
		static bool commandListInited = false;
		#endregion


		#region Constructor

		public MalConnectorCanFd()
			: base()
		{
		}


		public MalConnectorCanFd(IDServer idServer) :
			base(idServer)
		{
		}
		#endregion

		public override void FinishImport()
		{
			base.FinishImport();

			// A connector that already has FD on needs no scan, and the scan below can only turn
			// FD on, never off.
			if (UseFd ) // No need if FD is already set
			{
				return;
			}

			var messageList = this.GetChildListWithType(typeof(MessageCanDb), true);
			foreach (MessageCanDb message in messageList)
			{
				// The first FD message is enough: the break below ends the loop after one attempt,
				// so the status note is added at most once per import.
				if (message.IsFd)
				{
					try
					{
						// Set the CAN connection to CAN FD if a CAN FD message objekt is found.
						
						this.UseFd = true;
						this.AddStatusInformation(Properties.Resources.CAN_FD_ADAPTED);
					}
					catch (Exception ex)
					{
						// A failing setter, for example when template validation rejects the
						// value, is logged as a warning and the import still finishes.
						IpeTrace.Trace(
							IpeTrace.Severity.Warning,
							IpeTrace.Filter.CONFIGURATION,
							"CAN FD status could not be set: {0}",
							ex.ToString());
					}

					break;
				}
			}
		}


		#region Clone
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);

			MalConnectorCanFd source = sourceNode as MalConnectorCanFd;
			if (source == null)
			{
				return;
			}

			// UseFd is copied first. DataRate is copied only when the source holds its own value,
			// so a source that still falls back to its baud rate leaves this node's data rate as
			// it was.
			try
			{
				this.UseFd = source.UseFd;

				if (source.HasValue(PARAMETER_DATA_RATE))
				{
					this.DataRate = source.DataRate;
				}
			}
			catch (Exception ex)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-UseFd {0}: {1}", this.Name, ex.ToString());
			}
		}
		#endregion

		#region Node Compare
		public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
		{
			base.CompareNode(compareNode, differenceList);

			MalConnectorCanFd compareConnector = compareNode as MalConnectorCanFd;
			if (compareConnector == null)
			{
				// can not compare
				return;
			}

			if (this.UseFd != compareConnector.UseFd)
			{
				NodeDifference nd = new NodeDifference();
				nd.ObjectId = this.Name;
				nd.DifferenceName = Properties.Resources.BAUDRATE;
				nd.Difference = DifferenceType.ParameterChange;
				nd.OriginalValue = this.UseFd.ToString();
				nd.ComparisonValue = compareConnector.UseFd.ToString();
				differenceList.Add(nd);
			}

			// Compares effective rates, so a node without a stored data rate takes part through
			// its baud rate fallback.
			if (this.DataRate != compareConnector.DataRate)
			{
				NodeDifference nd = new NodeDifference();
				nd.ObjectId = this.Name;
				nd.DifferenceName = Properties.Resources.BAUDRATE;
				nd.Difference = DifferenceType.ParameterChange;
				nd.OriginalValue = UnitConverter.PhysicalValueToDisplayString(this.DataRate, PhysicalDimensionTypes.BaudeRate);
				nd.ComparisonValue = UnitConverter.PhysicalValueToDisplayString(compareConnector.DataRate, PhysicalDimensionTypes.BaudeRate);
				differenceList.Add(nd);
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// CAN FD enabled.
		/// </summary>
		[MalPropertyPublicBoolean(MalPropertyTarget.All)]
		public bool UseFd
		{
			// A connector with no stored value reads as false.
			get { return (bool)GetValue(PARAMETER_USE_FD, false); }
			set
			{
				// Equal values return early, so nothing is recorded and no node change event
				// fires.
				if (value == this.UseFd)
				{
					// do nothing
					return;
				}
				MalProperty property = this.malTemplate == null ? null : this.malTemplate.FindProperty("UseFd");
				if (property != null)
				{
					// Validation runs before the value is stored, so a rejected value leaves the
					// stored flag unchanged. Notify runs only after the value is stored.
					property.Validate(this, value);
					this.SetOrAddRecordableValue(PARAMETER_USE_FD, value);
					property.Notify(this, value);
				}
				else
				{
					this.SetOrAddRecordableValue(PARAMETER_USE_FD, value);
				}
				// Both branches end with the same runtime-init change notification.
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <summary>
		/// Data rate for CAN FD [bit/s]
		/// </summary>
		[MalPropertyPublicValueWithUnit(MalPropertyTarget.All, PhysicalDimensionTypes.BaudeRate)]
		public double DataRate
		{
			// Without a stored rate the inherited BaudRate is returned. For example, a 500000
			// bit/s connector with no dataRate key reports a DataRate of 500000.
			get { return (double)GetValue(PARAMETER_DATA_RATE, BaudRate); }
			set
			{
				if (value == this.DataRate)
				{
					// do nothing
					return;
				}

				MalProperty property = this.malTemplate == null ? null : this.malTemplate.FindProperty("DataRate");
				if (property != null)
				{
					property.Validate(this, value);
					this.SetOrAddRecordableValue(PARAMETER_DATA_RATE, value);
					property.Notify(this, value);
				}
				else
				{
					this.SetOrAddRecordableValue(PARAMETER_DATA_RATE, value);
				}
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		#endregion

		#region Script properties
		public override Dictionary<string, string> KnownProperties
		{
			get
			{
				// The first call on any instance fills the static table; later calls, including
				// those from other instances, return the same dictionary.
				if (!commandListInited)
				{
					commands = new Dictionary<string, string>(base.KnownProperties);

					commands.Add(PARAMETER_DATA_RATE, "GetInterface(\"IMalConnectorCanFd\").DataRate");
					commands.Add(PARAMETER_USE_FD, "GetInterface(\"IMalConnectorCanFd\").UseFd");

					commandListInited = true;
				}
				return commands;
			}
		}
		#endregion
	}
}
