using DevExpress.XtraBars.Docking;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A panel of a <see cref="RALVAZADockManager"/>.
    /// </summary>
    public class RALVAZADockPanel : DockPanel
    {
        public RALVAZADockPanel(bool createControlContainer, DockingStyle dock, DockManager dockManager)
            : base(createControlContainer, dock, dockManager)
        {
        }
    }
}
