/*
 * Describes a signal as the import dialog handles it. It joins the acquisition model's
 * imported-signal and signal contracts with the signal's source protocol, data type and scaling,
 * bus-specific identifiers such as CAN, PDU, frame and slot data, and its placement in a DAQ list.
 * Most members are read-only values taken from the import source. The settable ones, such as
 * Selected, SamplingRate, DaqList, the Create flags and DaqListInsertionIndex, are the values a
 * caller can change before the signal is imported.
 */
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    public interface IImportDialogSignal : Acquisition.Model.IImportedSignal, Acquisition.Model.ISignal
    {
        #region Importer specific Properties

        bool Selected { get; set; }

        #endregion

        #region Properties

        string ProtocolName { get; }

        string SignalKeyName { get; }

        string DisplayIdentifier { get; }

        string Comment { get; }

        DataType DataType { get; }

        string PhysicalRange { get; }

        double SamplingRate { get; set; }

        String Unit { get; }

        ProtocolTypes ProtocolType { get; }

        IImportedProtocol Protocol { get; }

        String ProtocolTypeString { get; }

        /// <summary>
        /// Nullable, so besides true and false it can also hold no choice at all.
        /// </summary>
        bool? SplitArray { get; set; }

        IDictionary<int, string> CsvArrayIndexList { get; }

        double Gain { get; }

        double Offset { get; }

        String DataTypeName { get; }

        /// <summary>
        /// Settable alongside the numeric SamplingRate, so the implementation decides how the two
        /// are kept in step.
        /// </summary>
        String SamplingRateString { get; set; }

        ImportedDialogDaqList DaqList { get; set; }

        bool IsDaqListFixed { get; set; }

        bool SignalCyclic { get; set; }

        string Message { get; }

        uint CanId { get; }

        uint MessageId { get; }

        String Sender { get; }

        String PduName { get; }

        String PduId { get; }

        bool J1939StatusAvailable { get; }

        bool CreateStatusSignal { get; set; }

        bool CreateFMISignal { get; set; }

        bool CreateOcSignal { get; set; }

        bool OnRequestOnly { get; set; }

        uint Address { get; }

        String BaseCycle { get; }

        String CycleRepetition { get; }

        String IpAddress { get; }

        int PortNumber { get; }

        String ReceiverNames { get; }

        bool UseDisplayIdentifierAsName { get; set; }

        string SignalName { get; }

        string FrameName { get; }

        string EcuName { get; }

        String SlotId { get; }

        #endregion Properties

        #region Insertion Index

        int DaqListInsertionIndex { get; set; }

        #endregion
    }
}
