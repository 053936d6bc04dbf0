/*
 * A scaling contract that holds only a settable transformation mode. ISignal exposes it as
 * OptScaling.
 */
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IScaling
	{
        TransformationMode TransformationMode
        {
            get;
            set;
        }
    }
}
