namespace CALVETIX.IPEmotion.Model
{
  /// <summary>
  /// The class Const provides a set of constants defined for all derived classes
  /// </summary>
  abstract public class Const
  {
    /// <summary>
    /// DocumentXmlElementName contains the name of the XML element containing the document
    /// </summary>
    public const string DocumentXmlElementName = "IPEmotionXmlFile";
    /// <summary>
    /// ParamListXmlElementName contains the name of the XML element containing the parameter list
    /// </summary>
    public const string ParamListXmlElementName = "ParameterList";
    /// <summary>
    /// VersionAttributeName contains the attribute name containing the document version 
    /// </summary>
    public const string VersionAttributeName = "version";
    /// <summary>
    /// DocumentTypeAttributeName contains the name of the attribute object class name
    /// </summary>
    public const string DocumentTypeAttributeName = "docType";
    /// <summary>
    /// IdAttributeName contains the name of the attribute ID
    /// </summary>
    public const string IdAttributeName = "id";
    /// <summary>
    /// TypeAttributeName contains the name of the attribute containing the document type name
    /// </summary>
    public const string TypeAttributeName = "type";
    /// <summary>
    /// TypePrefixAttributeName contains the name of the attribute containing the type prefix
    /// </summary>
    public const string TypePrefixAttributeName = "typePrefix";
    /// <summary>
    /// Element names used by files in the older compatible format, alongside ParameterList and
    /// IPEmotionXmlFile.
    /// </summary>
    public const string IpeconfCompatibleParamListXmlElementName = "ParamList";
    public const string IpeconfCompatibleDocumentXmlElementName = "CALVETIX-Configuration-File";

    /// <summary>
    /// Attribute with the model version of a MAL node file, and the file version such files are
    /// written with.
    /// </summary>
    public const string XmlAttrVersionModel = "versionModel";
    public const int DocFormatVersionidInit = 393728;

    /// <summary>
    /// Private constructor together with abstract prevents instances; only the constants are meant
    /// to be used.
    /// </summary>
    private Const()
    {
    }
  }
}
