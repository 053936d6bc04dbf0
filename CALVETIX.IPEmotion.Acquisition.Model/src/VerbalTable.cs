using System;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Class to model a Verbal Table.
  /// </summary>
  public class VerbalTable : ValueObjectEx, IVTabScaling
  {
    private const string PARAMETER_DEFAULT_TEXT = "defaultText";

    /// <summary>
    /// Starts as FactorOffset, which is the one mode the setter accepts.
    /// </summary>
    private CALVETIX.Shared.Types.TransformationMode transformationMode = TransformationMode.FactorOffset;

    /// <summary>
    /// Constructor
    /// </summary>
    public VerbalTable()
    {
      // Factor 1 with offset 0 leaves raw values unchanged: for example 5 * 1 + 0 = 5 before the
      // table lookup.
      Factor = 1.0;
      Offset = 0.0;
      // Null means no default text is stored. The getter also returns null when the parameter is
      // absent.
      DefaultText = null;
    }

    /// <summary>
    /// Gets or sets the default text.
    /// </summary>
    /// <value>The default text.</value>
    public string DefaultText
    {
      get
      {
        return (string)GetValue(PARAMETER_DEFAULT_TEXT, null);
      }
      set
      {
        // Skips the store when the value is unchanged, so setting the same text again writes
        // nothing.
        if (value == DefaultText)
        {
          return;
        }
        SetOrAddValue(PARAMETER_DEFAULT_TEXT, value);
      }
    }

    /// <summary>
    /// Returns how many IVTabRangeEntries the IVTabScaling object holds.
    /// </summary>
    /// <returns>the amount of the entries</returns>
    public int GetEntryCount()
    {
      return childList.Count;
    }

    /// <summary>
    /// Retrieves the IVTabRangeEntry at position index.
    /// </summary>
    /// <param name="index">the 0-based index</param>
    /// <returns>an object that implements IVTabRangeEntry</returns>
    public IVTabRangeEntry GetEntry(int index)
    {
      // The cast throws if a child other than a VerbalTableEntry was added. An index outside the
      // list throws as well.
      return (VerbalTableEntry)childList[index];
    }

    /// <summary>
    /// Gets or sets the transformation mode.
    /// </summary>
    /// <value>The transformation mode.</value>
    public TransformationMode TransformationMode
    {
      get
      {
        return transformationMode;
      }
      set
      {
        // Only FactorOffset is accepted. Any other mode throws and leaves the current mode
        // unchanged.
        if (value != TransformationMode.FactorOffset)
        {
          throw new ApplicationException("Unsupported transformation mode for VTabScaling");
        }
        transformationMode = value;
      }
    }

    /// <summary>
    /// first, do VerbalTableEntry[i]*Factor + Offset, then look up matching entry in verbal table
    /// </summary>
    public double Factor { get; set; }

    /// <summary>
    /// first, do VerbalTableEntry[i]*Factor + Offset, then look up matching entry in verbal table
    /// </summary>
    public double Offset { get; set; }
    /// <summary>
    /// Creates a new entry of the Verbal Table.
    /// </summary>
    /// <returns></returns>
    public IVTabRangeEntry CreateNewEntry()
    {
      VerbalTableEntry verbalTableEntry = new VerbalTableEntry();
      // Entries are appended in creation order and are not sorted here. VerbalTableEntry.CompareTo
      // gives the ordering.
      AddChild(verbalTableEntry);
      return verbalTableEntry;
    }

    /// <summary>
    /// Clears this instance.
    /// Removes all entries.
    /// </summary>
    public void Clear()
    {
      // Removes the entries only. Factor, Offset, DefaultText and the transformation mode keep
      // their values.
      childList.Clear();
    }
  }
}
