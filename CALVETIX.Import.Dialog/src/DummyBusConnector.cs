/*
 * Wraps another bus connector importer. Hardware facts such as index, limits, sample rates and
 * data types are read from the wrapped connector. The ECU lists added here are kept in this
 * object's own inherited child list. Some answers are narrowed or fixed instead of forwarded: the
 * supported protocols are masked, several capability checks use fixed per-protocol tables, and the
 * conflict and name checks report nothing. The wrapped connector is chosen once in the
 * constructor, so every forwarded call reads from the same source.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;

namespace CALVETIX.Import.Dialog
{
	class DummyBusConnector : DummySignalList, IBusConnectorImporter
	{
		private readonly IBusConnectorImporter originalBusConnector;
		/// <summary>
		/// A null argument is replaced by a DummyBusConnectorImporter built with null, so the
		/// readonly field always refers to an object after construction.
		/// </summary>
		public DummyBusConnector(IBusConnectorImporter bus)
		{
			if (bus == null)
				originalBusConnector = new DummyBusConnectorImporter(null);
			else
				originalBusConnector = bus;
		}

		#region Properties

		/// <summary>
		/// The setter discards what is assigned, so a read after a write still returns the wrapped
		/// connector's baud rate.
		/// </summary>
		public virtual uint Baudrate
		{
			get
			{
				return originalBusConnector.Baudrate;
			}
			set { }
		}
		public void AddEcuList(IEcuList ecuListToAdd)
		{
			this.Add(ecuListToAdd);
		}
		/// <summary>
		/// Only the first child counts. This is null when there are no children or when the first
		/// child is not an IEcuList, and a second list added through AddEcuList is never returned
		/// here.
		/// </summary>
		public IEcuList EcuList
		{
			get
			{
				if (childList == null || childList.Count <= 0)
					return null;
				return childList[0] as IEcuList;
			}
		}
		public void RemoveEcuList(IEcuList ecuListToRemove)
		{
			this.Remove(ecuListToRemove);
		}

		#region Parameters of IBusConnector

		public uint Index
		{
			get { return originalBusConnector.Index; }
		}

		public int Number
		{
			get { return originalBusConnector.Number; }
			set { throw new System.NotImplementedException(); }
		}
		public uint[] SupportedBaudrates
		{
			get { return originalBusConnector.SupportedBaudrates; }
		}
		public uint Timeout
		{
			get { return originalBusConnector.Timeout; }
			set { throw new System.NotImplementedException(); }
		}
		public bool UseTimeout
		{
			get { return originalBusConnector.UseTimeout; }
			set { throw new System.NotImplementedException(); }
		}

		#endregion

		#endregion

		#region Methods

		public IEcu CheckForConflicts(IEcu ecuToCheck, List<uint> canIdsToCheck)
		{
			return null;
		}

		/// <summary>
		/// Always reports that none of the names already exist, by returning a new empty list.
		/// </summary>
		public IList<string> CheckForExistingSignalNames(IList<string> signalNames)
		{
			return new List<string>();
		}

		/// <summary>
		/// Clears only when the first child is a DummyEcuList. That Clear also empties nested lists
		/// and resets each removed child's Parent to null. Any other IEcuList is left unchanged.
		/// </summary>
		public void EditClear()
		{
			DummyEcuList dummyEcuList = EcuList as DummyEcuList;
			if (dummyEcuList != null)
				dummyEcuList.Clear();
		}

		public double GetDefaultSampleRate(ProtocolTypes protos, int index)
		{
			return originalBusConnector.GetDefaultSampleRate(protos, index);
		}

		public int GetMaxEcuCountByProtocol(ProtocolTypes protos)
		{
			return originalBusConnector.GetMaxEcuCountByProtocol(protos);
		}

		public System.Collections.Generic.ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto)
		{
			return originalBusConnector.GetSupportedDataTypes(proto);
		}

		public System.Collections.Generic.IList<DoubleValueRange> GetSupportedSampleRates(ProtocolTypes protos)
		{
			return originalBusConnector.GetSupportedSampleRates(protos);
		}

		public bool IsProtocolCombinationAllowed(ProtocolTypes protos)
		{
			return originalBusConnector.IsProtocolCombinationAllowed(protos);
		}
		public int MaxChannelCountOnConnector
		{
			get
			{
				return originalBusConnector.MaxChannelCountOnConnector;
			}
		}

		public int MaxChannelCountOnDevice
		{
			get
			{
				return originalBusConnector.MaxChannelCountOnDevice;
			}
		}

		public int MaxEcuCount
		{
			get
			{
				return originalBusConnector.MaxEcuCount;
			}
		}

		public int NumberOfPollingDaqLists(ProtocolTypes protos)
		{
			return originalBusConnector.NumberOfPollingDaqLists(protos);
		}

		public bool SignalNameExists(string signalName)
		{
			return originalBusConnector.SignalNameExists(signalName);
		}

		/// <summary>
		/// Masks the wrapped connector's flags down to FreeRunning and J1939. For example,
		/// FreeRunning | XCPonCAN | J1939 becomes FreeRunning | J1939, and XCPonCAN alone leaves no
		/// flag set.
		/// </summary>
		public ProtocolTypes SupportedProtocols
		{
			get { return originalBusConnector.SupportedProtocols & (ProtocolTypes.FreeRunning | ProtocolTypes.J1939); }
		}

		public bool SupportsCanFD(ProtocolTypes proto)
		{
			return originalBusConnector.SupportsCanFD(proto);
		}

		public CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto)
		{
			return originalBusConnector.SupportsCharacteristics(proto);
		}

		public bool SupportsOutputSignals(ProtocolTypes proto, ImportedSignalType signalType)
		{
			return originalBusConnector.SupportsOutputSignals(proto, signalType);
		}

		/// <summary>
		/// Answered from a fixed table without consulting the wrapped connector. Matching is by
		/// exact value, so FlexRay, UDS and any value not listed return false.
		/// </summary>
		public bool SupportsEventTriggeredSignals(ProtocolTypes protoType)
		{
			switch (protoType)
			{
				case ProtocolTypes.FreeRunning:
				case ProtocolTypes.XCPonCAN:
				case ProtocolTypes.J1939:
				case ProtocolTypes.XCPonUDP:
				case ProtocolTypes.XCPonFlexRay:
				case ProtocolTypes.LIN:
				case ProtocolTypes.NETXRAY:
				case ProtocolTypes.Pdu:
				case ProtocolTypes.SomeIp:
				case ProtocolTypes.KWPonCAN:
					return true;
				case ProtocolTypes.FlexRay:
				case ProtocolTypes.UDS:
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Fixed table: only the three XCP variants and LIN return true.
		/// </summary>
		public bool SupportsPackedDaqLists(ProtocolTypes protoType)
		{
			switch (protoType)
			{
				case ProtocolTypes.XCPonCAN:
				case ProtocolTypes.XCPonUDP:
				case ProtocolTypes.XCPonFlexRay:
				case ProtocolTypes.LIN:
					return true;
				case ProtocolTypes.FreeRunning:
				case ProtocolTypes.KWPonCAN:
				case ProtocolTypes.FlexRay:
				case ProtocolTypes.J1939:
				case ProtocolTypes.UDS:
				case ProtocolTypes.NETXRAY:
				case ProtocolTypes.Pdu:
				case ProtocolTypes.SomeIp:
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// If the current bus can be used to send dynamic PDUs, the passed protocol type
		/// indicates which protocols is used to send these messages.
		/// </summary>
		/// <param name="protoType">The protocol type.</param>
		/// <returns>
		/// <c>true</c> if the bus allows the usage of the given protocol for dynamic PDUs;
		/// otherwise, <c>false</c>.
		/// </returns>
		public bool SupportsDynamicPdus(ProtocolTypes protoType)
		{
			return originalBusConnector != null && originalBusConnector.SupportsDynamicPdus(protoType);
		}
		public bool UseShortNameAsDisplayIdentifier => false;
		/// <summary>
		/// The constructor does not assign this get-only property, so it reads false.
		/// </summary>
		public bool SupportsCombinedMultiCycleSignals { get; }

		#endregion

		public bool AutosarUseSystemSignalName => false;
		public bool PdxExpandStructureMemberNames => false;
		public bool UseShortLabelInsteadOfVerbalTableText => false;
		public bool SupportsScanJ1939
		{
			get { return originalBusConnector.SupportsScanJ1939; }
		}
		/// <summary>
		/// Fixed table: FreeRunning, Pdu, SomeIp and NETXRAY return true, and anything else returns
		/// false.
		/// </summary>
		public bool SupportsMultipleMultiplexerValuesPerSignal(ProtocolTypes protoType)
		{
			switch (protoType)
			{
				case ProtocolTypes.FreeRunning:
					return true;
				case ProtocolTypes.Pdu:
				case ProtocolTypes.SomeIp:
					return true;
				case ProtocolTypes.NETXRAY:
					return true;
				default:
					return false;
			}
		}
		public bool ScanJ1939(uint baudRate, out List<uint> pgnList, out string resultMessage)
		{
			return originalBusConnector.ScanJ1939(baudRate, out pgnList, out resultMessage);
		}
		/// <summary>
		/// Only Pdu and SomeIp allow sending, regardless of the wrapped connector.
		/// </summary>
		public bool SupportsSendingMessages(ProtocolTypes proto)
		{
			if (proto == ProtocolTypes.Pdu || proto == ProtocolTypes.SomeIp)
				return true;
			return false;
		}

	    public bool SupportsEthernetIpV6(ProtocolTypes proto)
	    {
		    return originalBusConnector == null || originalBusConnector.SupportsEthernetIpV6(proto);
	    }

	    public bool SupportsPdusWithoutSender(ProtocolTypes proto)
	    {
		    return originalBusConnector != null && originalBusConnector.SupportsPdusWithoutSender(proto);
	    }

	    public bool SupportsContainerPdusWithHeader(ProtocolTypes proto)
	    {
		    return originalBusConnector != null && originalBusConnector.SupportsContainerPdusWithHeader(proto);
	    }

	    /// <summary>
	    /// Only KWPonCAN and UDS count as diagnostic, regardless of the wrapped connector.
	    /// </summary>
	    public bool ProtocolSupportsDiagnostic(ProtocolTypes proto)
	    {
		    switch (proto)
		    {
			    case ProtocolTypes.KWPonCAN:
			    case ProtocolTypes.UDS:
				    return true;
			    default:
				    return false;
		    }
	    }
	}
}
