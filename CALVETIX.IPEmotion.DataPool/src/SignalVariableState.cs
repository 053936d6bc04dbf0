/*
 * Tracks one signal operand during FormulaSignal's timestamp merge. Init positions it on the
 * signal's first valid X index. Each Increment publishes the Y value at that index into the
 * operand's formula variable and moves on to the next valid index. ReachedEnd becomes true once no
 * valid index remains. The published value stays in the variable between increments, which gives
 * the merge its sample-and-hold behaviour.
 */
using System;
using CALVETIX.Shared.Types;
using GarleViaActiveX = CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.IO;
using CALVETIX.Shared.MathWrapper;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.CompactFramework;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.VideoWrapper;

namespace CALVETIX.IPEmotion.DataPool
{
    internal class SignalVariableState
    {
        #region constructor
        internal SignalVariableState(FormulaVariableInfo variableInfo)
        {
            this.variableInfo = variableInfo;
            Init();
        }
        #endregion
        #region fields
        private FormulaVariableInfo variableInfo;
        private Signal signal;
        /// <summary>
        /// -1 until the first Increment.
        /// </summary>
        private int actualIndex = -1;
        private int nextIndex = -1;
        /// <summary>
        /// NaN until a valid index is found. It keeps its last value once the end is reached, but
        /// ReachedEnd then keeps the state out of the minimum search.
        /// </summary>
        private double nextTimeStamp = double.NaN;
        #endregion
        #region init
        private void Init()
        {
            // For a non-signal operand, signal stays null and nextIndex stays -1, so ReachedEnd is
            // true from the start and Increment does nothing.
            if (variableInfo.DataObject is Signal)
            {
                signal = variableInfo.DataObject as Signal;
                actualIndex = -1;
                // The search starts at index 0 and skips to the first valid X entry rather than
                // taking index 0 as is.
                nextIndex = MonotonIndexFinder.GetBorderingValidValue(signal.X, 0, SearchType.CrossingNext);
                if (nextIndex >= 0 && nextIndex < signal.X.Count)
                    nextTimeStamp = signal.X[nextIndex];
            }
        }
        #endregion
        #region methods
        internal int ActualIndex
        {
            get
            {
                return actualIndex;
            }
        }
        internal double NextTimeStamp
        {
            get { return nextTimeStamp; }
        }
        /// <summary>
        /// Must be called only for the state whose NextTimeStamp is the current merge minimum.
        /// Writing ActualValue here is what the formula sees until this signal advances again.
        /// </summary>
        internal void Increment()
        {
            if (signal != null && nextIndex >= 0)
            {
                actualIndex = nextIndex;
                variableInfo.VariableDouble.ActualValue = signal.Y[actualIndex];
                // The search resumes after the consumed index, so the same sample is never
                // published twice.
                nextIndex++;
                nextIndex = MonotonIndexFinder.GetBorderingValidValue(signal.X, nextIndex, SearchType.CrossingNext);
                if (nextIndex >= 0 && nextIndex < signal.X.Count)
                    nextTimeStamp = signal.X[nextIndex];
            }
        }
        internal bool ReachedEnd
        {
            get
            {
                return nextIndex < 0;
            }
        }
        internal Signal Signal
        {
            get { return signal; }
        }
        #endregion
    }
}
