using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Typed list view over childList. Index, insert and add work on the raw childList, while
    /// enumeration goes through GetChildListWithType.
    /// </summary>
    public class TransmissionClassListGmLan : ParamObjectList, ITransmissionClassList
    {
        #region IList<ITransmissionClass> Members

        public int IndexOf(ITransmissionClass item)
        {
            return childList.IndexOf(item);
        }

        public void Insert(int index, ITransmissionClass item)
        {
            childList.Insert(index, item);
        }

        public ITransmissionClass this[int index]
        {
            get
            {
                // Returns null when the entry at that index is not a transmission class.
                return childList[index] as ITransmissionClass;
            }
            set
            {
                childList[index] = value;
            }
        }

        #endregion

        #region ICollection<ITransmissionClass> Members

        public void Add(ITransmissionClass item)
        {
            childList.Add(item);
        }

        /// <summary>
        /// Prueft, ob ein bestimmtes Element in der Liste vorhanden ist.
        /// </summary>
        /// <param name="item">Element, das geprueft wird.</param>
        /// <returns>True, falls Element vorhanden, anderenfalls False</returns>
        public bool Contains(ITransmissionClass item)
        {
            return this.childList.Contains(item);
        }

        /// <summary>
        /// Kopiert die Liste in ein Array.
        /// </summary>
        /// <param name="array">Zielarray</param>
        /// <param name="arrayIndex">Index</param>
        public void CopyTo(ITransmissionClass[] array, int arrayIndex)
        {
            childList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Loescht ein Element aus der Liste.
        /// </summary>
        /// <param name="item">Element, das entfernt wird.</param>
        /// <returns>True, falls Element existiert und entfernt werden konnte.</returns>
        public bool Remove(ITransmissionClass item)
        {
            // Checked first, so the return value tells whether the item was present.
            if (this.childList.Contains(item))
            {
                childList.Remove(item);
                return true;
            }
            return false;
        }

        #endregion

        #region IEnumerable<ITransmissionClass> Members

        /// <summary>
        /// Enumerates a copied list, so changing the collection while iterating does not break the
        /// loop.
        /// </summary>
        public IEnumerator<ITransmissionClass> GetEnumerator()
        {
            List<ITransmissionClass> result = new List<ITransmissionClass>();
            foreach (IParamObject item in GetChildListWithType(typeof(ITransmissionClass), false))
            {
                if (item is ITransmissionClass)
                    result.Add(item as ITransmissionClass);
            }
            return result.GetEnumerator();
        }

        #endregion

        #region IList

        /// <summary>
        /// Liefert die Liste der aktiven Signale.
        /// </summary>
        /// <returns></returns>
        public ISignalArray GetActiveSignalList()
        {
            // Depends on GetSignalList, which always throws NotSupportedException here.
            SignalArray result = new SignalArray();
            foreach (Signal signal in GetSignalList())
            {
                if (signal.Active)
                    result.Add(signal);
            }

            return result;
        }

        public ISignalArray GetSignalList()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
