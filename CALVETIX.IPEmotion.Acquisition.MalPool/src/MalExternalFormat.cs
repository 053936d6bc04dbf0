/*
 * Describes one external file format as a set of named values. Each property reads its entry
 * through GetValue with a fallback default and writes it through ChangeValue under one of the key
 * constants below. Most settings are strings that default to empty or flags that default to false.
 * The symbol is kept as raw bytes and is also offered as Base64 text and as a bitmap from
 * GetStretchedGlyph. An attached UI condition lives in the child list and is created on first
 * read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalExternalFormat : MalPoolObjectWithType
    {
        #region Definitions
        /// <summary>
        /// These strings are the keys the values are stored under. Renaming one leaves values
        /// stored under the old key unreachable through these properties, which then return their
        /// defaults.
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        public const string PARAMETER_DESCRIPTION = "description";
        public const string PARAMETER_HINT = "hint";
        public const string PARAMETER_SYMBOL = "symbol";
        public const string PARAMETER_BEGIN_GROUP = "beginGroup";
        public const string PARAMETER_FILE_NAME = "fileName";
        public const string PARAMETER_FILE_FILTER = "fileFilter";
        public const string PARAMETER_MEASUREMENT_DATA = "measurementData";
        public const string PARAMETER_CAN_CANCEL = "canCancel";
        public const string PARAMETER_IMPORT_EXECUTION = "importExecution";
        public const string PARAMETER_IMPORT_VALIDATION = "importValidation";
        public const string PARAMETER_IMPORT_SELECTION = "importSelection";
        public const string PARAMETER_EXPORT_EXECUTION = "exportExecution";
        public const string PARAMETER_EXPORT_VALIDATION = "exportValidation";
        public const string PARAMETER_EXPORT_FILE_NAME = "exportFileName";
        public const string PARAMETER_EXPORT_SELECTION = "exportSelection";

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the caption of this external file format
        /// </summary>
        public string Caption
        {
            get { return GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// Gets or sets the description of this external file format
        /// </summary>
        public string Description
        {
            get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        /// <summary>
        /// Gets or sets the hint of this external file format
        /// </summary>
        public string Hint
        {
            // With no hint stored, the current Description is returned, and if that is also unset
            // the result is empty.
            get { return GetValue(PARAMETER_HINT, Description); }
            set { ChangeValue(PARAMETER_HINT, value); }
        }

        /// <summary>
        /// Gets or sets the symbol of this external file format
        /// </summary>
        public byte[] Symbol
        {
            // Returns null when nothing is stored under the symbol key.
            get { return (byte[]) GetValue(PARAMETER_SYMBOL, null); }
            set { ChangeValue(PARAMETER_SYMBOL, value); }
        }

        public string SymbolString
        {
            // A null symbol gives an empty string; otherwise the bytes are Base64-encoded, so {1,
            // 2, 3} gives "AQID".
            get { return Symbol == null ? string.Empty : Convert.ToBase64String(Symbol); }
            // Decoding throws FormatException on text that is not Base64 and ArgumentNullException
            // on null. An empty string stores an empty array rather than null, so SymbolString
            // reads back as empty while Symbol is non-null.
            set { Symbol = Convert.FromBase64String(value); }
        }

        /// <summary>
        /// Gets or sets whether or not this external file format begins a new group
        /// </summary>
        public bool BeginGroup
        {
            get { return GetValue(PARAMETER_BEGIN_GROUP, false); }
            set { ChangeValue(PARAMETER_BEGIN_GROUP, value); }
        }

        public string FileName
        {
            get { return base.GetValue(PARAMETER_FILE_NAME, string.Empty); }
            set { base.ChangeValue(PARAMETER_FILE_NAME, value); }
        }

        public string FileFilter
        {
            get { return GetValue(PARAMETER_FILE_FILTER, string.Empty); }
            set { ChangeValue(PARAMETER_FILE_FILTER, value); }
        }

        public bool MeasurementData
        {
            get { return GetValue(PARAMETER_MEASUREMENT_DATA, false); }
            set { ChangeValue(PARAMETER_MEASUREMENT_DATA, value); }
        }

        public bool CanCancel
        {
            get { return GetValue(PARAMETER_CAN_CANCEL, false); }
            set { ChangeValue(PARAMETER_CAN_CANCEL, value); }
        }

        public string ImportValidation
        {
            get { return GetValue(PARAMETER_IMPORT_VALIDATION, string.Empty); }
            set { ChangeValue(PARAMETER_IMPORT_VALIDATION, value); }
        }

        public string ImportSelection
        {
            get { return GetValue(PARAMETER_IMPORT_SELECTION, string.Empty); }
            set { ChangeValue(PARAMETER_IMPORT_SELECTION, value); }
        }

        public string ImportExecution
        {
            get { return GetValue(PARAMETER_IMPORT_EXECUTION, string.Empty); }
            set { ChangeValue(PARAMETER_IMPORT_EXECUTION, value); }
        }

        public string ExportValidation
        {
            get { return GetValue(PARAMETER_EXPORT_VALIDATION, string.Empty); }
            set { ChangeValue(PARAMETER_EXPORT_VALIDATION, value); }
        }

        public string ExportFileName
        {
            get { return GetValue(PARAMETER_EXPORT_FILE_NAME, string.Empty); }
            set { ChangeValue(PARAMETER_EXPORT_FILE_NAME, value); }
        }

        public string ExportSelection
        {
            get { return GetValue(PARAMETER_EXPORT_SELECTION, string.Empty); }
            set { ChangeValue(PARAMETER_EXPORT_SELECTION, value); }
        }

        public string ExportExecution
        {
            get { return GetValue(PARAMETER_EXPORT_EXECUTION, string.Empty); }
            set { ChangeValue(PARAMETER_EXPORT_EXECUTION, value); }
        }

        public Bitmap LargeSymbol
        {
            // The bitmap is built from the current Symbol bytes on every read, with 32 passed as
            // the target size.
            get { return GetStretchedGlyph(Symbol, 32); }
        }
        #endregion

        #region UI Condition Related Properties
        /// <summary>
        /// Returns the <see cref="MalUiCondition"/> object for this external format or create it if it does not exist 
        /// and add it as a child and returns it.
        /// </summary>
        public MalUiCondition UiCondition
        {
            get
            {
                // Returns the first MalUiCondition among the children; any later ones are never
                // returned here.
                foreach (ParamObject child in ChildList)
                {
                    if (child is MalUiCondition)
                        return child as MalUiCondition;
                }

                // With none found, a new condition is added straight to the child list during a
                // read, without SetModified, so a plain read can change the children.
                MalUiCondition uiCondition = new MalUiCondition();
                childList.Add(uiCondition);
                return uiCondition;
            }
            set
            {
                // Reading UiCondition here creates and adds one when none exists, so the check
                // passes either way. Remove then takes out the first existing condition or that
                // fresh one.
                if (UiCondition != null)
                    childList.Remove(UiCondition);

                // The new value is appended and the object is marked modified. Any MalUiCondition
                // children beyond the first stay in the list.
                childList.Add(value);
                SetModified();
            }
        }
        #endregion
    }
}
