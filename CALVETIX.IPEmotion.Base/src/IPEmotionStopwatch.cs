/*
 * Times a run from Start and records named checkpoints, then on Stop writes them to the trace in
 * order of elapsed time, followed by the total. Start must run first, because it sizes the arrays
 * and creates the stopwatch that Intermediate and Stop use. Each checkpoint holds the total time
 * since Start, not the length of one step.
 */
using System.Diagnostics;
using CALVETIX.Shared.Base.ErrorHandling;
namespace CALVETIX.IPEmotion.Base
{//-------------------------------------------------------------------------
    public class IPEmotionStopwatch
    {
        #region Memebrs
        /// <summary>
        /// One shared instance, so separate pieces of code can record checkpoints into the same
        /// run.
        /// </summary>
        public static IPEmotionStopwatch watch = new IPEmotionStopwatch();
        private Stopwatch stopwatch;
        /// <summary>
        /// Slots that Intermediate never fills stay at zero ticks, and Stop skips them.
        /// </summary>
        private System.TimeSpan[] intermediateTime;
        private string[] intermediateName;
        private int intermediateIndex;
        #endregion Memebrs
        //---------------------------------------------------------------------
        public void Start(int intermediateCount)
        {
            intermediateTime = new System.TimeSpan[intermediateCount];
            intermediateName = new string[intermediateCount];
            intermediateIndex = 0;
            stopwatch = new Stopwatch();
            stopwatch.Start();
        }
        //---------------------------------------------------------------------
        public void Intermediate(string name)
        {
            // Calling this more times than the count given to Start throws
            // IndexOutOfRangeException.
            intermediateTime[intermediateIndex] = stopwatch.Elapsed;
            intermediateName[intermediateIndex] = name;
            intermediateIndex++;
        }
        //---------------------------------------------------------------------
        public void Stop()
        {
            // The total is read before the stopwatch stops, so the time spent tracing is not
            // counted.
            var end = stopwatch.Elapsed;
            stopwatch.Stop();
            var minValue = new System.TimeSpan(); // init with zero
            var minIndex = -1;
            // search the method with the minimum time
            for(var i= 0; i < intermediateTime.Length; i++)
            {
                var time = intermediateTime[i];
                // Zero-tick entries are unused or already traced, so they are skipped.
                if(time.Ticks <= 0)
                {
                    continue;
                }
                if((minIndex == -1) || (time < minValue))
                {
                    minValue = time;
                    minIndex = i;
                }
            }
            if(minIndex != -1)
            {
                IpeTrace.Trace(IpeTrace.Severity.Event, IpeTrace.Filter.Communication, "SYSTEM", "TimeIntermediate-{0}: {1}", 
                    intermediateName[minIndex], minValue.ToString());
                // Zeroing the traced slot removes it from the next search, which is why the times
                // are gone after Stop.
                intermediateTime[minIndex] = new System.TimeSpan(); // set it to zero to find the next min
            }
            // Each pass traces the smallest remaining time, which sorts the output by time:
            // checkpoints A at 10 ms and B at 30 ms, in any order, trace A then B.
            while(true)
            {
                minIndex = -1;
                // search the method with the minimum time
                for(var i = 0; i < intermediateTime.Length; i++)
                {
                    var time = intermediateTime[i];
                    if (time.Ticks == 0)
                    {
                        continue;
                    }
                    if((minIndex == -1) || (time < minValue))
                    {
                        minValue = time;
                        minIndex = i;
                    }
                }
                if(minIndex == -1)
                {
                    break; // no more intermediates
                }
                IpeTrace.Trace(IpeTrace.Severity.Event, IpeTrace.Filter.Communication, "SYSTEM", "TimeIntermediate-{0}: {1}",
                    intermediateName[minIndex], minValue.ToString());
                intermediateTime[minIndex] = new System.TimeSpan(); // set it to zero to find the next min
            }
            IpeTrace.Trace(IpeTrace.Severity.Event, IpeTrace.Filter.Communication, "SYSTEM", "TimeEnd: {0}", end.ToString());
        }
    }
}
