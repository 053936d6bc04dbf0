using System;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Class to model a Entry in a VerbalTable.
  /// </summary>
  public class VerbalTableEntry : ValueObjectEx, IVTabRangeEntry, IComparable<IVTabRangeEntry>
  {

    private const string PARAMETER_SENSOR_MIN = "sensorMin";
    private const string PARAMETER_SENSOR_MAX = "sensorMax";
    private const string PARAMETER_DISPLAY_TEXT = "displayText";
    
    /// <summary>
    /// Gets or sets the sensor min.
    /// </summary>
    /// <value>The sensor min.</value>
    public double SensorMin
    {
      get
      {
        // An entry with nothing stored reads as the range 0 to 1 with an empty text.
        return (double)GetValue(PARAMETER_SENSOR_MIN, 0.0);
      }
      set
      {
        // Skips the store when the value is unchanged. Because a missing value reads as 0.0,
        // setting 0.0 on a fresh entry stores nothing.
        if (value == SensorMin)
        {
          return;
        }
        SetOrAddValue(PARAMETER_SENSOR_MIN, value);
      }
    }

    /// <summary>
    /// Gets or sets the sensor max.
    /// </summary>
    /// <value>The sensor max.</value>
    public double SensorMax
    {
      get
      {
        return (double)GetValue(PARAMETER_SENSOR_MAX, 1.0);
      }
      set
      {
        // A missing value reads as 1.0, so setting 1.0 on a fresh entry stores nothing.
        if (value == SensorMax)
        {
          return;
        }
        SetOrAddValue(PARAMETER_SENSOR_MAX, value);
      }
    }

    /// <summary>
    /// Gets or sets the display text.
    /// </summary>
    /// <value>The display text.</value>
    public string DisplayText
    {
      get
      {
        return (string)GetValue(PARAMETER_DISPLAY_TEXT, string.Empty);
      }
      set
      {
        if (value == DisplayText)
        {
          return;
        }
        SetOrAddValue(PARAMETER_DISPLAY_TEXT, value);
      }
    }
    /// <summary>
    /// Compares to.
    /// </summary>
    /// <param name="entry">The entry.</param>
    /// <returns></returns>
    public int CompareTo(IVTabRangeEntry entry)
    {
      // Orders by SensorMin first, then SensorMax, then DisplayText. For example, [0,5] sorts
      // before [0,7], which sorts before [1,2]. A null entry argument throws.
      if (SensorMin < entry.SensorMin)
      {
        return -1;
      }
      if (SensorMin > entry.SensorMin)
      {
        return 1;
      }
      if (SensorMax < entry.SensorMax)
      {
        return -1;
      }
      if (SensorMax > entry.SensorMax)
      {
        return 1;
      }
      // A null text sorts before any non-null text, and two null texts compare equal.
      if (this.DisplayText == null)
      {
        if (entry.DisplayText != null)
        {
          return -1;
        }
        return 0;
      }
      if (entry.DisplayText == null)
      {
        return 1;
      }
      // Uses culture-sensitive string comparison.
      return DisplayText.CompareTo(entry.DisplayText);
    }
  }
}
