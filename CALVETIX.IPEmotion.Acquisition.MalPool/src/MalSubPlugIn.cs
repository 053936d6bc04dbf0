/*
 * Describes a sub plug-in whose configuration namespace, file and relative path are kept as named
 * parameters, each empty when not set. SetSource must be called before BuildRuntimeData, because
 * it stores the culture and default folders. BuildRuntimeData then loads the configuration
 * assembly, looking in the culture folder first and then in the default folder.
 */
using System.Reflection;
using System.IO;

using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;



namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalSubPlugIn : MalPoolObject, IMalAssemblyOwner
    {
        public const string PARAMETER_CONFIGURATION_NAMESPACE = "configurationNamespace";
        public const string PARAMETER_CONFIGURATION_FILE      = "configurationFile";
        public const string PARAMETER_RELATIVE_PATH = "relativePath";

        public string ConfigurationNamespace
        {
            get
            {
                return GetValue(PARAMETER_CONFIGURATION_NAMESPACE, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_CONFIGURATION_NAMESPACE, value);
            }
        }

        public string ConfigurationFile
        {
            get
            {
                return GetValue(PARAMETER_CONFIGURATION_FILE, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_CONFIGURATION_FILE, value);
            }
        }

        public string RelativePath
        {
            get
            {
                return GetValue(PARAMETER_RELATIVE_PATH, string.Empty);
            }

            set
            {
                ChangeValue(PARAMETER_RELATIVE_PATH, value);
            }
        }

        public Assembly ConfigurationAssembly { get { return configurationAssembly; } }

        private Assembly configurationAssembly;

        protected string pathNameCulture = string.Empty;
        protected string pathNameDefault = string.Empty;


        /// <summary>
        /// Stores only the two folder paths, which should end with a separator, since file names
        /// are appended directly; dirInfo and classList are not used.
        /// </summary>
        public void SetSource(string pathCulture, string pathDefault, DirectoryInfo dirInfo, MalClassList classList)
        {
            pathNameCulture = pathCulture;
            pathNameDefault = pathDefault;
        }
    
        public bool BuildRuntimeData()
        {
            // Reset first, so no assembly from an earlier call remains when the file is unset or
            // not found.
            configurationAssembly = null;
            if(ConfigurationFile != string.Empty)
            {
                string configurationFileName = pathNameCulture + ConfigurationFile;
                if (!File.Exists(configurationFileName))
                    configurationFileName = pathNameDefault + ConfigurationFile;

                if (File.Exists(configurationFileName))
                    configurationAssembly = Assembly.LoadFrom(configurationFileName);
                else
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL", "{0}: ConfiguratonFile not available", Name);
            }
            // Returns true in every case; a missing configuration file is only traced and leaves
            // the assembly null.
            return true;
        }
    }
}
