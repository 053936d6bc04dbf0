namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface for signalling to the rest of the framework the ability of a control to respond
    /// to internal mouse-events (like left mouse button click, hover).
    /// Note that the changes may have to be made on every visual representation once we introduce
    /// multiple visual representations.
    /// </summary>
    public interface IReportBaseControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is selectable.
        /// It is used to disable selections on Reporting or Recording page.
        /// </summary>
        bool IsSelectable { get; set; }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        string ControlType { get; }

        /// <summary>
        /// Determines whether this control has its own (mouse) events.
        /// </summary>
        bool HasOwnMouseEvents();
    }
}
