namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a tooltip controller.
    /// </summary>
    public interface IToolTipController
    {
        /// <summary>
        /// Fills the tool tip controller.
        /// </summary>
        /// <param name="controller">The controller.</param>
        void InitToolTipController(IPEToolTipController controller);
    }
}
