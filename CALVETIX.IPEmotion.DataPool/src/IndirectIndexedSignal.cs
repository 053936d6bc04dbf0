using System;

using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using CALVETIX.IPEmotion.Acquisition.Base;
using System.Collections;


namespace CALVETIX.IPEmotion.DataPool
{
  /// <summary>
  /// implementation of a signal with indirect indexed time based values
  /// </summary>
  public class IndirectIndexedSignal : DataObject, ISignal
  {
    /// <summary>
    /// Own time axis; every public index refers to a position in this vector, not in the inner
    /// signal.
    /// </summary>
    protected readonly NumericVector vectorX;

    /// <summary>
    /// Source of all values and of most metadata; the wrapper forwards to it and stores no samples
    /// itself.
    /// </summary>
    protected readonly Signal signal;

    /// <summary>
    /// Decides how an own x value maps onto an inner sample: Closest when rounding was requested,
    /// otherwise Previous.
    /// </summary>
    protected readonly SearchType roundMode;

    #region Properties

    public INumericVector X
    {
      get { return vectorX; }
    }

    public INumericVector Y
    {
      get { return this; }
    }

    double ISignal.this[double xValue]
    {
      get
      {
        double value = double.NaN;

        // The lookup uses no search mode, so an x that is not in the own axis gives an invalid
        // index and NaN.
        int index = vectorX.IndexOf(xValue);
        // test if index is valid
        if (index >= 0 && index < GetValueCount())
        {
          // calculate value
          value = this[index];
        }
        // return value
        return value;
      }
    }

    /// <summary>
    /// Return internal signal which causes the indexed value. 
    /// </summary>
    public Signal InnerSignal
    {
      get { return signal; }
    }

    /// <summary>
    /// synchronizes the y value change notifier
    /// </summary>
    private void OnInnerSignalChanged(object sender, DataNode.ChangedEventArgs changedEventArgs)
    {
      // Forward each inner change so listeners of this wrapper learn that its derived values
      // changed too.
      foreach(DataNode.Change change in changedEventArgs.Changes)
      {
        RegisterChangeForNotification(change);
      }
    }

    public override Image Symbol
    {
      get { return InnerSignal.Symbol; }
    }

    #endregion

    #region Construction + Destruction

    /// <summary>
    /// Disconnect (inner) value change notification
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // dettach of inner signal
      signal.Changed -= OnInnerSignalChanged;

      // call overridden method
      base.Dispose(disposing);
    }

    internal IndirectIndexedSignal(NumericVector x, Signal signal, bool round) 
    {
      // Previous means each output step shows the last inner sample at or before its x, never one
      // after it.
      this.roundMode = (round) ? SearchType.CrossingNearest : SearchType.CrossingPrevious;
      this.vectorX = x;
      this.signal = signal;
      // Shares the inner signal's group so the wrapper appears beside the signal it wraps.
      this.DataGroup = signal.DataGroup; // add to parent

      // attach inner signal value change notification
      this.signal.Changed += OnInnerSignalChanged;

      // use same id, i.E. required for ExportRelations
      this.id = signal.Id;
    }

    internal IndirectIndexedSignal(NumericVector x, Signal signal) : this(x, signal, false)
    {
    }
    
    /// <summary>
    /// Chooses the wrapper for a new time axis. Interpolated is never returned here, and unknown
    /// types fall back to plain sampling.
    /// </summary>
    public static IndirectIndexedSignal CreateIndirectIndexedSignal(NumericVector x, Signal signal, bool round, ProcessingType type)
    {
      // smaller x delta means upsampling.
      if(x.ImplicitDeltaValue < signal.X.ImplicitDeltaValue)
      {
        // no processing on upsampling supported
        return new IndirectIndexedSignal(x, signal, round);
      }
      switch(type)
      {
        case ProcessingType.Maximum:
          return new IndirectIndexedSignalOperationMaximum(x, signal, round);
        case ProcessingType.Minimum:
          return new IndirectIndexedSignalOperationMinimum(x, signal, round);
        case ProcessingType.Mean:
          return new IndirectIndexedSignalOperationMean(x, signal, round);
      }
      return new IndirectIndexedSignal(x, signal, round);
    }

