namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System;

  /// <summary>
  /// Represents the specialized popup event args.
  /// </summary>
  public class PopupElementEventArgs : EventArgs
  {
    /// <summary>
    /// The popup message
    /// </summary>
    private readonly IPopupElement popupElement;

    /// <summary>
    /// Initializes a new instance of the <see cref="PopupElementEventArgs"/> class.
    /// </summary>
    /// <param name="element">The popup element.</param>
    public PopupElementEventArgs(IPopupElement element)
    {
      // Stored as passed; null is not rejected.
      this.popupElement = element;
    }

    /// <summary>
    /// Gets the popup message.
    /// </summary>
    public IPopupElement Element
    {
      get
      {
        return this.popupElement;
      }
    }
  }
}
