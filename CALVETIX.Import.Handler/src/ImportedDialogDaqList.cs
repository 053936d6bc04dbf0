/*
 * Models DAQ lists that collect imported signals, with a CCP variant that adds CAN settings and a
 * cached validity check. The constructors chain down to the parameterless one, which sets
 * DaqType.NotAssigned and a sample interval of 1000 before name, key and numbers are filled in.
 * AddSignal and RemoveSignal keep each signal's Parent in step with list membership and mark the
 * list as changed. That mark tells the CCP list to recompute IsValid on its next read. The static
 * helpers derive a display name and a key from any IDaqList when lists are copied.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Implementation of the generic <see cref="IDaqListImporter"/> interface. Designed only for the <see cref="IImportObjectCreationFactory"/>.
    /// Used to read signals from a signal import file into a measurement fill reader.
    /// </summary>
    public class ImportedDialogDaqList : SignalList, IDaqListImporter
    {
        #region Konstruktoren

        /// <inheritdoc />
        protected ImportedDialogDaqList()
        {
            DaqType = DaqType.NotAssigned;
            SampleInterval = 1000.0;
        }

        /// <inheritdoc />
        protected ImportedDialogDaqList(string listName, string listKey, uint eventNr, uint listNr, DaqType type)
            : this()
        {
            // Through the shorter constructors the key equals the name, and event and list numbers
            // are 0.
            Name = listName;
            ListKey = listKey;
            EventNumber = eventNr;
            ListNumber = listNr;
            DaqType = type;
        }

        /// <inheritdoc />
        protected ImportedDialogDaqList(string listName, uint eventNr, uint listNr, DaqType type)
            : this(listName, listName, eventNr, listNr, type)
        {
        }

        /// <inheritdoc />
        public ImportedDialogDaqList(string listName, DaqType type)
            : this(listName, 0, 0, type)
        {
        }
               
        #endregion
        /// <inheritdoc />
        public DaqType DaqType { get; set; }

        /// <inheritdoc />
        public bool CanCombineSignals { get; set; }

        /// <inheritdoc />
        public int MaxPollingChannelCount { get; set; }

        /// <inheritdoc />
        public bool ConsiderBitMask { get; set; }

        /// <inheritdoc />
        public bool CanSplitSignals { get; set; }

        /// <inheritdoc />
        public double SampleInterval { get; set; }

        /// <inheritdoc />
        public virtual bool IsValid => true;

        /// <inheritdoc />
        public void SetSamplePeriod(double value)
        {
            SampleInterval = value;
        }

        #region IDaqListHandleImporter Members

        private string _listKey;
        
        public string ListKey
        {
            get
            {
                // A null key falls back to Name; an empty string is returned as it is.
                if (_listKey == null)
                {
                    return Name;
                }
                return _listKey;
            }
            set => _listKey = value;
        }

        /// <inheritdoc />
        public uint EventNumber { get; set; }

        /// <inheritdoc />
        public uint ListNumber { get; set; }
        #endregion

        /// <inheritdoc />
        protected bool ListChanged = true;

        /// <inheritdoc />
        public void AddSignal(ISignal signal, bool signalAlreadyExists)
        {
            // Parent is set before the signal is added; ListChanged is raised so a cached validity
            // result is recomputed.
            signal.Parent = this;

            GetSignalList().Add(signal);

            ListChanged = true;

        }

        /// <inheritdoc />
        public void RemoveSignal(ISignal signal, bool signalWillBeReused)
        {
            // Parent is cleared after removal, and ListChanged is raised as in AddSignal.
            GetSignalList().Remove(signal);
            signal.Parent = null;


            ListChanged = true;
        }

        /// <inheritdoc />
        public void Clear()
        {
            // Empties the list directly, without clearing each signal's Parent or setting
            // ListChanged.
            GetSignalList().Clear();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return Name;
        }

        /// <inheritdoc />
        public int CompareTo(object obj)
        {
            // Any object that is not an ImportedDialogDaqList, including null, makes this list
            // sort before it (-1).
            var daqListInfo = obj as ImportedDialogDaqList;
            if (daqListInfo == null)
            {
                return -1;
            }

            // Lists with equal names order by DaqType and then by EventNumber, otherwise by name.
            // Example: two lists named A with the same type and events 3 and 5 compare as -1, from
            // 3.CompareTo(5).
            if (Name.Equals(daqListInfo.Name))
            {
                if (DaqType != daqListInfo.DaqType)
                {
                    return DaqType.CompareTo(daqListInfo.DaqType);
                }

                return EventNumber.CompareTo(daqListInfo.EventNumber);
            }
            return Name.CompareTo(daqListInfo.Name);
        }

        #region Hilfsmethoden

        /// <summary>
        /// Nimmt die übergebene <see cref="IDaqList"/> und berechnet daraus einen unique key.
        /// Das Format des keys ist:
        /// Name (daqList.ListKey) falls Name != daqList.ListKey
        /// daqList.ListKey sonst.
        /// </summary>
        /// <param name="daqList">Liste die einen unique key bekommen soll.</param>
        /// <returns>String Darstellung des Unique Keys.</returns>
        protected static string GetDaqListName(IDaqList daqList)
        {
            string displayName;

            // Example: key K1 and name Temp give K1 (Temp); equal key and name give just the key;
            // a missing or empty key, or a list that is not an importer, gives the plain name.
            var listImporter = daqList as IDaqListImporter;
            if (!string.IsNullOrEmpty(listImporter?.ListKey))
            {
                if (listImporter.ListKey != listImporter.Name)
                {
                    displayName = $"{listImporter.ListKey} ({listImporter.Name})";
                }
                else
                {
                    displayName = listImporter.ListKey;
                }
            }
            else
            {
                displayName = daqList.Name;
            }

            return displayName;
        }

        /// <summary>
        /// Gibt den Schlüssel einer DAQ-Liste zurück
        /// </summary>
        /// <param name="daqList">Liste die einen unique key bekommen soll.</param>
        /// <returns>Schluessel der Liste</returns>
        protected static string GetDaqListKey(IDaqList daqList)
        {
            var listImporter = daqList as IDaqListImporter;
            // Same fallback as GetDaqListName, but without the name appended.
            return !string.IsNullOrEmpty(listImporter?.ListKey) ? listImporter.ListKey : daqList.Name;
        }

        #endregion

    }

    /// <summary>
    /// Implementation of the <see cref="ICcpDaqList"/> interface.
    /// </summary>
    public class ImportedCcpDaqList : ImportedDialogDaqList, ICcpDaqList
    {
        #region Konstruktoren

        /// <inheritdoc />
        public ImportedCcpDaqList()
        {
        }

        /// <inheritdoc />
        public ImportedCcpDaqList(string listName, string listKey, uint eventNr, uint listNr, DaqType type) : base(listName, listKey, eventNr, listNr, type)
        {
        }

        /// <inheritdoc />
        public ImportedCcpDaqList(string listName, uint eventNr, uint listNr, DaqType type) : base(listName, eventNr, listNr, type)
        {
        }

        /// <inheritdoc />
        public ImportedCcpDaqList(ICcpDaqList daqList) : this(GetDaqListName(daqList), GetDaqListKey(daqList), 
            daqList.EventNumber, daqList.ListNumber,daqList.DaqType)
        {
            // The base got the display name from GetDaqListName, so a copied list whose key
            // differs from its name is named like K1 (Temp) while ListKey keeps K1.
            CanId = daqList.CanId;
            FirstPid = daqList.FirstPid;
            ListLength = daqList.ListLength;
            ListNumber = daqList.ListNumber;
            // SampleInterval replaces the default 1000, and the copy gets the same Parent as the
            // source.
            SampleInterval = daqList.SampleInterval;
            Parent = daqList.Parent;

            var daqListImporter = daqList as IDaqListImporter;
            // A source that is not an importer gets no polling-channel limit, int.MaxValue.
            MaxPollingChannelCount = daqListImporter?.MaxPollingChannelCount ?? int.MaxValue;
        }
        #endregion

        #region ICcpDaqListHandleImporter Members

        /// <inheritdoc />
        public uint CanId { get; set; }
        
        /// <inheritdoc />
        public uint FirstPid { get; set; }


        /// <inheritdoc />
        public byte ListLength { get; set; }
        #endregion

        /// <inheritdoc />
        public void AddSignal(ICcpSignal sig, bool signalAlreadyExists)
        {
            // Forwards to the ISignal overload so Parent and ListChanged are handled the same way.
            base.AddSignal(sig, signalAlreadyExists);
        }

        /// <inheritdoc />
        public void RemoveSignal(ICcpSignal sig, bool signalWillBeReused)
        {
            // Forwards to the ISignal overload, which clears Parent and raises ListChanged.
            base.RemoveSignal(sig, signalWillBeReused);
        }

        /// <inheritdoc />
        public override bool IsValid
        {
            get
            {
                // The fill-level check runs on the first read, since ListChanged starts true, and
                // again after AddSignal or RemoveSignal; other reads return the cached _listValid.
                if (ListChanged)
                {
                    _listValid = DaqListFillLevelInfo.IsValid(this);
                }
                // Reset after each read, so later reads reuse the cached result until the list
                // changes again.
                ListChanged = false;

                return _listValid;
            }
        }
        /// <summary>
        /// Result of the last DaqListFillLevelInfo.IsValid call.
        /// </summary>
        private bool _listValid;
    }
}
