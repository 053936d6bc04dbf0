using System;

namespace CALVETIX.IPEmotion.Project.Model
{

  /// <summary>
  /// Arguments fired if a project is messaged as modified.
  /// </summary>
  public class ProjectConfigurationChangedEventArgs : EventArgs
  {

  }

}
