/*
 * Reads whether import is based on a mapped file from an XML configuration named after the
 * executing assembly, with true as the default. The constructor chooses a profile, using Default
 * when none is given, and walks from the root node to OptionProfiles, then the profile, then
 * BasedOnMappedFile. A missing file, a missing node or a value that does not parse leaves the
 * default unchanged. A second path points to a declaration XML beside the assembly.
 */
#region Namespaces

using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using CALVETIX.Shared;

#endregion

namespace ChameleonRawImport
{
  class Options
  {

    #region Properties

    internal bool BasedOnMappedFile
    {
      get
      {
        return basedOnMappedFile;
      }
    }

    internal static string OptionsDeclarationFilename
    {
      get
      {
        // For an assembly named ChameleonRawImport, this yields the assembly directory followed by
        // Options.Declaration.ChameleonRawImport.xml.
        return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) +
               Path.DirectorySeparatorChar +
               "Options.Declaration." +
               Assembly.GetExecutingAssembly().GetName().Name +
               ".xml";
      }
    }

    internal static string OptionConfigurationFilename
    {
      get
      {
        // The directory string is joined directly to the file name, and no separator is added
        // here.
        return ApplicationSettings.GetApplicationDataDirectory("DataPluginSettings") + "Options." + Assembly.GetExecutingAssembly().GetName().Name + ".xml";
      }
    }

    #endregion

    #region Member Variables

    /// <summary>
    /// Stays true unless a parsable value is found in the configuration.
    /// </summary>
    private bool basedOnMappedFile = true;
    #endregion

    #region Constructor

    /// <summary>
    /// Init class
    /// </summary>
    /// <param name="optionProfile">selected option profile</param>
    internal Options(String optionProfile)
    {
      if (String.IsNullOrEmpty(optionProfile))
      {
        optionProfile = "Default";
      }
      String _OptionConfigurationFilename = Options.OptionConfigurationFilename;
      if (File.Exists(_OptionConfigurationFilename) == true)
      {
        XmlDocument _XMLDocument = new XmlDocument();
        // With no resolver, external DTDs or entities referenced by the file are not fetched.
        _XMLDocument.XmlResolver = null;
        _XMLDocument.Load(_OptionConfigurationFilename);
        XmlNode _XMLRootNode = _XMLDocument.SelectSingleNode(Assembly.GetExecutingAssembly().GetName().Name);
        if (_XMLRootNode != null)
        {
          XmlNode _XMLProfileNodes = _XMLRootNode.SelectSingleNode("OptionProfiles");
          if (_XMLProfileNodes != null)
          {
            // The profile name is used as an XPath element name, so it must be a valid XML name.
            XmlNode _XMLProfileNode = _XMLProfileNodes.SelectSingleNode(optionProfile);
            if (_XMLProfileNode != null)
            {
              XmlNode _XMLBasedOnMappedFile = _XMLProfileNode.SelectSingleNode("BasedOnMappedFile");
              if (_XMLBasedOnMappedFile != null)
              {
                bool _tempBasedOnMappedFile = false;
                // TryParse accepts True or False in any letter case; text such as 1 or yes fails,
                // and the default is kept.
                if (Boolean.TryParse(_XMLBasedOnMappedFile.InnerText, out _tempBasedOnMappedFile) == true)
                {
                  this.basedOnMappedFile = _tempBasedOnMappedFile;
                }
              }
            }
          }
        }
      }
    }
    #endregion
  }

}
