/*
 * Declares a parameterless delegate that returns an enumerator over DataObject items.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    public delegate IEnumerator<DataObject> GetEnumerator();
}