    #endregion


    #region modification methods

    /// <summary>
    /// Pending changes of the inner signal are flushed together with this node's own.
    /// </summary>
    internal override void NotifyPendingChangesRecursively()
    {
      base.NotifyPendingChangesRecursively();
      InnerSignal.NotifyPendingChangesRecursively();
    }

    /// <summary>
    /// Modified entity types for this data node, including modified children.
    /// </summary>
    protected internal override ModifiedEntityType ModifiedEntitiesTypes
    {
      get
      {
        // Reports modified when either the wrapper or the inner signal is modified.
        return base.ModifiedEntitiesTypes | InnerSignal.ModifiedEntitiesTypes;
      }
    }

    internal override bool IsChangeTrackingEnabled
    {
      set
      {
        base.IsChangeTrackingEnabled = value;
        // Tracking is switched on both so that later changes to the inner signal still reach this
        // wrapper's state.
        InnerSignal.IsChangeTrackingEnabled = value;
      }
    }

    public override void MarkAsUnmodified()
    {
      base.MarkAsUnmodified();
      // Clears the inner state too, else ModifiedEntitiesTypes would still report the inner
      // changes.
      InnerSignal.MarkAsUnmodified();
    }
    #endregion
    // not locked
    public virtual double this[int index]
    {
      // A step whose x maps to no inner sample, for example before the first inner sample in
      // Previous mode, yields NaN.
      get
      {
        double value = double.NaN;
        // search for index
        int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
        // test if index is valid
        if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
        {
          // calculate value
          value = GetCurrentValueOfInnerSignal(index, innerIndex);
        }
        // return value
        return value;
      }
    }
    
    /// <summary>
    /// Hook for subclasses: index is the own step and innerIndex is the inner sample mapped to it.
    /// </summary>
    protected virtual double GetCurrentValueOfInnerSignal(int index, int innerIndex)
    {
      return InnerSignal[innerIndex];
    }

    public override string Name
    {
      get
      {
        return InnerSignal.Name;
      }
      set
      {
        base.Name = value;
        // Both names are set, but the getter reads only the inner one.
        InnerSignal.Name = value;
      }
    }

    // not locked
    public int Count
    {
      get
      {
        // The count follows the own axis, not the inner signal.
        return vectorX.GetValueCount();
      }
    }

    public int GetValueCount()
    {
      return Count;
    }
    public override string Comment
    {
      get
      {
        return InnerSignal.Comment;
      }
      set
      {
        InnerSignal.Comment = value;
      }
    }

    // not locked
    public string GetFormattedValue(int index)
    {
      // Steps without an inner sample show the no-value text.
      string formattedValue = Resources.NO_VALUE;

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        formattedValue = GetFormattedValueOfInnerSignal(index, innerIndex);
      }

