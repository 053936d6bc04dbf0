using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginDescriptionSettings definition which contains the plugin settings
	/// It inherits from PluginObject
	/// </summary>
    public class PluginDescriptionSettings : PluginObject
    {
		/// <summary>
		/// the Model Version
		/// </summary>
		public const int ModelVersion = 1;

		/// <summary>
		/// the MAL description of the plugin
		/// </summary>
		public PluginDescription MalDescription { get; set; }
    }
}
