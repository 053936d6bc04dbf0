/*
 * A list of signals whose Add and AddRange skip items the list already contains, so each signal
 * appears at most once when added through these methods.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	public class SignalArray : List<ISignal>, ISignalArray
	{
        #region IMalSignalArray Members

        /// <summary>
        /// The method hides List.Add rather than overriding it, so calls made through a
        /// List&lt;ISignal&gt; reference reach the base Add without the duplicate check.
        /// </summary>
        public new void Add(ISignal item)
        {
            if (!this.Contains(item))
                    base.Add(item); 
        }

        public new void AddRange(IEnumerable<ISignal> collection)
        {
            foreach (Signal item in collection)
            {
                this.Add(item);
            }
        }

        #endregion

    }
}
