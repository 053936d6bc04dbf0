using System.ComponentModel;

namespace CALVETIX.Shared.Types
{

    /// <summary>
    /// Type (construction) of the strain gauge application.
    /// </summary>
    [Localizable(true)]
    public enum BridgeType
    {
        /// <summary>
        /// Explicit -1 keeps QuarterBridge at 0 and the rest numbered 1 to 5, so the stored numbers
        /// do not change.
        /// </summary>
        Unknown = -1,
        /// <summary>
        /// Quarter bridge
        /// </summary>
        [Description("Quarter bridge")]
        QuarterBridge,

        /// <summary>
        /// Half bridge, 2 active STG
        /// </summary>
        [Description("Half bridge, 2 active STG")]
        HalfBridge,

        /// <summary>
        /// Half bridge, 1 active STG, 1 transverse STG
        /// </summary>
        [Description("Half bridge, 1 active, 1 transverse STG")]
        HalfBridge1x1,

        /// <summary>
        /// Full bridge, 4 active STG
        /// </summary>
        [Description("Full bridge, 4 active STG")]
        FullBridge,

        /// <summary>
        /// Full bridge, 2 active STG, 2 transverse STG (type linear)
        /// </summary>
        [Description("Full bridge, 2 active, 2 transverse (linear)")]
        FullBridge2x2l,

        /// <summary>
        /// Full bridge, 2 active STG, 2 transverse STG (type nonlinear)
        /// </summary>
        [Description("Full bridge, 2 active, 2 transverse (non-linear)")]
        FullBridge2x2nl,

        /// <summary>
        /// Quarter bridge with a 120 ohm gauge (TEDS bridge data); QuarterBridge stands for 350 ohm.
        /// </summary>
        [Description("Quarter bridge, 120 ohm")]
        QuarterBridge120Ohm
    }
}
