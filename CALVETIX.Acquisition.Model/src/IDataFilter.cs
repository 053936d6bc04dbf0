using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Byte filter over received data. A byte passes when its bits under FilterMask match
    /// FilterValue. For example, mask 0x0F with value 0x03 accepts any byte whose low nibble is 3.
    /// </summary>
    public interface IDataFilter : IParamObject, IEnumerable, ISerializable, ITraversable, ICloneableWithID, INamedObject
    {
        /// <summary>
        /// Index of the byte where the data filter is applied
        /// </summary>
        byte FilterIndex { get; set; }

        /// <summary>
        /// Bit mask for filtering
        /// </summary>
        byte FilterMask { get; set; }

        /// <summary>
        /// Filter value for comparison
        /// </summary>
        byte FilterValue { get; set; }
    }
}
