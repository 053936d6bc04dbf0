using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Klasse zum Erzeugen von Acquisition-Layer Objekten, mit CANdb-Bankgrund-Modell.
    /// </summary>
    internal class CanDbFactory : IAcquisitionFactory
    {
        #region IAcquisitionFactory Members

        /// <summary>
        /// Erzeugt eine Liste von ECUs (CanDb).
        /// </summary>
        /// <returns>Eine initialisierte Liste von ECU-Objekten</returns>
        public IEcuList CreateEcuList()
        {
            // Each call returns a new, empty list.
            return new CanDbEcuList();
        }

        /// <summary>
        /// Erzeugt einen ECU (CanDB).
        /// </summary>
        /// <returns>Eine initialisierte ECU-Objekte</returns>
        public IEcu CreateEcu(ProtocolTypes protocolType)
        {
            // The protocolType argument is not read; every call yields a CanDbEcu.
            return new CanDbEcu();
        }

        /// <summary>
        /// Erzeugt ein freilaufendes Protokoll (CanDB).
        /// </summary>
        /// <returns>Ein initialisiertes FreeRunningProtocol-Objekt</returns>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
        {
            // The ecu argument is not read; the protocol is not attached to it, so the caller must
            // still call AddProtocol.
            return new CanDbProtocol();
        }

        /// <summary>
        /// Erzeugt ein freilaufendes Protokoll als Kopie eines gegebenen.
        /// </summary>
        /// <param name="protToClone">Protokollobjekt, welches geklont werden soll</param>
        /// <returns>Ein initialisierte FreeRunningProtocol-Objekt</returns>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
        {
            // This factory has no copying; only the overload taking an IEcu works.
            throw new NotAvailableException(this, "CreateFreeRunningProtocol");
        }

        /// <summary>
        /// Erzeugt eine Liste von CAN-Botschaften (CanDB).
        /// </summary>
        /// <returns>Eine initialisierte Liste von CAN-Botschaften-Objekten</returns>
        public ICanMessageList CreateCanMessageList()
        {
            return new CanDbMessageList();
        }

        /// <summary>
        /// Erzeugt eine CAN-Botschaft (CanDB).
        /// </summary>
        /// <returns>Eine initialisierte CAN-Botschaften-Objekten</returns>
        public ICanMessage CreateCanMessage()
        {
            return new CanDbMessage();
        }

        /// <summary>
        /// Erzeugt ein CanDb-Signal (CanDB).
        /// </summary>
        /// <returns>Ein initialisiertes CanDb-Signal-Objekt</returns>
        public ICanDBSignal CreateCanDBSignal()
        {
            return new CanDbSignal();
        }

        /// <summary>
        /// Erzeugt ein Datenfilter-Objekt (CanDB).
        /// </summary>
        /// <returns>Ein initialisiertes Datenfilter-Objekt</returns>
        public IDataFilter CreateDataFilter()
        {
            return new CanDbDataFilter();
        }

        /// <summary>
        /// Erzeugt ein CCP-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes CCP-Protokoll-Objekt</returns>
        public ICcpProtocol CreateCcpProtocol(IEcu ecu)
        {
            // From here to the end of the region, only the message, signal, filter, LIN and table
            // methods return objects; every other protocol type throws NotAvailableException
            // naming the method.
            throw new NotAvailableException(this, "CreateCcpProtocol");
        }

        /// <summary>
        /// Erzeugt eine Liste von CCP-DaQ-Listen.
        /// </summary>
        /// <returns>Eine initialisierte Liste von CCP-DaQ-Listen-Objekten</returns>
        public ICcpDaqList CreateCcpDaqList()
        {
            throw new NotAvailableException(this, "CreateCcpDaqList");
        }

        /// <summary>
        /// Erzeugt ein CCP-Signal.
        /// </summary>
        /// <returns>Ein initialisiertes CCP-Signal-Objekt</returns>
        public ICcpSignal CreateCcpSignal(ImportedSignalType sigType)
        {
            throw new NotAvailableException(this, "CreateCcpSignal");
        }

        /// <summary>
        /// Erzeugt ein CCP-Signal.
        /// </summary>
        /// <param name="signal">Signal das kopiert werden soll</param>
        /// <returns>Ein initialisiertes CCP-Signal-Objekt</returns>
        public ICcpSignal CreateCcpSignal(ISignal signal)
        {
            throw new NotAvailableException(this, "CreateCcpSignal");
        }

        /// <summary>
        /// Erzeugt eine Liste von XCP-DaQ-Listen.
        /// </summary>
        /// <returns>Eine initialisierte Liste von XCP-DaQ-Listen-Objekten</returns>
        public IXcpDaqList CreateXcpDaqList()
        {
            throw new NotAvailableException(this, "CreateXcpDaqList");
        }

        /// <summary>
        /// Erzeugt eine Liste von XCP-DaQ-Listen (vordefinierte Version).
        /// </summary>
        /// <returns>Eine initialisierte (vordefinierte) Liste von XCP-DaQ-Listen-Objekten</returns>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new NotAvailableException(this, "CreateXcpPredefinedDaqList");
        }

        /// <summary>
        /// Erzeugt eine Liste von XCP-DaQ-Listen (vordefinierte Version).
        /// </summary>
        /// <returns>Eine initialisierte (vordefinierte) Liste von XCP-DaQ-Listen-Objekten</returns>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotAvailableException(this, "CreateXcpPredefinedDaqList");
        }

        /// <summary>
        /// Erzeugt ein XCP-Signal.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Signal-Objekt</returns>
        public IXcpSignal CreateXcpSignal()
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }

        /// <summary>
        /// Erzeugt ein XCPFx-Signal.
        /// </summary>
        /// <returns>Ein initialisiertes XCPFx-Signal-Objekt</returns>
        public IXcpSignal CreateXcpFxSignal()
        {
            throw new NotAvailableException(this, "CreateXcpFxSignal");
        }

        /// <summary>
        /// Erzeugt eine Liste von ODTs
        /// </summary>
        /// <returns>Eine initialisierte Liste von ODTs</returns>
        public IOdtList CreateOdtList()
        {
            throw new NotAvailableException(this, "CreateOdtList");
        }

        /// <summary>
        /// Erzeugt ein ODT.
        /// </summary>
        /// <returns>Ein initialisiertes ODT-Objekt</returns>
        public IOdt CreateOdt()
        {
            throw new NotAvailableException(this, "CreateOdt");
        }

        /// <summary>
        /// Erzeugt eine ODT-Entry-Liste.
        /// </summary>
        /// <returns>Eine initialisierte ODT-Entry-Liste-Objekten</returns>
        public IOdtEntryList CreateOdtEntryList()
        {
            throw new NotAvailableException(this, "CreateOdtEntryList");
        }

        /// <summary>
        /// Erzeugt ein ODT-Entry (eine Signalkonfiguration innerhalb eines ODTs)
        /// </summary>
        /// <returns>Ein initialisiertes ODT-Entry-Objekt</returns>
        public IOdtEntry CreateOdtEntry()
        {
            throw new NotAvailableException(this, "CreateOdtEntry");
        }

        /// <summary>
        /// Erzeugt ein KOC-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes KOC-Protokoll-Objekt</returns>
        public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateKocProtocol");
        }

        /// <summary>
        /// Erzeugt ein KOC-Signal (factory).
        /// </summary>
        /// <returns>Ein initialisiertes KOC-Signal Objetk</returns>
        public IKwpOnCanSignal CreateKocSignal()
        {
            throw new NotAvailableException(this, "CreateKocSignal");
        }

        /// <summary>
        /// Erzeugt ein UDS-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes UDS-Protokoll-Objekt</returns>
        public IUdsProtocol CreateUdsProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateUdsProtocol");
        }

        /// <summary>
        /// Erzeugt ein UDS-Signal (factory).
        /// </summary>
        /// <returns>Ein initialisiertes UDS-Signal Objetk</returns>
        public IUdsSignal CreateUdsSignal()
        {
            throw new NotAvailableException(this, "CreateUdsSignal");
        }

        /// <summary>
        /// Erzeugt ein LIN-Protokoll
        /// </summary>
        /// <returns>Ein initialisiertes LIN-Protokoll-Objetk</returns>
        public ILinProtocol CreateLinProtocol(IEcu ecu)
        {
            // Like the free-running protocol, the ecu argument is not read and the protocol is not
            // added to it.
            return new LinDbProtocol();
        }

        /// <summary>
        /// Erzeugt ein Diagnose-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes Diagnose-Protokoll-Objekt</returns>
        public IDiagnostic CreateDiagnostic()
        {
            throw new NotAvailableException(this, "CreateDiagnostic");
        }

        /// <summary>
        /// Erzeugt ein Diagnose-Sequenz-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes Diagnose-Seqeunzobjekt</returns>
        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJobSequence");
        }

        /// <summary>
        /// Erzeugt ein einzelnes Diagnose-Job-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes Diagnose-Job-Objekt</returns>
        public IDiagnosticJob CreateDiagnosticJob()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJob");
        }

        /// <summary>
        /// Erzeugt ein einzelnes Diagnose-Job-Parameter-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes Diagnose-Job-Parameter-Objekt</returns>
        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJobParameter");
        }

        /// <summary>
        /// Erzeugt ein XCP-On-CAN-Parameter-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-on-CAN-Parameter-Objekt</returns>
        public IXcpDaqCan CreateXcpDaqCan()
        {
            throw new NotAvailableException(this, "CreateXcpDaqCan");
        }

        /// <summary>
        /// Erzeugt eine Liste von XCP-DaQ-Listen.
        /// </summary>
        /// <returns>Eine initialisierte Liste von XCP-DaQ-Listen-Objekten</returns>
        public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotAvailableException(this, "CreateXcpDaqList");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll-Objekt</returns>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
        {
            throw new NotAvailableException(this, "CreateXcpProtocol");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll-Objekt</returns>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocol");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll (CAN)-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll (CAN)-Objekt</returns>
        public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolCan");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll (IXXAT FlexRay)-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll (IXXAT FlexRay)-Objekt</returns>
        public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolIxxatFlexRay");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll (TCP)-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll (TCP)-Objekt</returns>
        public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolTcp");
        }

        /// <summary>
        /// Erzeugt ein XCP-Protokoll (UDP)-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll (UDP)-Objekt</returns>
        public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolUdp");
        }
        
        /// <summary>
        /// Erzeugt ein XCP-Protokoll (FlexRay)-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Protokoll (FlexRay)-Objekt</returns>
        public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolFlexRay");
        }

        /// <summary>
        /// Erzeugt ein XCP-Signal (IDT).
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Signal-Objekt</returns>
        public IXcpSignal CreateXcpSignal(int id)
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }


        /// <summary>
        /// Erzeugt ein XCP-Signal.
        /// </summary>
        /// <returns>Ein initialisiertes XCP-Signal-Objekt</returns>
        public IXcpSignal CreateXcpSignal(ImportedSignalType sigType)
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }

        /// <summary>
        /// Erzeugt einen XCP-Protokoll-FlexRay-Buffer.
        /// </summary>
        /// <returns>Ein initialisierter XCP-Protokoll-FlexRay-Buffer</returns>
        public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
        {
            throw new NotAvailableException(this, "CreateXcpProtocolFlexRayBuffer");
        }

        /// <summary>
        /// Erzeugt ein einfaches Scaling (Factor/Offset).
        /// </summary>
        /// <returns>Ein initialisiertes einfaches Scaling-Objekt</returns>
        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            // Throws here even though CanDbSignalScaling implements IFactorOffsetScaling; that
            // type is only obtained by constructing it directly.
            throw new NotAvailableException(this, "CreateFactorOffsetScaling");
        }

        /// <summary>
        /// Erzeugt eine CompuTab-Liste.
        /// </summary>
        /// <returns>Eine initialisierte CompuTab-Liste</returns>
        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
        {
            // The signal argument is not read; a new empty table with Factor 1 and Offset 0 is
            // returned.
            return new CompuTab();
        }

        /// <summary>
        /// Erzeugt eine VTab-Liste.
        /// </summary>
        /// <returns>Eine initialisierte VTab-Liste</returns>
        public IVTabScaling CreateVTabScaling(ISignal signal)
        {
            // The signal argument is not read; the table starts with no entries and in VerbalTable
            // mode.
            return new VTab();
        }

        /// <summary>
        /// Erzeugt ein FlexRay-Frame
        /// </summary>
        public IFlexRayFrame CreateFlexRayFrame()
        {
            throw new NotAvailableException(this, "CreateFlexRayFrame");
        }

        /// <summary>
        /// Erzeugt ein FlexRay-Protokoll
        /// </summary>
        public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateFlexRayProtocol");
        }

        /// <summary>
        /// Erzeugt ein FlexRay-Signal
        /// </summary>
        public IFlexRaySignal CreateFlexRaySignal()
        {
            throw new NotAvailableException(this, "CreateFlexRaySignal");
        }


        /// <summary>
        /// Erzeugt ein J1939-Protokoll-Objekt.
        /// </summary>
        /// <returns>Ein initialisiertes J1939-Protokoll-Objekt</returns>
        public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateJ1939Protocol");
        }

        /// <summary>
        /// Erzeugt eine J1939-Botschaft
        /// </summary>
        /// <returns>Eine initialisierte J1939-Botschaft-Objekt</returns>
        public IJ1939Message CreateJ1939Message()
        {
            throw new NotAvailableException(this, "CreateJ1939Message");
        }

        /// <summary>
        /// Erzeugt ein J1939-Signal.
        /// </summary>
        /// <returns>Ein initialisiertes J1939-Signal-Objekt</returns>
        public IJ1939Signal CreateJ1939Signal()
        {
            throw new NotAvailableException(this, "CreateJ1939Signal");
        }

        /// <summary>
        /// Erzeugt ein J1939-Diagnosemeldung
        /// </summary>
        /// <returns>Eine initialisierte J1939-Diagnosemeldung</returns>
        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
        {
            throw new NotAvailableException(this, "CreateJ1939DiagnosticMessage");
        }

        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusSignal");
        }

        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusFMISignal");
        }

        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusOccuranceCountSignal");
        }

        /// <summary>
        /// Erzeugt eine CCP-Calibration-Page.
        /// </summary>
        /// <returns>Eine initialisierte Calibration-Page</returns>
        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            throw new NotAvailableException(this, "CreateCcpCalibrationPage");
        }

        /// <summary>
        /// Erzeugt eine XCP-Calibration-Page.
        /// </summary>
        /// <returns>Eine initialisierte Calibration-Page</returns>
        public IXcpCalibrationPage CreateXcpCalibrationPage()
        {
            throw new NotAvailableException(this, "CreateXcpCalibrationPage");
        }
        /// <summary>
        /// Return new Instance of param object list
        /// </summary>
        /// <returns>base class instance of param object list</returns>
        public IParamObjectList CreateParamObjectList()
        {
            // Callers needing a parameter object list must obtain it elsewhere; this factory only
            // throws.
            throw new NotAvailableException(this, "CreateParamObjectList");
        }

        #endregion

        #region Compu Tab info + instantiation

        /// <summary>
        /// CompuTab-Liste.
        /// </summary>
        public class CompuTab : SortedDictionary<double, double>, ICompuTabScaling
        {
            /// <summary>
            /// Erstellt ein CompuTab-Objekt.
            /// </summary>
            public CompuTab()
            {
                // With Factor 1 and Offset 0 a value passes unchanged, for example 12.5 stays
                // 12.5, until the caller sets other values.
                this.Factor = 1.0;
                this.Offset = 0.0;
                this.DefaultText = null;
            }

            /// <summary>
            /// Transformationsmode (Soll immer CompuTab sein).
            /// <exception cref="ApplicationException">Der verwendete Modus ist nicht CompuTab</exception>
            /// </summary>
            public TransformationMode TransformationMode
            {
                // Keys of the SortedDictionary are unique and kept in ascending order; adding a
                // key that is already present throws ArgumentException.
                get { return TransformationMode.InterpolationTable; }
                set 
                {
                    // Only CompuTab is accepted; setting CompuTab again does nothing.
                    if (value != TransformationMode.InterpolationTable)
                        throw new ApplicationException("Unsupported transformation mode for CompuTab");
                }
            }

            /// <summary>
            /// Factor für die CompuTab-Implementierung.
            /// </summary>
            public double Factor { get; set; }

            /// <summary>
            /// Offset für die CompuTab-Implementierung.
            /// </summary>
            public double Offset { get; set; }

            /// <summary>
            /// Standardtext falls kein Eintrag für einen Wert gefunden wird.
            /// </summary>
            public string DefaultText { get; set; }
        }
        #endregion

        #region VTab info + instantiation

        /// <summary>
        /// VTab
        /// </summary>
        public class VTab: IVTabScaling
        {
            /// <summary>
            /// Starts as VerbalTable so a new table is valid before the mode is set.
            /// </summary>
            private TransformationMode _transformationMode = TransformationMode.VerbalTable;
            /// <summary>
            /// Readonly so the instance is never swapped; Clear empties it in place and entries
            /// stay in the order they were created.
            /// </summary>
            private readonly List<VTabEntry> _entries = new List<VTabEntry>();

            /// <summary>
            /// VTab
            /// </summary>
            public VTab()
            {
                // Factor 1 and Offset 0 leave values unscaled until the caller sets them.
                Factor = 1.0;
                Offset = 0.0;
                DefaultText = null;
            }

            /// <summary>
            /// Standardtext falls kein Eintrag für einen Wert gefunden wird.
            /// </summary>
            public string DefaultText { get; set; }

            /// <summary>
            /// Anzahl Einträge ausgeben.
            /// </summary>
            /// <returns>Anzahl Einträge</returns>
            public int GetEntryCount()
            {
                return _entries.Count;
            }

            /// <summary>
            /// Liefert einen bestimmten Eintrag.
            /// </summary>
            /// <param name="index">Zeilen-Index</param>
            /// <returns>Der Eintrag</returns>
            public IVTabRangeEntry GetEntry(int index)
            {
                // A negative index or one at or past GetEntryCount throws
                // ArgumentOutOfRangeException.
                return _entries[index];
            }

            /// <summary>
            /// Transformationsmode (Soll immer VerbalTable oder VerbalTableRange sein).
            /// <exception cref="ApplicationException">Der verwendete Modus ist weder VerbalTable noch VerbalTableRange</exception>
            /// </summary>
            public TransformationMode TransformationMode
            {
                get
                {
                    return _transformationMode;
                }
                set
                {
                    // Only the two VTab modes are accepted; on any other value the old mode stays.
                    if (value != TransformationMode.VerbalTable &&
                        value != TransformationMode.VerbalTableRange)
                        throw new ApplicationException("Unsupported transformation mode for VTab");
                    _transformationMode = value;
                }
            }

            /// <summary>
            /// Factor für die VTab-Implementierung.
            /// </summary>
            public double Factor { get; set; }

            /// <summary>
            /// Offset für die VTab-Implementierung.
            /// </summary>
            public double Offset { get; set; }

            /// <summary>
            /// Erzeugt einen neuen Eintrag.
            /// </summary>
            /// <returns>Der neue Eintrag</returns>
            public IVTabRangeEntry CreateNewEntry()
            {
                // The entry is stored before it is returned, so changes the caller makes to it
                // show up in the table.
                VTabEntry entry = new VTabEntry();
                _entries.Add(entry);
                return entry;
            }

            /// <summary>
            /// Löscht alle Einträge.
            /// </summary>
            public void Clear()
            {
                _entries.Clear();
            }
        }
        #endregion

        #region VTab entry info + instantiation

        /// <summary>
        /// Einzelner VTab-Eintrag.
        /// </summary>
        public class VTabEntry: IVTabRangeEntry, IComparable<IVTabRangeEntry>
        {
            /// <summary>
            /// Stays non-null through the getter even if null is written.
            /// </summary>
            private string displayText = string.Empty;

            /// <summary>
            /// Initialisiert ein neuen, einzelnen VTab-Eintrag.
            /// </summary>
            public VTabEntry()
            {
                // Every new entry covers 0 to 1 until the caller sets its bounds.
                SensorMin = 0.0;
                SensorMax = 1.0;
            }

            /// <summary>
            /// Minimal-Grenze für Sensorwerte.
            /// </summary>
            public double SensorMin { get; set; }

            /// <summary>
            /// Maximal-Grenze für Sensorwerte.
            /// </summary>
            public double SensorMax { get; set; }

            /// <summary>
            /// Wert, der für den jeweiligen Messpunkt angezeigt werden soll
            /// </summary>
            public string DisplayText
            {
                // Null is read back as an empty string, so the null branches in CompareTo are not
                // reached through this getter.
                get { return (this.displayText != null) ? this.displayText : string.Empty; }
                set { this.displayText = value; }
            }

            /// <summary>
            /// Vergleicht zwei Eiträge.
            /// </summary>
            /// <param name="entry">Eintrag mit dem verlgichen werden soll</param>
            /// <returns>-1, 0, +1</returns>
            /// <remarks>Vergleich berücksichtigt nur Sensor-Min, dann Sensor-Max, dann DisplayText</remarks>
            public int CompareTo(IVTabRangeEntry entry)
            {
                // Order is SensorMin, then SensorMax, then DisplayText; for example 0..1 "a" sorts
                // before 0..2 "a", which sorts before 1..1 "a".
                int retVal = 0;

                //Sensor-Min vergleichen
                if (this.SensorMin < entry.SensorMin)
                    retVal = -1;
                else if (this.SensorMin > entry.SensorMin)
                    retVal = 1;

                //Sensor-Max vergleichen
                else if (this.SensorMax < entry.SensorMax)
                    retVal = -1;
                else if (this.SensorMax > entry.SensorMax)
                    retVal = 1;

                //DisplayText vergleichen
                else if (this.DisplayText == null)
                {
                    // Null text sorts before any non-null text; two null texts are equal.
                    if (entry.DisplayText == null)
                        retVal = 0;
                    else
                        retVal = -1;
                }
                    // Ab hier ist DisplayText nicht mehr null
                else if (entry.DisplayText == null)
                    retVal = 1;
                else
                    retVal = this.DisplayText.CompareTo(entry.DisplayText);

                // The final text step uses string.CompareTo, which compares by the current
                // culture, not ordinally.
                return retVal;
            }
        }
        public ICanDBSignal CreateCanDBDynamicPDUSignal() => throw new NotAvailableException(this, "CreateCanDBDynamicPDUSignal");
        /// <summary>
        /// Null: no diagnostic signals; the import handler asks this to learn whether it imports them.
        /// </summary>
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal() => null;
        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse() => throw new NotAvailableException(this, "CreateDiagnosticNegativeResponse");
        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse() => throw new NotAvailableException(this, "CreateDiagnosticPositiveResponse");
        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter() => throw new NotAvailableException(this, "CreateDiagnosticResponseParameter");
        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode() => throw new NotAvailableException(this, "CreateDiagnosticTroubleCode");
        public IDltMessage CreateDltMessage() => throw new NotAvailableException(this, "CreateDltMessage");
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu) => throw new NotAvailableException(this, "CreateDltProtocolTcp");
        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu) => throw new NotAvailableException(this, "CreateDltProtocolUdp");
        public IDltSignal CreateDltSignal() => throw new NotAvailableException(this, "CreateDltSignal");
        public IDtcDop CreateDtcDop() => throw new NotAvailableException(this, "CreateDtcDop");
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal() => throw new NotAvailableException(this, "CreateFlexRayDynamicPDUSignal");
        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle() => throw new NotAvailableException(this, "CreateFlexRaySignalMultiCycle");
        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu) => throw new NotAvailableException(this, "CreateGmLanProtocol");
        public IGmLanExSignal CreateGmLanSignal() => throw new NotAvailableException(this, "CreateGmLanSignal");
        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category) => throw new NotAvailableException(this, "CreateGmLanTransmissionClass");
        public IPdu CreatePdu() => throw new NotAvailableException(this, "CreatePdu");
        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType) => throw new NotAvailableException(this, "CreatePduIpTransportLayer");
        public IPduMessage CreatePduMessage() => throw new NotAvailableException(this, "CreatePduMessage");
        public IPduProtocol CreatePduProtocol(IEcu ecu) => throw new NotAvailableException(this, "CreatePduProtocol");
        public IPduSignal CreatePduSignal() => throw new NotAvailableException(this, "CreatePduSignal");
        public ISomeIpMessage CreateSomeIpMessage() => throw new NotAvailableException(this, "CreateSomeIpMessage");
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu) => throw new NotAvailableException(this, "CreateSomeIpProtocol");
        public ISomeIpSignal CreateSomeIpSignal() => throw new NotAvailableException(this, "CreateSomeIpSignal");
        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType) => throw new NotAvailableException(this, "CreateSomeIpTransportLayer");
        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu) => throw new NotAvailableException(this, "CreateUdsProtocolCanFd");
        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu) => throw new NotAvailableException(this, "CreateUdsProtocolEth");
        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu) => throw new NotAvailableException(this, "CreateXcpProtocolCanFd");
        #endregion
    }
}
