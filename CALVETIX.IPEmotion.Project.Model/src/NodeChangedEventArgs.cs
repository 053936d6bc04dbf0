using System;

namespace CALVETIX.IPEmotion.Project.Model
{

  /// <summary>
  /// Arguments if a project node has been modified.
  /// </summary>
  public class NodeChangedEventArgs : EventArgs
  {}

}
