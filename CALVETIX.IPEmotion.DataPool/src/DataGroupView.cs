#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using DataPoolResources = CALVETIX.IPEmotion.DataPool.Properties.Resources;

#endregion

namespace CALVETIX.IPEmotion.DataPool
  {
  #region Public Classes

  //##########################################################################

  /// <summary>
  /// Provides the signals implementing the IDataObjectCollection interface
  /// </summary>
  public class DataGroupView : IDataObjectCollection
    {
    #region Public Methods

    //**********************************************************************

    /// <summary>
    /// Gets the count of channels.
    /// </summary>
    public int ChannelCount
      {
      get
        {
        return (channels.Count);
        }
      }

    #endregion

    #region IDataObjectCollection Members

    //**********************************************************************

    public IEnumerator<DataObject> GetEnumerator()
      {
      // Assumes the ChannelMap enumerator also implements IEnumerator<DataObject>. Otherwise the
      // cast throws.
      return ((IEnumerator<DataObject>)channels.GetEnumerator());
      }

    //**********************************************************************

    #endregion

    #region Protected Members

    protected ChannelMap channels = new ChannelMap();

    #endregion
    }

  //##########################################################################

  /// <summary>
  /// Represents a group of time based signals with same implicit x axis or same (explicit) X signal. Group all signals by their implicit sampling rate
  /// into a new <see cref="IDataObjectCollection"/> with new shared X axis per sampling rate.
  /// Creates a <see cref="SharedTimeComponentObject"/> object grouping all signals with an implicit time axis by its sampling rate.
  /// </summary>
  public sealed class SharedTimeComponentView : DataGroupView, IDisposable
    {
    #region Constructors

    //**********************************************************************

    /// <summary>
    /// <para>Create a collection of grouped signals with an implicit X axis. Equal signals are in the same collection.</para>
    /// <para>Adds all channels which do not define a implicit time axis. Iterates through all channels of the data group and add all signals fitting to the 
    /// same X axis in a new collection. All others will be copied to the new data group.</para>
    /// </summary>
    /// <remarks>Signals with implicit times can be grouped within one data group. This data group is stored
    /// within a different XML-file. All signals with same implicit time axis are grouped within one <see cref="SharedTimeComponentObject"/> sharing one X axis.</remarks>
    /// <param name="dataGroup">The data group</param>
    public SharedTimeComponentView(DataGroupTime dataGroup)
      {
      // Since time is represented as a double with 48bit mantissa (Dec = 2^48 = 28557 days = 78years)
      // and 7 digits precision, 100 ns in the base unit is lost. This always requires 64bit.
      // For very large data groups with implicit time and with large time values, core dump may happen.
      // To avoid using the implicit component, we would need the long count (so ceil it to >=64bit)
      // and long > 0s deltaValue (only possible with ceil of long to tick precision).
      int count = 0;
      Dictionary<string, List<ISignal>> dictionaryTime = new Dictionary<string, List<ISignal>>();

      foreach (DataObject item in dataGroup)
        {
        // Vectors, block signals, matrices and single values never take part in time grouping.
        // They are passed through as they are.
        if (item is Vector || item is BlockSignal || item is MatrixBase || item is IMatrix2D || item is ISingleValue)
          {
          channels.Add(item);
          continue;
          }

        ISignal signal = item as ISignal;

        // Items that are neither a listed passthrough type nor an ISignal are dropped from the
        // view.
        if (signal == null)
          // Error object
          continue;

        // Only the first time signal sets count. Later time signals with a different sample count
        // pass through unchanged, and all matching ones go under the single TIME key.
        if (signal.X.IsTimeFormat == false || (count != signal.Count && count != 0))
          // Non time signal or not a implicit x axis
          channels.Add(signal as DataObject);
        else
          {
          // This view has just one key. At most one shared time component is created, based on the
          // X axis of the first matching signal.
          string sTimeKey = string.Format("{0}", DataPoolResources.TIME);

          if (dictionaryTime.ContainsKey(sTimeKey))
            dictionaryTime[sTimeKey].Add(signal);
          else
            {
            List<ISignal> list = new List<ISignal>();

            list.Add(signal);
            dictionaryTime.Add(sTimeKey, list);
            count = signal.Count;
            }
          }
        } // for

      foreach (KeyValuePair<string, List<ISignal>> pair in dictionaryTime)
        {
        List<ISignal> list = pair.Value;

        if (list.Count > 0)
          {
          // Copies the first signal's X vector. Every signal in the group is assumed to have the
          // same sample count as that signal.
          NumericVector timeSignal = new NumericVector(list[0].X as NumericVector);

          timeSignal.Name = pair.Key;
          timeSignal.RelativeTimeZeroPoint = list[0].X.RelativeTimeZeroPoint;
          timeSignal.SourceTimeUtcOffset = dataGroup.SourceTimeUtcOffset;

          SharedTimeComponentObject component = new SharedTimeComponentObject(timeSignal, list, true);

          // DataGroup is assigned only after the component is built, and UpdateFormatString runs
          // last. The order is the same in the other constructor.
          timeSignal.DataGroup = dataGroup;
          component.InitId(dataGroup.IdServer);
          channels.Add(component);

          timeSignal.UpdateFormatString();
          }
        }
      }

    //**********************************************************************

    /// <summary>
    /// <para>Create a collection of grouped signals with an implicit X axis. Equal signals are in the same collection.</para>
    /// <para>All signals witch do not define a implicit time axis will be directly added to the current collection.</para>
    /// </summary>
    /// <remarks>Signals with implicit times can be grouped within one data group. This data group is stored
    /// within a different XML-file. All signals with same implicit time axis are grouped within one <see cref="SharedTimeComponentObject"/> sharing one X axis.</remarks>
    /// <param name="dataGroup">The data group</param>
    public SharedTimeComponentView(DataGroup dataGroup)
      {
      // Since time is represented as a double with 48bit mantissa (Dec = 2^48 = 28557 days = 78years)
      // and 7 digits precision, 100 ns in the base unit is lost. This always requires 64bit.
      // For very large data groups with implicit time and with large time values, core dump may happen.
      // To avoid using the implicit component, we would need the long count (so ceil it to >=64bit)
      // and long > 0s deltaValue (only possible with ceil of long to tick precision).
      //
      // At the moment there is no System.TimeSpan constructor with datatype double or even long, so double
      // is to assume. But all groups with a sampling freq 1/deltaValue>1us will fail on creating the .NET
      // arrays in NumericSignalData. Ceil sampling frequency to equal 32bits mantissa by rounding the
      // sampling freq since files with higher sampling rates are not common.
      Dictionary<string, List<ISignal>> dictionaryTime = new Dictionary<string, List<ISignal>>();

      foreach (DataObject item in dataGroup)
        {
        if (item is Vector || item is BlockSignal || item is MatrixBase || item is IMatrix2D || item is ISingleValue)
          {
          channels.Add(item);
          continue;
          }

        ISignal signal = item as ISignal;

        if (signal == null)
          // Error object
          continue;

        // Only implicit time axes with a positive step can be grouped. A zero or negative step
        // would make the Log10 below undefined.
        if (signal.X.IsImplicit == false || signal.X.IsTimeFormat == false || signal.X.ImplicitDeltaValue <= 0.0)
          // Non time signal or not a implicit x axis
          channels.Add(signal as DataObject);
        else
          {
          // Converts the implicit step to seconds: TimeSpan ticks are 100 ns, so dividing by 1e7
          // gives seconds. Signals with the same rounded step end up under one key.
          double timeDelta    = (signal.X as NumericVector).GetValueAsTimeSpan(signal.X.ImplicitDeltaValue).Ticks / 1e+7;
          // Keeps about four significant digits of the step. Example: a step of 0.001 s gives
          // ceil(3 + 4) = 7 decimals; a step of 2 s gives ceil(-0.3 + 4) = 4 decimals.
          int nMagnitudeDelta = (int)Math.Ceiling(Math.Log10(1.0 / timeDelta) + 4.0);

          // Math.Round rejects a negative digit count, so very large steps are clamped to 0
          // decimals.
          if (nMagnitudeDelta < 0)
            nMagnitudeDelta = 0;

          double dTimeDelta    = Math.Round(timeDelta, nMagnitudeDelta);
          string sFrequency    = string.Empty;

          // Steps above one second are labelled in seconds and shorter steps in Hz. Example: a
          // step of 0.001 s gives the label "1000Hz".
          if (dTimeDelta > 1.0)
            sFrequency = string.Format("{0}s", dTimeDelta);
          else if (timeDelta > 0.0)
            {
            double frequency             = 1.0 / timeDelta;
            // For a frequency this evaluates to ceil(log10(timeDelta) + 4), so a 1000 Hz rate gets
            // 1 decimal. Higher rates are clamped to 0 decimals below.
            int nMagnitudeFrequency      = (int)Math.Ceiling(Math.Log10(1.0 / frequency) + 4.0);

            if (nMagnitudeFrequency < 0)
              nMagnitudeFrequency = 0;

            double dFrequency = Math.Round(frequency, nMagnitudeFrequency);

            sFrequency = string.Format("{0}Hz", dFrequency);
            }

          // The key both groups the signals and names the shared time channel, so two rates that
          // round to the same label share one time axis.
          string sTimeKey = string.Format("{0}_{1}", DataPoolResources.TIME, sFrequency);

          if (dictionaryTime.ContainsKey(sTimeKey))
            dictionaryTime[sTimeKey].Add(signal);
          else
            {
            List<ISignal> list = new List<ISignal>();

            list.Add(signal);
            dictionaryTime.Add(sTimeKey, list);
            }
          }
        } // for

      foreach (KeyValuePair<string, List<ISignal>> pair in dictionaryTime)
        {
        List<ISignal> list = pair.Value;

        if (list.Count > 0)
          {
          // The common step is taken from the first signal. Others in the group may differ
          // slightly, since only their rounded labels matched.
          double dt             = list[0].X.ImplicitDeltaValue;
          double minStaX        = double.MaxValue;
          double maxStaX        = double.MinValue;
          DateTime dtRelZeroPos = list[0].X.RelativeTimeZeroPoint;
          ISignal xSig          = null;

          // Empty signals are ignored when finding the range. The earliest start picks the signal
          // whose X axis supplies the start time.
          foreach (ISignal sig in list)
            {
            if (sig.Count > 0)
              {
              if (sig.X.ImplicitStartValue < minStaX)
                {
                minStaX = sig.X.ImplicitStartValue;
                xSig    = sig;
                }
              // End is start + Count * step. Example: start 0, 100 samples at 0.01 s gives an end
              // of 1.0.
              if (sig.X.ImplicitStartValue + sig.Count * sig.X.ImplicitDeltaValue > maxStaX)
                maxStaX = sig.X.ImplicitStartValue + sig.Count * sig.X.ImplicitDeltaValue;
              }
            }

          // If every signal in the group is empty, the first signal is used as the fallback range,
          // which gives 0 samples.
          if (xSig == null)
            {
            xSig    = list[0];
            minStaX = list[0].X.ImplicitStartValue;
            maxStaX = minStaX + list[0].Count * list[0].X.ImplicitDeltaValue;
            }

          // Adding 0.5 rounds the span divided by the step to the nearest whole count. Example: a
          // span of 1.0 s at 0.01 s gives 100 samples.
          int maxCount           = (int)((maxStaX - minStaX) / dt + 0.5);
          NumericVector timeSignal = new NumericVector(maxCount, (xSig.X as NumericVector).GetValueAsDateTime(minStaX), (xSig.X as NumericVector).GetValueAsTimeSpan(dt));

          timeSignal.Name               = pair.Key;
          // Unlike the DataGroupTime constructor, the id is assigned to the time signal here and
          // not to the component.
          timeSignal.InitId(dataGroup.IdServer);
          timeSignal.RelativeTimeZeroPoint    = dtRelZeroPos;
          timeSignal.SourceTimeUtcOffset      = dataGroup.SourceTimeUtcOffset;

          SharedTimeComponentObject component = new SharedTimeComponentObject(timeSignal, list, true);

          channels.Add(component);
          timeSignal.DataGroup = dataGroup;
          timeSignal.UpdateFormatString();
          } // if
        } // foreach
      }

    //**********************************************************************

    #endregion

    #region IDisposable Members

    //**********************************************************************

    public void Dispose()
      {
      // Only the shared components created by this view are disposed. Passthrough channels still
      // belong to the data group and are only removed from the map.
      IEnumerable<SharedTimeComponentObject> children = channels.OfType<SharedTimeComponentObject>();
      foreach (SharedTimeComponentObject obj in children)
        obj.Dispose();
      channels.Clear();
      }

    //**********************************************************************

    #endregion
    }

  //##########################################################################

  #endregion
  } // namespace CALVETIX.IPEmotion.DataPool
