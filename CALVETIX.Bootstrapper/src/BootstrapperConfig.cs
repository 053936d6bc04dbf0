namespace CALVETIX.Bootstrapper
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// The setup description read from BootstrapperConfig.xml beside the bootstrapper (one per
    /// culture folder too): features, install paths and the engine variables the pages set.
    /// </summary>
    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    [XmlRoot("BootstrapperConfig", Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class BootstrapperConfig
    {
        public BootstrapperConfig()
        {
            this.Product = new FeatureType();
            this.InstallPaths = new InstallPathsType();
        }

        /// <summary>
        /// Root of the feature tree: its Features are the product's features.
        /// </summary>
        public FeatureType Product { get; set; }

        public InstallPathsType InstallPaths { get; set; }

        public VariableType InstallationTypeVariable { get; set; }

        public VariableType InstallationScopeVariable { get; set; }

        public InstalledVersionsType InstalledVersions { get; set; }

        [XmlIgnore]
        public bool HasOptionalFeatures
        {
            get { return this.Product.Features.Exists(f => f.GetOptionalCount() > 0); }
        }

        /// <summary>
        /// Counts the additional paths only; the main path has its own Visible flag.
        /// </summary>
        [XmlIgnore]
        public bool HasVisiblePaths
        {
            get { return this.InstallPaths.InstallPath.Exists(p => p != null && p.Visible); }
        }

        public FeatureType GetFeatureById(string featureId)
        {
            return this.Product.GetFeatureById(featureId);
        }

        public static BootstrapperConfig LoadFromFile(string fileName)
        {
            using (FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (BootstrapperConfig)new XmlSerializer(typeof(BootstrapperConfig)).Deserialize(file);
            }
        }
    }

    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class InstallPathsType
    {
        public InstallPathsType()
        {
            this.Main = new InstallationPath();
            this.InstallPath = new List<InstallationPath>();
        }

        public InstallationPath Main { get; set; }

        [XmlElement("InstallPath")]
        public List<InstallationPath> InstallPath { get; set; }
    }

    /// <summary>
    /// An install folder held in the engine string variable named by Variable.
    /// </summary>
    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class InstallationPath : IDetailsHtmlPage
    {
        public InstallationPath()
        {
            this.Visible = true;
        }

        public string DisplayName { get; set; }

        [XmlElement(DataType = "anyURI")]
        public string DetailsHtmlPage { get; set; }

        [XmlAttribute]
        public string Variable { get; set; }

        [XmlAttribute]
        [DefaultValue(true)]
        public bool Visible { get; set; }

        /// <summary>
        /// The folder, read from and written to the engine variable.
        /// </summary>
        [XmlIgnore]
        public string Path
        {
            get { return Bootstrapper.Model.Engine.FormatString(Bootstrapper.Model.Engine.StringVariables[this.Variable]); }
            set { Bootstrapper.Model.Engine.StringVariables[this.Variable] = value; }
        }
    }

    /// <summary>
    /// Names the engine string variable a page choice is written to.
    /// </summary>
    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class VariableType
    {
        public VariableType()
        {
            this.Visible = true;
        }

        [XmlText]
        public string Value { get; set; }

        [XmlAttribute]
        [DefaultValue(true)]
        public bool Visible { get; set; }
    }

    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class InstalledVersionsType
    {
        public DetailsHtmlPageType Keep { get; set; }

        public DetailsHtmlPageType Remove { get; set; }
    }

    [XmlType(Namespace = "http://www.installer.example/Bootstrapper.xsd")]
    public class DetailsHtmlPageType : IDetailsHtmlPage
    {
        [XmlElement(DataType = "anyURI")]
        public string DetailsHtmlPage { get; set; }
    }
}
