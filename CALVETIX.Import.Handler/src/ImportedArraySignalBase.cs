using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    using System;

    public abstract class ImportedArraySignalBase : ImportedSignalBase, IMultidimensionalArraySignal
    {
        /// <summary>
        /// Some array signals in imported files have different start indices, so we have a mixture of signals
        /// that do not start with the same index.
        /// </summary>
        public bool ArraySizeMixed { get; set; }

        public IndexMode ArrayLayoutMode { get; set; } = IndexMode.RowDir;

        /// <summary>
        /// The constructor to hand over the signal name
        /// </summary>
        /// <param name="n">The signal name</param>
        /// <param name="k">The long name of the signal</param>
        protected ImportedArraySignalBase(String n, String k)
            : base(n, k)
        {
			// Cleared here and never reset by this class; only CompareSignalProperties sets it, so
			// one mismatch against any compared signal keeps the flag true.
			ArraySizeMixed = false;
			// -1 marks the index as not yet set; a reader must assign it before the value means
			// anything.
			ArrayIndex = -1; //array dimensions needs explicit setting
			ArrayLayoutMode = IndexMode.RowDir;
            ArrayDimensionSizeX = 0;
            ArrayDimensionSizeY = 0;
            ArrayDimensionSizeZ = 0;
        }
        /// <summary>
        /// Copy constructor to copy the content of the given ImportedArraySignal
        /// </summary>
        /// <param name="sig">The imported signal to copy</param>
        protected internal ImportedArraySignalBase(ImportedArraySignalBase sig)
            : base(sig)
        {
            // The copy starts unflagged even when the source was flagged, so a mix seen on the
            // source is not carried over.
            ArraySizeMixed = false;
            ArrayIndex = sig.ArrayIndex;
            ArrayLayoutMode = sig.ArrayLayoutMode;
            ArrayDimensionSizeX = sig.ArrayDimensionSizeX;
            ArrayDimensionSizeY = sig.ArrayDimensionSizeY;
            ArrayDimensionSizeZ = sig.ArrayDimensionSizeZ;
        }

        /// <summary>
        /// Compares an arraysignal's properties for the import dialog
        /// </summary>
        /// <param name="sig"></param>
        public override void CompareSignalProperties( ImportedSignalBase sig )
        {
            // Base properties are compared first, so they are checked even when an array field
            // differs and the method returns early.
            base.CompareSignalProperties( sig );
            // The argument is cast without a check; passing a signal that is not an
            // ImportedArraySignalBase throws InvalidCastException.
            if ( ArrayIndex != ( (ImportedArraySignalBase) sig ).ArrayIndex )
            {
                // Once one field differs, the rest are not checked, because any difference marks
                // the sizes as mixed.
                ArraySizeMixed = true;
                return;
            }
            if ( ArrayDimensionSizeX != ( (ImportedArraySignalBase) sig ).ArrayDimensionSizeX )
            {
                ArraySizeMixed = true;
                return;
            }
            if ( ArrayDimensionSizeY != ( (ImportedArraySignalBase) sig ).ArrayDimensionSizeY )
            {
                ArraySizeMixed = true;
                return;
            }
            if ( ArrayDimensionSizeZ != ( (ImportedArraySignalBase) sig ).ArrayDimensionSizeZ )
            {
                ArraySizeMixed = true;
                return;
            }
            // Layout counts as a size difference: the same dimensions stored row-major and
            // column-major still set the flag.
            if ( ArrayLayoutMode != ( (ImportedArraySignalBase) sig ).ArrayLayoutMode )
            {
                ArraySizeMixed = true;
                return;
            }
        }

        #region IArraySignal Members

        /// <summary>
        /// The signal's array index
        /// </summary>
        public int ArrayIndex { get; set; }

        /// <summary>
        /// The signal's name without the array index is retrieved
        /// </summary>
        public string SplittedName
        {
	        // Always empty, whatever the signal name is.
	        get { return string.Empty; }
        }
        #endregion

        /// <summary>
        /// Size of the array's X dimension
        /// </summary>
        public int ArrayDimensionSizeX { get; set; }
        /// <summary>
        /// Size of the array's Y dimension
        /// </summary>
        public int ArrayDimensionSizeY { get; set; }
        /// <summary>
        /// Size of the array's Z dimension
        /// </summary>
        public int ArrayDimensionSizeZ { get; set; }
    }
}
