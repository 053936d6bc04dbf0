using System;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    ///     Export Argument
    /// </summary>
    public class ExportGridEventArgs : EventArgs
    {
        // ReSharper disable InconsistentNaming
        public IPEGrid exportGrid;
        // ReSharper restore InconsistentNaming

        public ExportGridEventArgs(IPEGrid grid)
        {
            // The grid is stored as passed, with no null check, so handlers must allow for a null
            // exportGrid.
            exportGrid = grid;
        }
    }
}
