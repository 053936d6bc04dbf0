using Shat = CALVETIX.Shared.Types;
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using ISignal = CALVETIX.Acquisition.Model.ISignal;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Klasse für ECU-Objekte (CanDB)
    /// </summary>
    public class CanDbEcu: CanDbObject, IEcu
    {
        #region IEcu Members

        /// <summary>
        /// Read-write property.
        /// Gibt die A2L-Datei für den Kalibrierungszugriff an.
        /// </summary>
        public string A2LFile { get; set; }

        public string EcuKey { get; set; }

        /// <summary>
        /// Read-write property.
        /// Import-Quelle.
        /// </summary>
        public string SourcePath { get; set; }

        /// <summary>
        /// Read-write property.
        /// Import-Datum.
        /// </summary>
        public DateTime SourceDate { get; set; }

        /// <summary>
        /// Read-write property.
        /// Version der ECU-Software.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Read-write property.
        /// Version der ECU-Kalibrierung.
        /// </summary>
        public string Epk { get; set; }

        /// <summary>
        /// Read-write property.
        /// Adresse des EPK.
        /// </summary>
        public UInt32 EpkAddress { get; set; }

        /// <summary>
        /// Read-write property.
        /// Pfad mit SGBD-Beschreibung.
        /// </summary>
        public string Sgbd { get; set; }

        /// <summary>
        /// Stored as given; no range check is done on this value.
        /// </summary>
        public Int16 EcuType { get; set; }

        /// <summary>
        /// Fügt ein Softwareprotokoll zur ECU hinzu.
        /// </summary>
        /// <param name="protocol"></param>
        public void AddProtocol(IProtocol protocol)
        {
            // Protocols are held as ordinary children, so the Protocols property and the signal
            // lookups of CanDbObject both see them.
            AddChild(protocol);
        }

        /// <summary>
        /// Built anew on each read from the current children of type IProtocol; the false argument
        /// is passed to GetChildListWithType.
        /// </summary>
        public IParamObjectList Protocols
        {
            // Adding to or removing from the returned list is not the same as AddProtocol or
            // RemoveProtocol.
            get { return GetChildListWithType(typeof(IProtocol),false); }
        }
        /// <summary>
        /// Entfernt ein Softwareprotokoll aus der ECU.
        /// </summary>
        /// <param name="protocol"></param>
        public void RemoveProtocol(IProtocol protocol)
        {
            // Pairs with AddProtocol; the protocol is removed from the children of this ECU.
            RemoveChild(protocol);
        }

        #endregion
    }

}
