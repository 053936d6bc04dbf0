using System;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Represents a callback-method for limit-signal-status events, i.e., out-of limit status changes of signals.
    /// </summary>
    /// <param name="limitId">An identification number for each limit event, which is generated during each measurement before the first acquisition.</param>
    /// <param name="fileTime">The time of the limit action in days after "01 Jan 1601 00:00:00" multiplied by 10<sup>7</sup>.</param>
    /// <param name="actualValue">The actual value which caused the change in the limit state.</param>
    /// <param name="comparisonValue">The comparison value of the limit event.</param>
    /// <param name="direction">The direction of the limit event.
    /// <para>Possible values:
    /// <br /><c>1</c> : Positive
    /// <br /><c>0</c> : Neither positive nor negative
    /// <br /><c>-1</c> : Negative
    /// </para></param>
    public delegate void LimitCallbackHandler(int limitId, long fileTime, Double actualValue, Double comparisonValue, int direction);
}
