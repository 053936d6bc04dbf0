/*
 * Adds a read-only FlexRay channel name to the FIBEX channel, read from a FLEXRAY-CHANNEL-NAME
 * node under the inherited FlexRay prefix.
 */
namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay channel specific extensions.
    /// </summary>
    public class FlexRayChannel : FibexChannel
    {
        private const string flexrayChannelNameNodeName = "FLEXRAY-CHANNEL-NAME";

        public string FlexRayChannelName
        {
            get
            {
                // string.Empty is passed as the third argument to the inherited lookup.
                return GetValueString(prefixFlexRay, flexrayChannelNameNodeName, string.Empty);
            }
        }
    }
}
