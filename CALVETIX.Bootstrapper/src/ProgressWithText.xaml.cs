/*
 * Shows installation progress bound to the shared root model's ProgressViewModel, which is set as
 * data context before the view loads.
 */
namespace CALVETIX.Bootstrapper
{
    using System.Windows.Controls;

    public partial class ProgressWithText : Page
    {
        private ProgressViewModel ViewModel;

        public ProgressWithText()
        {
            this.ViewModel = Bootstrapper.RootModel.ProgressViewModel;
            this.DataContext = this.ViewModel;
            this.InitializeComponent();
        }
    }
}
