/*
 * A WPF folder field: a text box bound to the data context's Path and a Change button docked to
 * its right. Clicking the button opens a Windows Forms folder dialog that starts at the box's
 * text. An OK result writes the chosen folder into the box and pushes it to the bound source at
 * once.
 */
namespace CALVETIX.Bootstrapper
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using CALVETIX.Bootstrapper.Resources;

    /// <summary>
    /// A folder field with a button that opens the folder dialog; its data context is the
    /// InstallationPath it edits, bound through Path.
    /// </summary>
    public class BrowseForFile : UserControl
    {
        private readonly TextBox pathBox = new TextBox();

        public BrowseForFile()
        {
            Button change = new Button { Content = Strings.Change };
            change.Click += ChangeClick;
            DockPanel.SetDock(change, Dock.Right);
            // With the LostFocus trigger, typed text reaches Path only when the box loses focus,
            // not on each keystroke.
            this.pathBox.SetBinding(TextBox.TextProperty, new Binding("Path") { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });

            DockPanel panel = new DockPanel();
            panel.Children.Add(change);
            panel.Children.Add(this.pathBox);
            this.Content = panel;
        }

        private void ChangeClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.Description = Strings.SELECT_INSTALLATION_DIRECTORY;
                dialog.SelectedPath = this.pathBox.Text;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.pathBox.Text = dialog.SelectedPath;
                    // Setting Text in code does not push it under the LostFocus trigger, so the
                    // source is updated here; without this the chosen folder would wait for a
                    // focus change.
                    this.pathBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
                }
            }
        }
    }
}
