/*
 * Describes how raw values are scaled, in three forms whose TransformationMode is fixed or
 * limited. Factor and offset scaling always reports FactorOffset and ignores writes. The CompuTab
 * form is itself a sorted dictionary of value pairs. The VTab form owns a list of range entries
 * that CreateNewEntry creates and returns for the caller to fill. VTab entries are ordered by
 * their range and then by their text.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Linear or default scaling
    /// </summary>
    public class ImporterFactorOffsetScaling : IFactorOffsetScaling
    {
        #region IScaling Members
        /// <summary>
        /// The setter discards the value, so the mode always reads FactorOffset.
        /// </summary>
        public TransformationMode TransformationMode
        {
            get
            {
                return TransformationMode.FactorOffset;
            }
            set
            {
            }
        }

        public double Factor { get; set; }

        public double Offset { get; set; }

        #endregion
    }

    /// <summary>
    /// CompuTab scaling
    /// </summary>
    public class ImporterCompuTabScaling : SortedDictionary<double, double>, ICompuTabScaling
    {
        /// <summary>
        /// Being a SortedDictionary, the table keeps one value per key: Add with an existing key
        /// throws ArgumentException, and enumeration runs in ascending key order.
        /// </summary>
        public ImporterCompuTabScaling()
        {
            Factor = 1.0;
            Offset = 0.0;
            DefaultText = null;
        }

        public TransformationMode TransformationMode
        {
            get
            {
                return TransformationMode.InterpolationTable;
            }
            // Only InterpolationTable is accepted. Any other mode throws, so the mode never changes.
            set
            {
                if (value != TransformationMode.InterpolationTable)
                    throw new ApplicationException("Unsupported transformation mode for CompuTab");
            }
        }

        // CompuTab with factor and offset not supported yet
        public double Factor { get; set; }
        public double Offset { get; set; }

        #region Fibex export
        public string DefaultText { get; set; }
        #endregion
    }

    /// <summary>
    /// VTab scaling
    /// </summary>
    public class ImporterVTabScaling : IVTabScaling
    {
        /// <summary>
        /// Starts in the factor/offset variant. Only VerbalTable or VerbalTableRange can be set.
        /// </summary>
        private TransformationMode transformationMode = TransformationMode.VerbalTableRange;
        /// <summary>
        /// Entries stay in creation order; nothing in this class sorts them, even though each entry
        /// implements IComparable.
        /// </summary>
        private readonly List<ImporterVTabEntry> entries = new List<ImporterVTabEntry>();

        public ImporterVTabScaling()
        {
            Factor = 1.0;
            Offset = 0.0;
            DefaultText = null;
        }

        // Returns the default value if no matching entry was found
        public string DefaultText { get; set; }


        public int GetEntryCount()
        {
            return entries.Count;
        }

        /// <summary>
        /// index must lie between 0 and GetEntryCount() - 1, or the list indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public IVTabRangeEntry GetEntry(int index)
        {
            return entries[index];
        }
        public TransformationMode TransformationMode
        {
            get
            {
                return transformationMode;
            }
            set
            {
                // Example: setting FactorOffset throws before the assignment, so the previous mode
                // stays in place.
                if (value != TransformationMode.VerbalTable && value != TransformationMode.VerbalTableRange)
                    throw new ApplicationException("Unsupported transformation mode for VTab");
                transformationMode = value;
            }
        }

        public double Factor { get; set; }

        public double Offset { get; set; }

        /// <summary>
        /// The entry is stored before it is returned, so the caller fills in its range and text
        /// directly on the stored object. A new entry starts with the range 0.0 to 1.0 and empty
        /// text.
        /// </summary>
        public IVTabRangeEntry CreateNewEntry()
        {
            ImporterVTabEntry newEntry = new ImporterVTabEntry();
            entries.Add(newEntry);
            return newEntry;
        }

        /// <summary>
        /// Removes only the entries; the mode, factor, offset and default text stay as they were.
        /// </summary>
        public void Clear()
        {
            entries.Clear();
        }
    }

    /// <summary>
    /// VTab entry
    /// </summary>
    public class ImporterVTabEntry : IVTabRangeEntry, IComparable<IVTabRangeEntry>
    {
        public ImporterVTabEntry()
        {
            SensorMin = 0.0;
            SensorMax = 1.0;
        }

        public double SensorMin { get; set; }

        public double SensorMax { get; set; }

        private string displayText = string.Empty;
        public string DisplayText
        {
            get
            {
                // A stored null reads back as an empty string, so DisplayText of this class never
                // returns null.
                return (displayText != null) ? displayText : string.Empty;
            }
            set
            {
                displayText = value;
            }
        }

        #region IComparable<IVTabRangeEntry> Members

        /// <summary>
        /// Orders by SensorMin, then SensorMax, then display text, with a null text sorting before
        /// any other text. Example: (0, 1, "a") against (0, 2, "a") returns -1 on SensorMax. entry
        /// must be non-null.
        /// </summary>
        public int CompareTo(IVTabRangeEntry entry)
        {
            if (this.SensorMin < entry.SensorMin)
            {
                return -1;
            }
            else if (this.SensorMin > entry.SensorMin)
            {
                return 1;
            }

            if (this.SensorMax < entry.SensorMax)
            {
                return -1;
            }
            else if (this.SensorMax > entry.SensorMax)
            {
                return 1;
            }

            if (this.DisplayText == null)
            {
                if (entry.DisplayText != null)
                {
                    return -1;
                }

                return 0;
            }
            else if (entry.DisplayText == null)
            {
                return 1;
            }

            return this.DisplayText.CompareTo(entry.DisplayText);
        }

        #endregion
    }
}
