/*
 * Declares the shared contracts for bus traffic and diagnostics: CAN ID filter setup, captured
 * CAN, CAN FD, LIN and FlexRay frames with their status and statistics records, J1939 diagnostic
 * messages and UDS trouble-code messages. Only interfaces and enums are defined here, so all
 * behaviour comes from the classes that implement them. Filter entries describe ID spans per
 * connector. A calculator holds those entries and exposes the filters both as one flat list and
 * grouped by connector index. Traffic records carry kind flags beside typed status and statistics
 * views.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CALVETIX.Shared.Types;
namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// ToString is re-declared so it can be called through the interface type; any class's public
	/// Object.ToString override already satisfies it.
	/// </summary>
	public interface ICanErrorFrame
	{
		string ToString();
		string ToTrafficAsciiString();
	}
	/// <summary>
	/// Standard and Extended are the two CAN identifier formats, 11-bit and 29-bit.
	/// </summary>
	public enum CanIdFilterType
	{
		Standard,
		Extended,
	}
	/// <summary>
	/// One requested identifier span on a connector, from StartCanId to EndCanId, with its own
	/// Accept flag; signal names can be attached one at a time through AddSignalName.
	/// </summary>
	public interface ICanIdFilterEntry
	{
		int ConnectorIndex { get; set; }
		string ConnectorIndexString { get; set; }
		UInt32 StartCanId { get; set; }
		UInt32 EndCanId { get; set; }
		bool Accept { get; set; }
		/// <summary>
		/// These read-only values match the extra arguments of
		/// ICanCanIdFilterCalculator.AddCanIdMessage, which returns an entry rather than taking an
		/// accept flag.
		/// </summary>
		string MessageName { get; }
		string FileName { get; }
		string VariantName { get; }
		ProtocolTypes ProtocolType { get; }
		IEnumerable<string> SignalNames { get; }
		void AddSignalName(string sigName);
	}
	/// <summary>
	/// A bare start/end pair with no connector or flag, the element type of
	/// ICanIdFilter.OptimizedRanges.
	/// </summary>
	public interface ICanIdFilterRange
	{
		UInt32 StartCanId { get; set; }
		UInt32 EndCanId { get; set; }
	}
	/// <summary>
	/// Limits shared by a connector's filter set: the current count and separate ceilings for
	/// standard and extended filters. The calculator inherits these.
	/// </summary>
	public interface ICanConnectorCanIdFilter
	{
		int FilterCount { get; }
		int MaxStandardFilter { get; }
		int MaxExtendedFilter { get; }
	}
	/// <summary>
	/// One filter of a given identifier format, expressed as a Value and Mask pair; entries are fed
	/// in with AddFilterEntry and reset with ClearFilterEntries.
	/// </summary>
	public interface ICanIdFilter
	{
		int ConnectorIndex { get; set; }
		string ConnectorIndexString { get; }
		CanIdFilterType FilterType { get; }
		UInt32 Value { get; }
		UInt32 Mask { get; }
		bool FilterUsed { get; }
		int RequestedCanIdsCount { get; }
		double Efficiency { get; }
		double Ratio { get; }
		string FilterTypeName { get; }
		void ClearFilterEntries();
		void AddFilterEntry(ICanIdFilterEntry rangeToAdd);
		IList<ICanIdFilterRange> OptimizedRanges { get; }
	}
	public interface ICanCanIdFilterCalculator : ICanConnectorCanIdFilter
	{
		IList<ICanIdFilterEntry> CanIdRanges { get; }
		IList<ICanIdFilter> Filters { get; }
		/// <summary>
		/// Keyed by the same int connector index that entries and filters carry in ConnectorIndex.
		/// </summary>
		Dictionary<int, IList<ICanIdFilter>> ConnectorFilterLists { get; }
		/// <summary>
		/// AddCanId and AddCanIdRange take the accept flag as an argument, while AddCanIdMessage
		/// takes message, file, variant and protocol details instead.
		/// </summary>
		void AddCanId(int connector, UInt32 id, bool accept);
		void AddCanIdRange(int connector, uint startId, uint endId, bool accept);
		ICanIdFilterEntry AddCanIdMessage(int connector, UInt32 id, string messageName, string fileName, string variantName, ProtocolTypes proto);
		void InsertRange(int index, IEnumerable<ICanIdFilterEntry> entries);
		void Remove(ICanIdFilterEntry entry);
		void Clear();
		void ReplaceCanIdMessages(IEnumerable<ICanIdFilterEntry> entries, string fileName, int connectorIndex);
		void Update();
	}
	/// <summary>
	/// One captured record that may be a CAN, CAN FD, LIN or FlexRay frame, or a status or
	/// statistics record; the Is* flags report its kind beside the typed frame views.
	/// </summary>
	public interface ITrafficData
	{
		string ToTrafficAsciiString();
		byte FrameType { get; }
		/// <summary>
		/// For CAN FD a DLC above 8 is a code rather than a byte count (15 stands for 64 bytes), so
		/// Dlc and the length of DataBytes need not be equal.
		/// </summary>
		byte Dlc { get; }
		byte[] DataBytes { get; }
		int InterfaceNo { get; }
		UInt16 Flags { get; }
		UInt32 Identifier { get; }
		bool IsStatus { get; }
		ICanStatusFrame CanStateFrame { get; }
		bool IsStatistic { get; }
		bool IsExtended { get; }
		bool IsRx { get; }
		bool IsTx { get; }
		bool IsRemote { get; }
		ICanStatistics CanStatisticFrame { get; }
		ILinStatistics LinStatisticsFrame { get; }
		ILinStatusFrame LinStateFrame { get; }
		IFlexrayStatistics FlexrayStatisticsFrame { get; }
		int Offset { get; }
		bool IsLin { get; }
		bool IsFlexray { get; }
		bool IsCanFd { get; }
		bool IsCan { get; }
		byte Cycle { get; }
		DataType DataType { get; }
	}
	public interface ICanFrame
	{
		bool IsCanFd { get; }
		bool IsRemote { get; }
		bool IsExtended { get; }
		int InterfaceNo { get; }
		string ToString();
		string ToTrafficAsciiString();
		/// <summary>
		/// Bit rate switching exists only in CAN FD frames, so this flag matters only when IsCanFd
		/// is set.
		/// </summary>
		bool IsBitrateSwitchOnCanFd { get; }
	}
	public interface ITrafficFrameData
	{
		byte[] FrameDataBytes { get; }
	}
	/// <summary>
	/// Error active, warning, passive and offline (bus off) are the CAN controller fault
	/// confinement states.
	/// </summary>
	public interface ICanStatusFrame
	{
		bool ChipStatusErrorActive { get; }
		bool ChipStatusErrorWarning { get; }
		bool ChipStatusErrorPassive { get; }
		bool ChipStatusErrorOffline { get; }
		bool BufferOverflow { get; }
		bool CommunicationError { get; }
		string ToString();
	}
	/// <summary>
	/// Each counter is a UInt16 and so can hold at most 65535.
	/// </summary>
	public interface ICanStatistics
	{
		UInt16 DataFrames { get; }
		UInt16 RemoteFrames { get; }
		UInt16 ExtendedDataFrames { get; }
		UInt16 ExtendedRemoteFrames { get; }
		UInt16 ErrorFrames { get; }
		UInt16 OverloadFrames { get; }
		UInt16 BusLoad { get; }
		string ToString();
	}
	public interface IFlexrayFrame
	{
		string Data { get; }
		int InterfaceNo { get; }
		byte Cycle { get; }
		string ToString();
		string ToTrafficAsciiString();
	}
	public interface ILinStatusFrame
	{
		bool Wakeup { get; }
		bool Sleep { get; }
		bool BufferOverflow { get; }
		bool CommunicationError { get; }
		string ToString();
	}
	public interface ILinStatistics
	{
		UInt16 DataFrames { get; }
		UInt16 ErrorFrames { get; }
		UInt16 BusLoad { get; }
		string ToString();
	}
	public interface IFlexrayStatistics
	{
		UInt16 DataFrames { get; }
		UInt16 ErrorFrames { get; }
		UInt16 BusLoad { get; }
		string ToString();
	}
	/// <summary>
	/// APIPA is the self-assigned link-local fallback used when no DHCP server answers.
	/// </summary>
	public enum IpAddressAssignmentMethod
	{
		DHCP,
		APIPA,
		Static
	}
	/// <summary>
	/// The first six fields make up a 29-bit J1939 identifier: priority 3 bits, extended data page
	/// 1, data page 1, PDU format 8, PDU specific 8, source address 8, giving 3+1+1+8+8+8 = 29.
	/// </summary>
	public interface IJ1939ProtocolDataUnit
	{
		byte Priority { get; }
		bool ExtendedDataPage { get; }
		bool DataPage { get; }
		byte PduFormat { get; }
		byte PduSpecific { get; }
		byte SourceAddress { get; }
		int ParameterGroupName { get; }
	}
	/// <summary>
	/// J1939 suspect parameter numbers are 19 bits wide, so an Int32 holds any of them.
	/// </summary>
	public interface IJ1939SuspectParameterNumber
	{
		Int32 Value { get; }
		string Name { get; }
	}
	/// <summary>
	/// A J1939 failure mode identifier is 5 bits, giving values 0 to 31.
	/// </summary>
	public interface IJ1939FailureModeIdentifier
	{
		Int32 Value { get; }
		string Text { get; }
	}
	/// <summary>
	/// In a J1939 trouble code the occurrence count is 7 bits and the conversion method a single
	/// bit.
	/// </summary>
	public interface IJ1939DiagnosticTroubleCode
	{
		IJ1939SuspectParameterNumber SuspectParameterNumber { get; }
		IJ1939FailureModeIdentifier FailureModeIdentifier { get; }
		byte OccurenceCount { get; }
		bool ConversionMethod { get; }
	}
	/// <summary>
	/// StatusValue and FlashStatusValue are separate raw fields; Status gives the lamp state as a
	/// J1939LampStatus.
	/// </summary>
	public interface IJ1939Lamp
	{
		string Name { get; }
		byte StatusValue { get; }
		byte FlashStatusValue { get; }
		byte CompleteStatus { get; }
		J1939LampStatus Status { get; }
	}
	/// <summary>
	/// Each engine value interface pairs the raw bus value with its scaled form and unit.
	/// </summary>
	public interface IJ1939Boost
	{
		byte RawValue { get; }
		ValueWithUnit ScaledValue { get; }
	}
	public interface IJ1939EngineSpeed
	{
		ushort RawValue { get; }
		ValueWithUnit ScaledValue { get; }
	}
	public interface IJ1939EnginePercentLoad
	{
		byte RawValue { get; }
		ValueWithUnit ScaledValue { get; }
	}
	public interface IJ1939EngineCoolantTemperature
	{
		byte RawValue { get; }
		ValueWithUnit ScaledValue { get; }
	}
	public interface IJ1939VehicleSpeed
	{
		ushort RawValue { get;  }
		ValueWithUnit ScaledValue { get; }
	}
	public interface IJ1939CalibrationInformation
	{
		UInt32 CalibrationVerificationNumber { get; }
		byte[] CalibrationId { get; }
		string CalibrationIdString { get; }
	}
	public interface IJ1939FreezeFrame
	{
		byte FreezeFrameLength { get; }
		IJ1939DiagnosticTroubleCode TroubleCode { get; }
		byte EngineTorqueMode { get; }
		IJ1939Boost Boost { get; }
		IJ1939EngineSpeed EngineSpeed { get; }
		IJ1939EnginePercentLoad EnginePercentLoad { get; }
		IJ1939EngineCoolantTemperature EngineCoolantTemperature { get; }
		IJ1939VehicleSpeed VehicleSpeed { get; }
		byte[] ManufacturerSpecificInformation { get; }
	}
	public interface IJ1939ExpandedFreezeFrame
	{
		byte FreezeFrameLength { get; }
		IJ1939DiagnosticTroubleCode TroubleCode { get; }
		byte[] SpnData { get; }
	}
	public interface IJ1939SpnSupport
	{
		IJ1939SuspectParameterNumber SuspectParameterNumber { get; }
		bool SupportedInExpandedFreezeFrame { get; }
		bool SupportedInDataStream { get; }
		bool SupportedInScaledTestResult { get; }
		byte SpnDataLength { get; }
	}
	public interface IJ1939SpnLampAssociation
	{
		IJ1939DiagnosticTroubleCode TroubleCode { get; }
		IJ1939Lamp MalfunctionIndicatorLamp { get; }
		IJ1939Lamp RedStopLamp { get; }
		IJ1939Lamp AmberWarningLamp { get; }
		IJ1939Lamp ProtectLamp { get; }
	}
	/// <summary>
	/// Carries the four lamp states once per message, followed by any number of trouble codes.
	/// </summary>
	public interface IJ1939DiagnosticTroubleCodeMessage
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IJ1939Lamp MalfunctionIndicatorLamp { get; }
		IJ1939Lamp RedStopLamp { get; }
		IJ1939Lamp AmberWarningLamp { get; }
		IJ1939Lamp ProtectLamp { get; }
		IList<IJ1939DiagnosticTroubleCode> TroubleCodes { get; }
		string ToString();
		string ToLongString();
	}
	/// <summary>
	/// The numeric suffix in these message names identifies which diagnostic message's content the
	/// interface holds.
	/// </summary>
	public interface IJ1939DiagnosticMessage04
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IList<IJ1939FreezeFrame> FreezeFrames { get; }
	}
	public interface IJ1939DiagnosticMessage19 
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IList<IJ1939CalibrationInformation> CalibrationInformations { get; }
    }
	public interface IJ1939DiagnosticMessage24
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IList<IJ1939SpnSupport> SupportedSpns { get; }
    }
	public interface IJ1939DiagnosticMessage25
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IList<IJ1939ExpandedFreezeFrame> ExpandedFreezeFrames { get; }
	}
	public interface IJ1939DiagnosticMessage31
	{
		IJ1939ProtocolDataUnit ProtocolDataUnit { get; }
		IList<IJ1939SpnLampAssociation> LampAssociations { get; }
	}
	/// <summary>
	/// The four states 0 to 3 fit in two bits.
	/// </summary>
	public enum J1939LampStatus
	{
		Off = 0,
		On = 1,
		SlowFlash = 2,
		FastFlash = 3
	}
	public interface IUdsDiagnosticStatusBit
	{
		string Name { get; }
		byte BitState { get; }
		string Description { get; }
	}
	/// <summary>
	/// Eight properties, one per bit position of a one-byte trouble-code status, each with a name
	/// and description.
	/// </summary>
	public interface IUdsDiagnosticTroubleCodeStatus
	{
		IUdsDiagnosticStatusBit Bit0 { get; }
		IUdsDiagnosticStatusBit Bit1 { get; }
		IUdsDiagnosticStatusBit Bit2 { get; }
		IUdsDiagnosticStatusBit Bit3 { get; }
		IUdsDiagnosticStatusBit Bit4 { get; }
		IUdsDiagnosticStatusBit Bit5 { get; }
		IUdsDiagnosticStatusBit Bit6 { get; }
		IUdsDiagnosticStatusBit Bit7 { get; }
	}
	public interface IUdsDiagnosticTroubleCode
	{
		Int32 Value { get; }
		byte FailureType { get; }
		byte Status { get; }
		IUdsDiagnosticTroubleCodeStatus ExtendedStatus { get; }
		string DisplayValue { get; }
		string DisplayText { get; }
	}
	/// <summary>
	/// StatusAvailabilityMask is a byte, one bit per status bit position.
	/// </summary>
	public interface IUdsDiagnosticTroubleCodeMessage 
	{
		byte SubfunctionNumber { get; }
		string SubFunctionName { get; }
		byte ServiceId { get; }
		byte StatusAvailabilityMask { get; }
		IList<IUdsDiagnosticTroubleCode> TroubleCodes { get; }
		string ToString();
		string ToLongString();
	}
}
