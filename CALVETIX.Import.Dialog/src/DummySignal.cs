/*
 * Describes one imported database signal with its bit layout, multiplexing, data filters, ranges
 * and scaling. Scaling starts as a DummySignalScaling whose mode is fixed to factor and offset.
 * The display limits fall back to defaults until they are set, and the data filters live in a
 * collection that exists only while it holds at least one filter.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy signal
  /// </summary>
  internal class DummySignal : DummySignalList, ICanDBSignal
  {
    /// <summary>
    /// Default scaling, replaceable through OptScaling; its Factor and Offset start at 0.
    /// </summary>
    private IScaling scaling = new DummySignalScaling();

    /// <summary>
    /// NaN marks a limit that was never assigned; the DisplayMin and DisplayMax getters then return
    /// -10 and 10 instead.
    /// </summary>
    private double displayMin = double.NaN;
    private double displayMax = double.NaN;

    public double Timeout { get; set; }
    /// <summary>
    /// Created on the first AddDataFilter call and reset to null when its last filter is removed,
    /// so DataFilters reads null whenever no filter is present.
    /// </summary>
    private IGenericParamObjectCollection<IDataFilter> dataFilterList = null;
    public void AddDataFilter(IDataFilter dataFilter)
    {
      if (this.dataFilterList == null)
      {
        this.dataFilterList = new DummyParamObjectCollection<IDataFilter>();
      }

      this.dataFilterList.Add(dataFilter);
    }

    public IGenericParamObjectCollection<IDataFilter> DataFilters
    {
      get { return dataFilterList; }
    }

    /// <summary>
    /// Does nothing when no filter was ever added. Example: add one filter and remove it, Count
    /// becomes 0, which is below 1, so the collection is dropped and a later add builds a new one.
    /// </summary>
    public void RemoveDataFilter(IDataFilter dataFilter)
    {
      if (this.dataFilterList != null)
      {
        this.dataFilterList.Remove(dataFilter);
        if (this.dataFilterList.Count < 1)
        {
          this.dataFilterList = null;
        }
      }
    }
    public int UpdateBitPosition { get; set; }
    public string SendConditions { get; set; }
    public string DisplayIdentifier { get; set; }

    public uint CanID { get; set; }

    public string SignalKey { get; set; }

    public MultiplexerType MultiplexerType { get; set; }


    public bool Cyclic { get; set; }

    public byte[] InitialValue { get; set; }


    public bool UseInitialValue { get; set; }


    public string CompuMethod { get; set; }


    public string MultiplexerSignalKey { get; set; }


    public int MultiplexerBitCount { get; set; }


    public ByteOrder MultiplexerByteOrder { get; set; }


    public int MultiplexerStartBit { get; set; }

    /// <summary>
    /// Duplicates are allowed, and RemoveMultiplexerValue drops only the first matching entry, so
    /// after adding 5 twice and removing 5 once, one 5 remains.
    /// </summary>
    public IList<uint> MultiplexerValues { get; private set; } = new List<uint>();

    public void AddMultiplexerValue(uint value)
    {
      MultiplexerValues.Add(value);
    }

    public void RemoveMultiplexerValue(uint value)
    {
      MultiplexerValues.Remove(value);
    }

    public bool Active { get; set; }


    public string Comment { get; set; }


    public int BitCount { get; set; }


    public ulong BitMask { get; set; }


    public ByteOrder ByteOrder { get; set; }


    public DataType DataType { get; set; }


    public bool IsSigned { get; set; }


    public IScaling OptScaling
    {
      get
      {
        return scaling;
      }
      set
      {
        scaling = value;
      }
    }

    public double PhysMin { get; set; }


    public double PhysMax { get; set; }

    public void SetPhysicalRange(double min, double max)
    {
      PhysMin = min;
      PhysMax = max;
    }

    /// <summary>
    /// Assigning NaN here brings back the default of -10.
    /// </summary>
    public double DisplayMin
    {
      get
      {
        if (!double.IsNaN(displayMin))
        {
          return displayMin;
        }
        return -10;
      }
      set
      {
        displayMin = value;
      }
    }

    /// <summary>
    /// Assigning NaN here brings back the default of 10.
    /// </summary>
    public double DisplayMax
    {
      get
      {
        if (!double.IsNaN(displayMax))
        {
          return displayMax;
        }
        return 10;
      }
      set
      {
        displayMax = value;
      }
    }

    public void SetDisplayRange(double min, double max)
    {
    }

    public string Unit { get; set; }


    public int StartBit { get; set; }


    public double SamplingRate { get; set; }


    public int DigitsAfterDecimalPoint { get; set; }


    public DataDirection DataDirection { get; set; }


    public ImportedSignalType SignalType { get; set; }
  }

  internal class DummySignalScaling : DummySignalList, IFactorOffsetScaling
  {
    /// <summary>
    /// Always reports FactorOffset, and assigned values are discarded.
    /// </summary>
    public TransformationMode TransformationMode
    {
      get
      {
        return TransformationMode.FactorOffset;
      }
      set
      {
      }
    }

    public double Factor
    {
      get;
      set;
    }

    public double Offset
    {
      get;
      set;
    }
  }
}
