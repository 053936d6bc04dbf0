using System;
using System.Reflection;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Facts about the installation for support requests.
  /// </summary>
  public static class HotlineSupport
  {
    /// <summary>
    /// The processor architecture an assembly file is built for; result is false (and the
    /// architecture None) if the file cannot be read as an assembly.
    /// </summary>
    public static ProcessorArchitecture MachineType(string fileName, out bool result)
    {
      try
      {
        ProcessorArchitecture architecture = AssemblyName.GetAssemblyName(fileName).ProcessorArchitecture;
        result = true;
        return architecture;
      }
      catch (Exception)
      {
        result = false;
        return ProcessorArchitecture.None;
      }
    }
  }
}
