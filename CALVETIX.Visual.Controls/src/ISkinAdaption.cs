using DevExpress.Skins;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface implemented by visual components requiring adaption to a DevExpress-Skin.
    /// The control itself is not defined to be a DevExpress-Control as they all have their own inheritance.
    /// </summary>
    public interface ISkinAdaption
    {
        /// <summary>
        /// Adapts to the skin.
        /// </summary>
        /// <param name="currentSkin">The current skin.</param>
        void AdaptToSkin(Skin currentSkin);
    }
}
