/*
 * Keeps each signal twice: in the inherited child list, where it gets this object as Parent, and
 * in a typed SignalArray used for signal queries. The ISignal overloads of AddChild and
 * RemoveChild update both, while the inherited object overloads update only the child list.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Acquisition.Model;
using Type = System.Type;

#endregion

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// see: Technical Design Specification - Chapter 8.2. Class: SignalList
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
                     Justification = "This class is too complex in reality and probably needs to be refactored.")]
    public class SignalList : ImportedParamObject, ISignalList
    {
        private readonly SignalArray signalList = new SignalArray();

        #region ISignalList Members

        /// <summary>
        /// Builds a new array on each call that holds only the signals with Active set, in
        /// insertion order, so changes to the result do not touch the stored list.
        /// </summary>
        public virtual ISignalArray GetActiveSignalList()
        {
            ISignalArray retValue = new SignalArray();

            foreach (ISignal s in signalList)
            {
                if (s.Active)
                {
                    retValue.Add(s);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns the stored array itself, so edits made through it bypass the child list.
        /// </summary>
        public virtual ISignalArray GetSignalList()
        {
            return signalList;
        }

        #endregion

        #region IParamObject Members

        public void AddChild(ISignal child)
        {
            base.AddChild(child);
            signalList.Add(child);
        }

        public void RemoveChild(ISignal child)
        {
            base.RemoveChild(child);
            signalList.Remove(child);
        }

        #endregion
    }

    /// <summary>
    /// The explicit AddRange forwards to List.AddRange, so the interface member and the inherited
    /// method behave the same.
    /// </summary>
    public class SignalArray : List<ISignal>, ISignalArray
    {
        #region ISignalArray Implementation

        void ISignalArray.AddRange(IEnumerable<ISignal> collection)
        {
            base.AddRange(collection);
        }

        #endregion
    }
}
