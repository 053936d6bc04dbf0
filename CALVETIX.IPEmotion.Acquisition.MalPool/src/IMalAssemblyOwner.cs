/*
 * Gives the assembly and namespace string that an implementer supplies for its configuration.
 */
using System.Reflection;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public interface IMalAssemblyOwner
    {
        string ConfigurationNamespace { get; }

        Assembly ConfigurationAssembly { get; }
    }
}
