/*
 * Gives a typed list view over the untyped child list inherited from ParamObjectList, with _Type
 * limited to IParamObject. Add, Insert and RemoveAt act directly on childList through the
 * non-generic IList. The indexer and IndexOf go through the inherited child accessors. Reads cast
 * each element to _Type. Signal gathering flattens the signals of every child that is a signal
 * list.
 */
#region namespaces
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
#endregion namespaces

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Generic signal container.
    /// </summary>
    /// <typeparam name="_Type">Type of the objects in this collection.</typeparam>
    public class GenericParamObjectCollection<_Type> : ParamObjectList, IGenericParamObjectCollection<_Type> where _Type : IParamObject
    {

        #region IList<_Type> Member

        /// <summary>
        /// Writes straight into childList, skipping the inherited AddChild path.
        /// </summary>
        public void Add(_Type item)
        {
            (childList as System.Collections.IList).Add(item);
        }


        public bool Contains(_Type item)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public void CopyTo(_Type[] array, int arrayIndex)
        {
            throw new System.Exception("The method or operation is not implemented.");

        }

        public bool Remove(_Type item)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        private _Type GetAt(int i)
        {
            // Throws InvalidCastException if the child at i is not a _Type.
            return (_Type)(childList as System.Collections.IList)[i];
        }

        public System.Collections.Generic.IEnumerator<_Type> GetEnumerator()
        {
            // The iterator is lazy and reads Count on every step, so children added or removed
            // during enumeration change what it yields.
            for (int i = 0; i < childList.Count; i++)
                yield return GetAt(i);
        }

        public int IndexOf(_Type item)
        {
            return GetChildIndex(item);
        }


        public void Insert(int index, _Type item)
        {
            (childList as System.Collections.IList).Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            (childList as System.Collections.IList).RemoveAt(index);
        }

        public _Type this[int index]
        {
            get
            {
                return (_Type)GetChildAt(index);
            }
            set
            {
                SetChildAt(value, index);
            }
        }

        #endregion




        /// <summary>
        /// Concatenates the signals of each ISignalList child in child order. Children of other
        /// types add nothing, and an empty collection gives an empty array.
        /// </summary>
        public virtual ISignalArray GetSignalList()
        {
            SignalArray result = new SignalArray();
            IParamObjectList list = GetChildListWithType(typeof(ISignalList), false);
            foreach (ISignalList item in list)
            {
                result.AddRange(item.GetSignalList());
            }
            return result;
        }

        /// <summary>
        /// Built on the virtual GetSignalList, so an override there changes this result too. Each
        /// entry is cast to Signal, and an entry of another type throws.
        /// </summary>
        public ISignalArray GetActiveSignalList()
        {
            SignalArray result = new SignalArray();
            foreach (Signal sig in GetSignalList())
            {
                if (sig.Active)
                    result.Add(sig);
            }
            return result;
        }
    }
}
