using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;

namespace CALVETIX.Tests.AcquisitionModel
{
    /// <summary>
    /// A device plug-in as the pool reads it from its folder: the description (MAL.IMD), one
    /// template per node type, and the plug-in's extension assembly beside them; then joined to
    /// a new acquisition configuration as the workspace does (HardwareConfiguration.Sync).
    /// </summary>
    internal class PlugIn
    {
        private readonly string typeId = MalDescription.GetTypeIdFromCode("8DTA", "PLUGTEST");
        private readonly List<MalTemplate> templates = new List<MalTemplate>();

        public AcquisitionConfiguration Configuration { get; private set; }

        /// <summary>Template of the given class; its extension class and its children by index.</summary>
        public MalTemplate Add(MalClassType classType, string typeName, string extensionClass, params int[] children)
        {
            MalTemplate template = new MalTemplate();
            template.TypeId = typeId.Substring(0, 9) + MalPoolObjectWithType.GetClassTypeIdString(classType) + "-" + (templates.Count + 1).ToString("X4") + typeId.Substring(18);
            template.TypeName = typeName;
            template.ConfigurationClass = extensionClass;
            if (children.Length > 0)
            {
                MalTemplateChildList childList = new MalTemplateChildList();
                foreach (int child in children)
                    childList.AddChild(new MalTemplateChild { TypeId = templates[child].TypeId, TypeName = templates[child].TypeName });
                template.AddChild(childList);
            }
            templates.Add(template);
            return template;
        }

        public static void AddParameter(MalTemplate template, MalParameter parameter)
        {
            MalParameterList parameters = template.ParameterList;
            if (parameters == null)
            {
                parameters = new MalParameterList();
                template.AddChild(parameters);
            }
            parameters.AddChild(parameter);
        }

        public static void AddProperty(MalTemplate template, MalProperty property)
        {
            MalPropertyList properties = template.PropertyList;
            if (properties == null)
            {
                properties = new MalPropertyList();
                template.AddChild(properties);
            }
            properties.AddChild(property);
        }

        /// <summary>
        /// Writes (to the given folder, or a new one) and loads the plug-in; returns the
        /// configuration node of the new configuration.
        /// </summary>
        public MalConfiguration Join(string extensionFile, string extensionNamespace, string folder = null)
        {
            folder = folder ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            MalDescription description = new MalDescription();
            description.TypeId = typeId;
            description.Caption = "Plug-in";
            description.ConfigurationFile = extensionFile;
            description.ConfigurationNamespace = extensionNamespace;
            description.Init(templates, false);
            description.SaveAll(folder, false);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, extensionFile), folder + extensionFile);

            MalSetup setup = new MalSetup();
            MalDescription loaded;
            setup.LoadMalDescription(new DirectoryInfo(folder), folder, string.Empty, new List<MalUiTab>(), true, out loaded, true);
            setup.ConnectionList.Add(new MalConnection(loaded, true));

            Configuration = new AcquisitionConfiguration();
            Configuration.Initialize();
            Configuration.InitId(new IDServer());
            Configuration.HardwareConfiguration.Sync(setup);
            return (MalConfiguration)Configuration.HardwareConfiguration.MalConfigurationArray[0];
        }

        public MalTemplate Loaded(MalNode parent, int index)
        {
            return parent.MalTemplate.FindChild(templates[index].TypeId, false);
        }

        /// <summary>
        /// The Serial plug-in (Serial.dll): a system template (SystemSerial) with the given parameter and
        /// ExtensionLibrary, held by the configuration template; joined, with one system added to the
        /// configuration. Returns the system.
        /// </summary>
        public MalNode JoinSerialWithOneSystem(MalParameter parameter, out MalConfiguration configuration)
        {
            MalTemplate system = Add(MalClassType.MalSystem, "SerialSystem", "SystemSerial");
            AddParameter(system, parameter);
            AddParameter(system, new MalParameterString { Name = "ExtensionLibrary" });
            Add(MalClassType.MalConfiguration, "Main", "ConfigurationSerial", 0);
            configuration = Join("Serial.dll", "Serial");
            return configuration.AddSystem(Loaded(configuration, 0));
        }
    }
}
