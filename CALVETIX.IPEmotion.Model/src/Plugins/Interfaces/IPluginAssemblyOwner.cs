using System.Reflection;

namespace CALVETIX.IPEmotion.Model.Plugins.Interfaces
{
    /// <summary>
    /// Interface for a IPEmotion plugin assembly owner.
    /// </summary>
    public interface IPluginAssemblyOwner
    {
        /// <summary>
        /// Get the configuration namespace.
        /// </summary>
        string ConfigurationNamespace { get; }

        /// <summary>
        /// Get the configuration assembly.
        /// </summary>
        Assembly ConfigurationAssembly { get; }
    }
}
