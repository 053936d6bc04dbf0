/*
 * Pairs a System.Drawing Color with the double value at which its range starts.
 */
using System.Drawing;

namespace CALVETIX.Shared.Types {
    public interface IColorRangeDefinition {

        Color Color { get; set; }

        double RangeStart { get; set; }
    }
}
