using System;

namespace CALVETIX.Visual.Types
{
  /// <summary>
  /// Delegate to handle result events raised by offset adjust
  /// </summary>
  /// <param name="sender">Sending object</param>
  /// <param name="e">Boolean true if offset adjust was successful</param>
  public delegate void ResultOffsetAdjust(object sender, ResultEventArgs e);

  /// <summary>
  /// Custom EventArgs for result event
  /// </summary>
  public class ResultEventArgs : EventArgs
  {
    #region Private Fields

    /// <summary>
    /// Result true or false after operation is done
    /// </summary>
    private bool result;

    #endregion
    #region Public Properties

    /// <summary>
    /// Result true or false after operation is done
    /// </summary>
    public bool Result
    {
      get
      {
        return result;
      }
      set
      {
        result = value;
      }
    }

    #endregion
    #region Constructors

    /// <summary>
    /// Result starts as false, so a handler sees a failed offset adjust unless the raiser sets
    /// Result to true before raising the event.
    /// </summary>
    public ResultEventArgs()
    {
    }

    #endregion
  }
}
