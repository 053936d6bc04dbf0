namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System.Threading;

    /// <summary>
    /// A PopupElementEventHandler is used for handling window actions for bringing up a popup (blocking mode).
    /// </summary>
    /// <param name="sender">The sender, which is the ZalteTra application.</param>
    /// <param name="e">The element event.</param>
    public delegate void PopupElementEventHandler(object sender, PopupElementEventArgs e);

    /// <summary>
    /// Implements the handling of the opening of the input set popup window.
    /// </summary>
    public interface IPopupElement
    {
        /// <summary>
        /// Gets or sets the event handle to signal, that the popup shall be closed.
        /// </summary>
        EventWaitHandle WaitHandle { get; set; }
    }

    /// <summary>
    /// This interface allows to add a set channel to the workspace.
    /// The set channel is used for input set boxes in the GUI and as input source for formulas calculation.
    /// </summary>
    public interface ISetChannel
    {
        /// <summary>
        /// Gets the caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="valueAsString">
        /// The value.
        /// Validity is checked by calling method Validator before calling SetValue.
        /// </param>
        void SetValue(string valueAsString);

        /// <summary>
        /// Gets or sets the event handle to signal, that the popup shall be closed.
        /// </summary>
        EventWaitHandle WaitHandle { get; set; }
    }
}
