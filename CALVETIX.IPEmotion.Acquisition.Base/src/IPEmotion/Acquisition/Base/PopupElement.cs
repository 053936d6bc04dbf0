namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using System.Threading;

    public class PopupElement: IPopupElement
    {
        /// <summary>
        /// Gets the wait handle.
        /// </summary>
        /// <value>
        /// The wait handle.
        /// </value>
        public EventWaitHandle WaitHandle { get; set; }

    }
}
