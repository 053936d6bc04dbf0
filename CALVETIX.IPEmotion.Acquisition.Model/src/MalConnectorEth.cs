/*
 * Models an Ethernet connector on a bus. It stores a media type setting, reports its position
 * among other Ethernet connectors for labels and indexing, and derives its supported protocols
 * from the MAL template's Ethernet connection child. A2L import suitability builds on the base
 * check and also requires XCP, CCP or NetXray support. Paste copies the media type from another
 * Ethernet connector, and compare reports a media type mismatch using the localized text from
 * MediaTypeString. Setting EthIndex or calling RemoveExtender throws NotAvailableException.
 */
using System;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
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
	public class MalConnectorEth : MalConnectorBus, IMalConnectorEth
	{
		private const string PARAMETER_MEDIA_TYPE = "mediaType";

		#region Constructor
		public MalConnectorEth() : base()
		{
		}

		public MalConnectorEth(IDServer idServer) : base(idServer)
		{
		}

		/// <summary>
		/// Get index with reference to node type for list output.
		/// </summary>
		public override int ShownInSetupTree()
		{
			return 5;
		}
		#endregion

		#region Clone
		public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
		{
			base.EditPaste(sourceNode, insertIndex);

			// Pasting from a node that is not an Ethernet connector keeps only what the base paste
			// copied.
			MalConnectorEth source = sourceNode as MalConnectorEth;
			if (source == null)
			{
				return;
			}

			try
			{
				this.MediaType = source.MediaType;
			}
			catch (Exception ex)
			{
				// A failed copy is traced as an error instead of aborting the paste.
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "Paste-MediaType {0}: {1}", this.Name, ex.ToString());
			}
		}
		#endregion

		#region Node Compare
		public override void CompareNode(IpeMotionNode compareNode, List<NodeDifference> differenceList)
		{
			base.CompareNode(compareNode, differenceList);

			MalConnectorEth compareConnector = compareNode as MalConnectorEth;
			if (compareConnector == null)
			{
				// can not compare
				return;
			}

			if (this.MediaType != compareConnector.MediaType)
			{
				NodeDifference nd = new NodeDifference();
				nd.ObjectId = this.Name;
				nd.DifferenceName = Properties.Resources.MEDIA_TYPE;
				nd.Difference = DifferenceType.ParameterChange;
				// The two sides are compared as enum values but shown as localized text.
				nd.OriginalValue = this.MediaTypeString;
				nd.ComparisonValue = compareConnector.MediaTypeString;
				differenceList.Add(nd);
			}
		}
		#endregion

		#region Properties

		/// <inheritdoc/>
		public override string ConnectionIndex
		{
			get
			{
				// Without a parent there is no sibling list to count in, so the label is empty.
				if (this.parent == null)
				{
					return string.Empty;
				}
				// This gives a 1-based position among the parent's Ethernet children, so the
				// second one gets index 2. If this node is not in the list, IndexOf yields -1 and
				// the index becomes 0.
				int index = this.parent.GetChildListWithType(typeof(MalConnectorEth), false).IndexOf(this) + 1;
				return $"{Properties.Resources.ETHERNET}-{index}";
			}
		}

		/// <summary>
		/// Is this network connection always usable for A2L measurements.
		/// </summary>
		/// <returns>True if node can be used for A2l measurements</returns>
		public override bool IsSuitableForImportA2l()
		{
			// Protocols are checked only for a connector that passes the general import check.
			var result = IsSuitableForImport();
			if (result)
			{
				// Check if communication is applicable for A2L import.
				var supportedProtocols = this.SupportedProtocols;

				// Any one of the XCP, CCP or NetXray flags is enough; a connector with none of
				// them is unsuitable.
				if ((supportedProtocols & ((ProtocolTypes.XCPonUDP | ProtocolTypes.XCPonTCP) | ProtocolTypes.CCP | ProtocolTypes.NETXRAY)) == 0)
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Protocols supported by this ethernet connection.
		/// NOTE: Only XCP, CCP and NetXray are currently supported.
		/// </summary>
		public override ProtocolTypes SupportedProtocols
		{
			get
			{
				ProtocolTypes result = ProtocolTypes.None;
				// The flags come from the protocol classes found in the template's Ethernet
				// connection, not from the node's current settings.
				var connectionTemplate = this.MalTemplate.FindChildFromClass(MalClassType.CONNECTION_ETHERNET, false);

				if (connectionTemplate.FindChildFromClass(MalClassType.MalProtocolXcp, true) != null)
				{
					// An XCP protocol template stands for both the UDP and TCP transports.
					result |= (ProtocolTypes.XCPonUDP | ProtocolTypes.XCPonTCP);
				}

				if (connectionTemplate.FindChildFromClass(MalClassType.MalProtocolNetxray, true) != null)
				{
					result |= ProtocolTypes.NETXRAY;
				}

				if (connectionTemplate.FindChildFromClass(MalClassType.MalProtocolCcp, true) != null)
				{
					result |= ProtocolTypes.CCP;
				}

				return result;
			}
		}

		/// <summary>
		/// Index of ethernet connectors
		/// </summary>
		public uint EthIndex
		{
			get
			{
				// Counting starts at the MalSystem ancestor, so the index covers Ethernet
				// connectors found under the whole system, not only under one parent.
				IParamObject node = this.GetAncestorWithType(typeof(MalSystem));
				if (node == null)
				{
					return 0;
				}
				IParamObjectList connectorList = node.GetChildListWithType(typeof(MalConnectorEth), true);
				int index = connectorList.IndexOf(this) + 1;
				// A node that is not found (IndexOf -1) gets 0, as does a node with no system
				// ancestor, so real indices start at 1.
				if (index == 0)
				{
					return 0;
				}
				else
				{
					return (uint)index;
				}
			}
			set
			{
				// The index is derived from tree position, so assigning it always throws.
				throw new NotAvailableException(this, "EthIndex", value);
			}
		}

		/// <summary>
		/// For VX2000 ethernet adapter
		/// </summary>
		public MediaType MediaType
		{
			get
			{
				// No stored value means Auto.
				return (MediaType)GetValue(PARAMETER_MEDIA_TYPE, MediaType.Auto);
			}
			set
			{
				// Unchanged values return early; unlike the CAN FD settings, no template
				// validation runs before storing.
				if (value == this.MediaType)
				{
					// do nothing
					return;
				}
				this.SetOrAddRecordableValue(PARAMETER_MEDIA_TYPE, value);
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		/// <inheritdoc />
		public new ISignalArray SignalList => this.GetSignalList();

		#endregion

		#region Methods

		/// <summary>
		/// Not applicable.
		/// </summary>
		public void RemoveExtender()
		{
			throw new NotAvailableException(this, "RemoveExtender");
		}

		#endregion


		#region User interface
		public string MediaTypeString
		{
			get
			{
				switch (this.MediaType)
				{
					case MediaType.Auto:
						return Properties.Resources.AUTO;

					case MediaType.Full_100:
						return Properties.Resources.FULL_100_MBIT;

					case MediaType.Half_100:
						return Properties.Resources.HALF_100_MBIT;

					case MediaType.Full_10:
						return Properties.Resources.FULL_10_MBIT;

					case MediaType.Half_10:
						return Properties.Resources.HALF_10_MBIT;

					default:
						// Any value outside the five listed cases shows as empty text.
						return string.Empty;
				}
			}
		}
		#endregion
	}
}
