namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Layout changed notification event handler
  /// </summary>
  /// <param name="sender">Sender</param>
  /// <param name="e">EventArgs</param>
  public delegate void LayoutChangedEventHandler(object sender, LayoutChangeEventArgs e);
}