      return formattedValue;
    }

    protected virtual string GetFormattedValueOfInnerSignal(int index, int innerIndex)
    {
      return InnerSignal.GetFormattedValue(innerIndex);
    }

    public TransformationMode TransformationMode
    {
      get
      {
        return InnerSignal.TransformationMode;
      }
    }

    public CALVETIX.IPEmotion.Acquisition.Base.Transformation Transformation
    {
      get { return InnerSignal.Transformation; }
    }

    public bool IsTimeFormat
    {
      get { return InnerSignal.IsTimeFormat; }
    }

    public bool IsRelativeTime
    {
      get { return InnerSignal.IsRelativeTime; }
    }

    public bool IsImplicit
    {
      // Values are looked up per step rather than derived from start and delta, so the implicit
      // start and delta are NaN.
      get { return false; }
    }

    public double ImplicitStartValue
    {
      get
      {
        return Double.NaN;
      }
    }

    public double ImplicitDeltaValue
    {
      get
      {
        return Double.NaN;
      }
    }

    // no value is used in any case, because out of range values must be marked as no value
    public bool IsNoValueUsed
    {
      // no value is used in any case, because out of range values must be marked as no value
      get
      {
        // Steps outside the inner range read as NaN, so no-value always has to be supported.
        return true;
      }
    }

    public double ScaledNoValueValue
    {
      get
      {
        return InnerSignal.ScaledNoValueValue;
      }
    }

    public double UnscaledNoValueValue
    {
      get
      {
        return InnerSignal.UnscaledNoValueValue;
      }
    }

    public byte[] GetBinaryNoValueValue()
    {
      return InnerSignal.GetBinaryNoValueValue();
    }

    /// <summary>
    /// Gets signal unit.
    /// </summary>
    public override string Unit
    {
      get
      {
        return InnerSignal.Unit;
      }
      set
      {
        InnerSignal.Unit = value;
      }
    }

    public override string Reference
    {
      get
      {
        return InnerSignal.Reference;
      }
      set
      {
        InnerSignal.Reference = value;
      }
    }

    // wrap GetValueAsDateTime().  Just wrap getter, not plan to support change it.
    public DateTime GetValueAsDateTime(int index)
    {
      DateTime value = DateTime.MinValue;

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        value = InnerSignal.GetValueAsDateTime(innerIndex);
      }

      return value;
    }

    // wrap GetValueAsDisplayDateTime().  Just wrap getter, not plan to support change it.
    public DateTime GetValueAsDisplayDateTime(int index)
    {
      DateTime value = DateTime.MinValue;

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        value = InnerSignal.GetValueAsDisplayDateTime(innerIndex);
      }

      return value;
    }

    // wrap GetValueAsRelativeSeconds().  Just wrap getter, not plan to support change it.
    public double GetValueAsRelativeSeconds(int index)
    {
      double value = double.NaN;

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        value = InnerSignal.GetValueAsRelativeSeconds(innerIndex);
      }

      return value;
    }

    public DateTime RelativeTimeZeroPoint
    {
      get
      {
        return InnerSignal.RelativeTimeZeroPoint;
      }
    }

    public bool IsNoValue(int index)
    {
      return double.IsNaN(this[index]);
    }

    public DataType DataFormatType
    {
      get
      {
        return InnerSignal.DataFormatType;
      }
    }

    // not locked
    public double GetUnscaledValue(int index)
    {
      // Without an inner sample, the result is the inner raw no-value, not NaN.
      double value = InnerSignal.Y.GetUnscaledNoValueValue();

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        value = GetUnscaledValueOfInnerSignal(index, innerIndex);
      }

      return value;
    }

    protected virtual double GetUnscaledValueOfInnerSignal(int index, int innerIndex)
    {
      return InnerSignal.GetUnscaledValue(innerIndex);
    }

    // not locked
    public double GetScaledValue(int index)
    {
      double value = double.NaN;

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        value = GetScaledValueOfInnerSignal(index, innerIndex);
      }

      return value;
    }

    protected virtual double GetScaledValueOfInnerSignal(int index, int innerIndex)
    {
      return InnerSignal.GetScaledValue(innerIndex);
    }

    public int GetDataSize()
    {
      return InnerSignal.GetDataSize();
    }

    // not locked
    public byte[] GetBinaryElement(int index)
    {
      // Without an inner sample, the result is the no-value bytes, or an empty array when there
      // are none.
      byte[] binaryElement = GetBinaryNoValueValue() ?? new byte[0];

      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index],roundMode);
      // rest if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // do operations
        binaryElement = GetBinaryElementOfInnerSignal(index, innerIndex);
      }

      return binaryElement;
    }

    protected virtual byte[] GetBinaryElementOfInnerSignal(int index, int innerIndex)
    {
      return InnerSignal.GetBinaryElement(innerIndex);
    }

    /// <summary>
    /// No samples of its own are held, so there is nothing to release.
    /// </summary>
    public override void Clear()
    {
      // there is no need to clean up anything
    }

    public override SpecialTask SpecialTask
    {
      get
      {
        return InnerSignal.SpecialTask;
      }
      set
      {
        InnerSignal.SpecialTask = value;
      }
    }

    /// <summary>
    /// Get storage rate information if possible.
    /// </summary>
    public override string StorageRateInfo
    {
      get { return this.X.StorageRateInfo; }
    }

    public override string CountString
    {
      get { return Count.ToString(CultureInfo.InvariantCulture); }
    }

    #region ExtendedPhysicalDimension

    public override ExtendedPhysicalDimension ExtendedPhysicalDimension
    {
      get { return InnerSignal.ExtendedPhysicalDimension; }
      set { InnerSignal.ExtendedPhysicalDimension = value; }
    }

    #endregion

    #region IValues

    public virtual bool CanEditValues
    {
      get
      {
        return InnerSignal.CanEditValues;
      }
    }

    public virtual bool CanInsertDeleteValues
    {
      get
      {
        // Inserting or deleting would move the inner axis against this one, so it is always
        // refused here, although InsertAt and RemoveAt still forward.
        return false;
      }
    }

    public virtual void InsertAt(int index, object value)
    {
      // The index is passed on unmapped, so here it is an inner index.
      InnerSignal.InsertAt(index, value);
    }

    public virtual void RemoveAt(int index)
    {
      InnerSignal.RemoveAt(index);
    }

    public virtual object GetValueObject(int index)
    {
      // Boxes the double from the indexer, NaN for a step with no inner sample.
      return this[index];
    }

    public virtual void SetValueObject(int index, object value)
    {
      // search for index
      int innerIndex = InnerSignal.X.IndexOf(X[index], roundMode);
      // set value if index is valid
      if (innerIndex >= 0 && innerIndex < InnerSignal.Count)
      {
        // Steps with no inner sample are ignored silently.
        InnerSignal.SetValueObject(innerIndex, value);
      }
    }

    #endregion

    #region decimal places facade

    public int DigitsAfterDecimalPoint
    {
      get
      {
        return InnerSignal.DigitsAfterDecimalPoint;
      }
      set
      {
        InnerSignal.DigitsAfterDecimalPoint = value;
      }
    }

    public double DisplayMin
    {
      get
      {
        return InnerSignal.DisplayMin;
      }
      set
      {
        InnerSignal.DisplayMin = value;
      }
    }

    public double DisplayMax
    {
      get
      {
        return InnerSignal.DisplayMax;
      }
      set
      {
        InnerSignal.DisplayMax = value;
      }
    }

    public int AutomaticDigitsAfterDecimalPoint
    {
      get { return InnerSignal.AutomaticDigitsAfterDecimalPoint; }
    }

    #endregion

    #region type dependent

    /// <summary>
    /// The indices are passed through unmapped, so enumeration runs over the inner store, not over
    /// this axis.
    /// </summary>
    public IEnumerator GetStoreEnumerator(int startIndex, int endIndex, int increment)
    {
      // delegate
      return InnerSignal.GetStoreEnumerator(startIndex, endIndex, increment);
    }

    public double ConvertStoreValueToScaledValue(double storedValue)
    {
      return InnerSignal.ConvertStoreValueToScaledValue(storedValue);
    }

    public bool IsThreadedAccessQualified
    {
      get
      {
        return InnerSignal.IsThreadedAccessQualified;
      }
    }

    #endregion

    #region Command Processing 

    static private Dictionary<String, String> commands = null;
    static private bool commandListInited = false;
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        // Built lazily once and shared by all instances; the flag is not guarded against
        // concurrent first use.
        if(!commandListInited)
        {
          // add namespaces and specific models
          commands = new Dictionary<String, String>();
          commands.Add("Name", "Name");
          commands.Add("Comment", "Description");
          commandListInited = true;
        }
        return commands;
      }
    }

    /// <summary>
    /// Gets the object receiver for this command
    /// </summary>
    /// <returns>Receiver object</returns>
    public override string HierarchieToScriptCode()
    {
      string result = String.Empty;

      return result;
    }
    
    /// <summary>
    /// Converts this command to a VBScript code string 
    /// </summary>
    /// <param name="command">command to convert</param>
    /// <param name="parameter">command parameters</param>
    /// <param name="hier">hierarchical supported command receiver</param>
    /// <returns>VBScript code string</returns>
    protected override String CommandToVBScriptCode(String command, object[] parameter, String hier)
    {
      string result = String.Empty;

      return result;
    }

    #endregion 
  }
}
