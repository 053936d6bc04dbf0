/*
 * Holds a verbal table for import: a list of range entries that map sensor ranges to display
 * texts, plus factor and offset scaling, an identifier, a comment and a default text. Entries are
 * added through CreateNewEntry, which appends an empty entry and returns that same object for the
 * caller to fill in, and they are read back by position through GetEntryCount and GetEntry.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public class CompuVTabScalingImporter : List<IVTabRangeEntry>, IVTabScalingImporter
    {
        /// <summary>
        /// Factor 1 and offset 0 make the scaling an identity until an importer sets other values.
        /// </summary>
        public CompuVTabScalingImporter()
        {
            DefaultText = null;
            Factor = 1;
            Offset = 0;
        }

        #region IVTabScaling Members

        public IVTabRangeEntry CreateNewEntry()
        {
            // Create new Entry and store it in the list
            VTabRangeEntryImporter newEntry = new VTabRangeEntryImporter(0, 0, null);
            // The returned entry is the list element itself, so setting SensorMin, SensorMax or
            // DisplayText on it changes the table directly.
            Add(newEntry);

            return newEntry;
        }

        public int GetEntryCount()
        {
            return Count;
        }

        public IVTabRangeEntry GetEntry(int index)
        {
            // Uses the List indexer, so an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            return this[index];
        }

        public TransformationMode TransformationMode
        {
            get
            {
                return transformationMode;
            }
            set
            {
                if ((transformationMode != TransformationMode.Unkown) && (transformationMode != TransformationMode.Integer))
                {
                    throw new ApplicationException("Unsupported transformation mode for CompuVTabRange");
                }
                else
                {
                    transformationMode = value;
                }
            }
        }

        #endregion

        #region IFactorOffsetScaling Members

        public double Factor { get; set; }
        public double Offset { get; set; }

        #endregion

        #region IVTabImporter Members

        public string Comment { get; set; }
        public string Identifier { get; set; }
        /// <summary>
        /// Fixed to TAB_VERB, whatever entries the list holds.
        /// </summary>
        public CompuVTabType TableType
        {
            get
            {
                return CompuVTabType.TAB_VERB;
            }
        }
        public string DefaultText { get; set; }
        public bool IsIntegerRange { get; set; }

        #endregion

        private TransformationMode transformationMode = TransformationMode.Unkown;
    }
}
