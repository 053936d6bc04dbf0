using System;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// Delegate for node changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void NodeChangedEventHandler(object sender, NodeChangedEventArgs e);

    /// <summary>
    /// Delegate for node attach changes
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ProjectConfigurationChangedEventHandler(object sender, ProjectConfigurationChangedEventArgs e);
}
