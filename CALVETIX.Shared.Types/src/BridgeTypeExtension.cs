/*
 * Converts between BridgeType values and localized resource texts in both directions:
 * GetBridgeType tests a name against each resource in turn, and GetBridgeTypeName switches on the
 * value. Both methods use the same seven resources, so each named type survives a round trip
 * through its display text as long as the current culture does not change.
 */
using System;
using CALVETIX.Shared.Types.Properties;

namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Maps BridgeType to and from localized names; Unknown has a name but GetBridgeType never
    /// returns it from that name except by fallthrough.
    /// </summary>
    public static class BridgeTypeExtension
    {
        /// <summary>
        /// Case-sensitive comparison against current-culture resources; unmatched or null names
        /// give Unknown.
        /// </summary>
        public static BridgeType GetBridgeType(string bridgeTypeName)
        {
            // Checks run in a fixed order and the first equal text wins, so if two resource
            // strings were identical in some culture, the earlier type would shadow the later one.
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_FULL) == 0)
                return BridgeType.FullBridge;
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_FULL_2x2_l) == 0)
                return BridgeType.FullBridge2x2l;
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_FULL_2x2_nl) == 0)
                return BridgeType.FullBridge2x2nl;
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_HALF) == 0)
                return BridgeType.HalfBridge;
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_HALF_1x1) == 0)
                return BridgeType.HalfBridge1x1;
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_QUARTER) == 0)
                return BridgeType.QuarterBridge;
            // The 120 ohm quarter bridge has its own resource text, so it parses back to
            // QuarterBridge120Ohm rather than QuarterBridge.
            if (String.Compare(bridgeTypeName, Resources.DMS_BRIDGE_TYPE_QUARTER_120) == 0)
                return BridgeType.QuarterBridge120Ohm;

            return BridgeType.Unknown;
        }

        /// <summary>
        /// Unknown and any unlisted value both yield the unknown-type name.
        /// </summary>
        public static string GetBridgeTypeName(this BridgeType bridgeType)
        {
            switch (bridgeType)
            {
                case BridgeType.FullBridge:
                    return Resources.DMS_BRIDGE_TYPE_FULL;
                case BridgeType.FullBridge2x2l:
                    return Resources.DMS_BRIDGE_TYPE_FULL_2x2_l;
                case BridgeType.FullBridge2x2nl:
                    return Resources.DMS_BRIDGE_TYPE_FULL_2x2_nl;
                case BridgeType.HalfBridge:
                    return Resources.DMS_BRIDGE_TYPE_HALF;
                case BridgeType.HalfBridge1x1:
                    return Resources.DMS_BRIDGE_TYPE_HALF_1x1;
                case BridgeType.QuarterBridge:
                    return Resources.DMS_BRIDGE_TYPE_QUARTER;
                case BridgeType.QuarterBridge120Ohm:
                    return Resources.DMS_BRIDGE_TYPE_QUARTER_120;
                // Also reached by numbers cast from stored data outside -1 to 6, e.g.
                // (BridgeType)9 gets the unknown-type name.
                default:
                    return Resources.DMS_BRIDGE_TYPE_UNKNOWN;
            }
        }
    }
}
