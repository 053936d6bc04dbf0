namespace CALVETIX.IPEmotion.Model.Plugins
{
  /// <summary>
  /// Holds the data of one plugin parameter. This data includes name of the plugin
  /// parameter and the corresponding value.
  /// </summary>
  public class PluginParameterData
  {
    /// <summary>
    /// Name of the plugin parameter
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Value of the plugin parameter.
    /// 
    /// Please note: during setting a value the plugin does not check the type. The using class has to
    /// do these checks. During reading the value is returned untyped! The using class is responsible to cast the value
    /// to a proper type.
    /// </summary>
    public object Value { get; set; }

    /// <summary>
    /// Constructor. Create a new instance of class PluginParameterData
    /// </summary>
    /// <param name="name">Name of the plugin parameter</param>
    /// <param name="value">Value of the plugin parameter</param>
    public PluginParameterData(string name, object value)
    {
      Name = name;
      Value = value;
    }
  }
}
