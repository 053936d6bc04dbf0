using System.Linq;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
  using System.Collections.Generic;

  /// <summary>
  /// Maps each active signal name to the names of its parents.
  /// </summary>
  public class ActiveImporterSignalMap : Dictionary<string, List<string>>
  {
    /// <summary>
    /// Adds the signal.
    /// </summary>
    /// <param name="signalName">Name of the signal.</param>
    /// <param name="parentName">Name of the parent.</param>
    public void AddSignal(string signalName, string parentName)
    {
      // Each signal is stored once, with a list of its distinct parent names in insertion order.
      if (!this.ContainsKey(signalName))
      {
        this.Add(signalName, new List<string> { parentName });
      }
      else
      {
        List<string> objectList;
        if (this.TryGetValue(signalName, out objectList))
        {
          // A repeated parent for the same signal is ignored.
          if (!objectList.Contains(parentName))
          {
            objectList.Add(parentName);
          }
        }
      }
    }

    /// <summary>
    /// Gets the signals.
    /// </summary>
    /// <value>
    /// The signals.
    /// </value>
    public List<string> Signals
    {
      get
      {
        // Returns a snapshot; later additions do not appear in an already returned list.
        return this.Keys.ToList();
      }
    }
  }
}
