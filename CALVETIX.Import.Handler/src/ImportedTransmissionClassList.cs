/*
 * Exposes a collection of transmission classes by casting its stored children to
 * ITransmissionClass. The enumerator and indexer are declared with new, so they are used only
 * through a reference of this type or ITransmissionClassList. Writes through the indexer are
 * discarded.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Handler
{
    [SuppressMessage("Microsoft.Naming", "CA1710")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public class ImportedTransmissionClassList : GenericImportedParamObjectCollection<ITransmissionClass>, ITransmissionClassList
    {
        private ITransmissionClass GetAt(int i)
        {
            return (ITransmissionClass)childList[i];
        }

        /// <summary>
        /// Reads childList.Count on each step. Removing items during enumeration shifts the
        /// remaining ones, so the next index can skip an item.
        /// </summary>
        public new IEnumerator<ITransmissionClass> GetEnumerator()
        {
            for (int i = 0; i < childList.Count; i++)
                yield return GetAt(i);
        }

        public void RemoveAt(int index)
        {
            // Removes straight from the child list, without going through any base Remove logic.
            childList.RemoveAt(index);
        }

        new public ITransmissionClass this[int index]
        {
            get
            {
                // Reads through GetChildAt, unlike GetEnumerator, which indexes childList
                // directly.
                return (ITransmissionClass)GetChildAt(index);
            }
            set
            {
                // ignored, because object is in a clone
            }
        }

    }
}
