/*
 * Decides whether a new data object can be merged into an existing one, and logs the reason to the
 * output window when it cannot. CheckMergeConditions first reduces two Signals to their Y vectors,
 * or checks two BlockSignals directly. It then applies the NumericVector checks to whatever pair
 * remains. Each type block stops at its first failing check, but a failing vector check replaces
 * any message set earlier.
 */
using System;
using System.Linq;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    internal static class MergeTool
    {
        /// <summary>
        /// Checks preconditions for channel data merging of given <paramref name="mergeTarget"/> and <paramref name="newSource"/>.
        /// </summary>
        internal static bool CheckMergeConditions(this DataObject mergeTarget, DataObject newSource)
        {
            // Null means every check passed; any message set below makes the method log it and
            // return false.
            string errorMessage = null;

            // For two Signals only the Y vectors are compared, so the NumericVector checks below
            // apply to them; other types skip the vector checks unless both are NumericVectors
            // themselves.
            if (mergeTarget as Signal != null && newSource as Signal != null)
            {
                // The parameters are reassigned, so the later error text and data group lookup use
                // the Y vector's Name and DataGroup instead of the Signal's.
                mergeTarget = ((Signal)mergeTarget).Y;
                newSource = ((Signal)newSource).Y;
            }
            else
            {
                // BlockSignals must agree on data format, no-value usage and no-value bytes, and
                // their combined count must fit in an int.
                if (mergeTarget as BlockSignal != null && newSource as BlockSignal != null)
                {
                    var mergeTargetBlockSignal = mergeTarget as BlockSignal;
                    var newSourceBlockSignal = newSource as BlockSignal;
                    if (mergeTargetBlockSignal.DataFormatType != newSourceBlockSignal.DataFormatType)
                    {
                        errorMessage = string.Format(Resources.MERGING_FAILED_DIFFERING_SCALING, newSource.Name);
                    }

                    else if (mergeTargetBlockSignal.IsNoValueUsed != newSourceBlockSignal.IsNoValueUsed
                             || (mergeTargetBlockSignal.GetBinaryNoValueValue() != null
                                 && newSourceBlockSignal.GetBinaryNoValueValue() != null
                                 && !mergeTargetBlockSignal.GetBinaryNoValueValue().SequenceEqual(newSourceBlockSignal.GetBinaryNoValueValue())))
                    {
                        // The no-value bytes are compared only when both sides return them; if
                        // either is null, the pair passes as long as IsNoValueUsed agrees.
                        errorMessage = string.Format(Resources.MERGING_FAILED_DIFFERING_NO_VALUE_CONFIGURATION, newSource.Name);
                    }
                    else if ((long)mergeTargetBlockSignal.Count + newSourceBlockSignal.Count > int.MaxValue)
                    {
                        // Adding as long keeps the sum from wrapping, e.g. 2,000,000,000 +
                        // 200,000,000 = 2,200,000,000 exceeds 2,147,483,647 and is rejected
                        // instead of turning negative.
                        errorMessage = string.Format(Resources.MERGING_FAILED_EXCEEDED_MAX_INT_COUNT, newSource.Name);
                    }
                }
            }

            if (mergeTarget as NumericVector != null && newSource as NumericVector != null)
            {
                var mergeTargetVector = mergeTarget as NumericVector;
                var newSourceVector = newSource as NumericVector;
                // A raw DataLogger target accepts any source format; scaling is still checked
                // through the transformation below.
                if (mergeTargetVector.DataFormatType != DataType.DataLogger_Raw && mergeTargetVector.DataFormatType != newSourceVector.DataFormatType)
                {
                    errorMessage = string.Format(Resources.MERGING_FAILED_DIFFERING_SCALING, newSource.Name);
                }

                else if (!mergeTargetVector.Transformation.Equals(newSourceVector.Transformation))
                {
                    // A transformation mismatch is reported with the same scaling message as a
                    // data format mismatch, so the two causes cannot be told apart from the log.
                    errorMessage = string.Format(Resources.MERGING_FAILED_DIFFERING_SCALING, newSource.Name);
                }
                else if (mergeTargetVector.IsNoValueUsed != newSourceVector.IsNoValueUsed
                         || !mergeTargetVector.ScaledNoValueValue.Equals(newSourceVector.ScaledNoValueValue))
                {
                    errorMessage = string.Format(Resources.MERGING_FAILED_DIFFERING_NO_VALUE_CONFIGURATION, newSource.Name);
                }
                else if ((long)mergeTargetVector.Count + newSourceVector.Count > int.MaxValue)
                {
                    // This is the same int-overflow guard as for BlockSignals, applied to the
                    // vector counts.
                    errorMessage = string.Format(Resources.MERGING_FAILED_EXCEEDED_MAX_INT_COUNT, newSource.Name);
                }
            }

            // report error
            if (errorMessage != null)
            {
                // The entry is stamped with local time and tagged with the source's data group
                // name; after the Signal reduction, that group comes from the Y vector.
                LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error, errorMessage,
                                             newSource.DataGroup.Name);
                return false;
            }

            return true;
        }
    }
}
