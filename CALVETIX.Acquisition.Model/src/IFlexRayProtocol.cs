using System.Collections;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// FlexRay protocol that owns its frames and also exposes the connector parameters.
    /// </summary>
    public interface IFlexRayProtocol : IProtocol, IFlexRayConnectorParameter
    {
        // interface defintion for member call: AddFrame
        void AddFrame(IFlexRayFrame frame);

        // interface defintion for member call: RemoveFrame
        void RemoveFrame(IFlexRayFrame frame);

	    /// <summary>
	    /// Untyped ArrayList, so callers have to cast each entry to IFlexRayFrame themselves.
	    /// </summary>
	    ArrayList FrameList {
          	get;
          }

    }
}
