/*
 * Stores a verbal-table scaling as a list of range entries, with a factor, an offset, a default
 * text and a transformation mode. Callers grow the table through CreateNewEntry, which appends an
 * empty entry and returns it for filling in. They read it back through GetEntryCount and GetEntry.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler.Properties;

namespace CALVETIX.Import.Handler
{
    [SuppressMessage("Design", "MA0048:File name must match type name", Justification = "Vector tableScaling name is similar to Interface but has a different concept.")]
    internal class ImportedVTabScaling : List<IVTabRangeEntry>, IVTabScalingImporter
    {
        /// <summary>
        /// Starts as VerbalTable; the setter keeps the value limited to the two verbal table modes.
        /// </summary>
        private TransformationMode transformationMode = TransformationMode.VerbalTable;

        public ImportedVTabScaling()
        {
            DefaultText = null;
            Factor = 1;
            Offset = 0;
        }

        public TransformationMode TransformationMode
        {
            get => transformationMode;
            set
            {
                // Any mode other than VerbalTableRange or VerbalTable is rejected with an
                // ApplicationException, and the stored mode stays unchanged.
                if (value != TransformationMode.VerbalTableRange
                    && value != TransformationMode.VerbalTable)
                {
                    throw new ApplicationException(Resources.ERROR_UNSUPPORTED_VTAB_MODE);
                }
                transformationMode = value;
            }
        }

        public double Factor { get; set; }

        public double Offset { get; set; }

        public string DefaultText { get; set; }

        /// <summary>
        /// Each call adds exactly one entry, created with both bounds 0 and a null text, so the
        /// entry count grows by one per call.
        /// </summary>
        public IVTabRangeEntry CreateNewEntry()
        {
            IVTabRangeEntry newImportedEntry = new VTabRangeEntryImporter(0, 0, null);
            Add(newImportedEntry);
            return newImportedEntry;
        }

        public int GetEntryCount()
        {
            return Count;
        }

        /// <summary>
        /// Uses the list indexer, so an index outside 0 to Count minus 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IVTabRangeEntry GetEntry(int index)
        {
            return this[index];
        }

        public string Comment { get; set; }

        public string Identifier { get; set; }

        /// <summary>
        /// Reported as TAB_VERB whatever TransformationMode is set to.
        /// </summary>
        public CompuVTabType TableType => CompuVTabType.TAB_VERB;

        // IVTabScaling
        public bool IsIntegerRange { get; set; }
    }
}
