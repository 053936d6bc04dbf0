namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Handler of the grid export event.
    /// </summary>
    public delegate void ExportGridEventHandler(object source, ExportGridEventArgs e);
}
