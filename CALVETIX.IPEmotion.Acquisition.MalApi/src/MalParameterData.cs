namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
  /// <summary>
  /// Holds the data of one MAL parameter. This data includes name of the MAL
  /// parameter and the corresponding value.
  /// </summary>
  public class MalParameterData
  {
    /// <summary>
    /// Name of the MAL parameter
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Value of the MAL parameter.
    /// 
    /// Please note: during setting a value the plugin does not check the type. The using class has to
    /// do these checks. During reading the value is returned untyped! The using class is responsible to cast the value
    /// to a proper type.
    /// </summary>
    public object Value { get; set; }

    /// <summary>
    /// Constructor. Create a new instance of class MalParameterData
    /// </summary>
    /// <param name="name">Name of the MAL parameter</param>
    /// <param name="value">Value of the MAL parameter</param>
    public MalParameterData(string name, object value)
    {
      Name = name;
      Value = value;
    }
  }
}
