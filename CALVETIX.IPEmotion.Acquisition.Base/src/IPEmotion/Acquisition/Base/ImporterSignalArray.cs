using System.Collections.Generic;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// ImporterSignalArray performes the combination of the interpreter-related
    /// collection characteristics in List<ISignal> and the signal array property
    /// of ISignalArray.
    /// </summary>
    /// <remarks>
    /// Till now the array definition is just metadata for import/export.
    /// </remarks>
    public class ImporterSignalArray : List<ISignal>, ISignalArray
    {
        #region List<ISignal> Members

        /// <summary>
        /// Ignores a signal already in the array, so each signal appears at most once. Because this
        /// hides List.Add rather than overriding it, a call made through a List&lt;ISignal&gt;
        /// reference skips the check.
        /// </summary>
        new public void Add(ISignal item)
        {
            if (!Contains(item))
                base.Add(item);
        }

        /// <summary>
        /// Goes through the duplicate-checked Add, so repeats inside the collection are dropped
        /// too.
        /// </summary>
        new public void AddRange(IEnumerable<ISignal> collection)
        {
            foreach (ISignal item in collection)
            {
                Add(item);
            }
        }
        #endregion
    }
}
