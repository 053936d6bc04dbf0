/*
 * Pairs a unit string with a selected ScalingMode so both travel as one object.
 */
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Dialogs
{
    public class PhysicalUnitAndRangeChangedEventArgs
    {
        public string Unit { get; set; }
        public ScalingMode SelectedMode { get; set; }
    }
}
