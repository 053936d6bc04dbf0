/*
 * Stores the description data of one imported ECU: file, EPK, version and source fields, plus its
 * own protocol list. AddProtocol makes the ECU the protocol's parent. The copy constructor builds
 * a second ECU with the same values and a separate list holding the same protocols. CompareEcus
 * takes one other ECU per call and only ever sets the four Mixed flags. After several calls, each
 * flag therefore shows whether any compared ECU differed in that value.
 */
using System;
using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    public class ImportedEcu : SignalList, IEcu, IEcuImporter
    {
        private string a2LFile = string.Empty;
        private string epk = string.Empty;
        private short ecuType;
        private uint epkAddress;
        /// <summary>
        /// Readonly and created per instance, so each ECU, including a copy, owns a distinct list
        /// object.
        /// </summary>
        readonly IParamObjectList protoList = new ImportedParamObjectList();
        private string sgbd = string.Empty;
        /// <summary>
        /// Defaults to the time the instance is created, not to a date read from any source.
        /// </summary>
        private DateTime sourceDate = DateTime.Now;
        private string sourcePath = string.Empty;
        private string version = string.Empty;

        private string ecuKey = string.Empty;

        public ImportedEcu()
        {
            
        }

        /// <summary>
        /// Copies the stored values but not ProjectName, which stays null, and not the four Mixed
        /// flags, which start false.
        /// </summary>
        public ImportedEcu(ImportedEcu ecu)
        {
            Parent = ecu.Parent;
            a2LFile = ecu.A2LFile;
            ecuType = ecu.ecuType;
            epk = ecu.Epk;
            epkAddress = ecu.EpkAddress;
            // The copy gets its own protocol list holding the source's protocols, so protocols
            // added to or removed from either ECU later do not appear in the other.
            foreach (IProtocol protocol in ecu.Protocols)
            {
                protoList.Add(protocol);
            }
            sgbd = ecu.Sgbd;
            sourceDate = ecu.SourceDate;
            sourcePath = ecu.SourcePath;
            version = ecu.Version;
            ecuKey = ecu.EcuKey;
        }

        /// <summary>
        /// Sets the protocol's Parent before adding it. The copy constructor adds protocols without
        /// changing their Parent.
        /// </summary>
        public void AddProtocol(IProtocol protocol)
        {
            protocol.Parent = this;
            protoList.Add(protocol);
        }

        #region IEcu Members

        public string A2LFile
        {
            get => a2LFile;
            set => a2LFile = value;
        }

        public short EcuType
        {
            get => ecuType;
            set => ecuType = value;
        }

        public string Epk
        {
            get => epk;
            set => epk = value;
        }

        public uint EpkAddress
        {
            get => epkAddress;
            set => epkAddress = value;
        }

        public IParamObjectList Protocols => protoList;

        /// <summary>
        /// Removes the protocol from the list only; its Parent is left pointing at this ECU.
        /// </summary>
        public void RemoveProtocol(IProtocol protocol)
        {
            protoList.Remove(protocol);
        }

        public string Sgbd
        {
            get => sgbd;
            set => sgbd = value;
        }

        public DateTime SourceDate
        {
            get => sourceDate;
            set => sourceDate = value;
        }

        public string SourcePath
        {
            get => sourcePath;
            set => sourcePath = value;
        }

        public string Version
        {
            get => version;
            set => version = value;
        }

        public string EcuKey
        {
            get => ecuKey;
            set => ecuKey = value;
        }

        public string ProjectName { get; set; }

        #endregion

        #region Mixed Property Function

        public bool EcuKeyMixed { get; set; }

        public bool VersionMixed { get; set; }

        public bool EpkMixed { get; set; }

        public bool EpkAddressMixed { get; set; }

        /// <summary>
        /// A null ECU counts as differing in every value. Equals is called on this ECU's own key,
        /// version and EPK, so none of them may have been set to null. Example: versions "1.0" and
        /// "1.1" set VersionMixed. A later call with an ECU of version "1.0" leaves it true.
        /// </summary>
        public void CompareEcus(ImportedEcu ecu)
        {
            if (ecu == null)
            {
                EcuKeyMixed = true;
                VersionMixed = true;
                EpkMixed = true;
                EpkAddressMixed = true;
                return;
            }

            if (!ecuKey.Equals(ecu.EcuKey))
            {
                EcuKeyMixed = true;
            }

            if (!version.Equals(ecu.Version))
            {
                VersionMixed = true;
            }

            if (!epk.Equals(ecu.Epk))
            {
                EpkMixed = true;
            }

            // EPK addresses are compared as unsigned numbers, so 0x100 and 256 count as equal.
            if (!epkAddress.Equals(ecu.EpkAddress))
            {
                EpkAddressMixed = true;
            }
        }

        #endregion
    }
}
