namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin command of data type "int16".
	/// </summary>
	public class PluginCommandInt16 : PluginCommand
	{
	    /// <summary>
	    /// Command type
	    /// </summary>
	    public override PluginCommandType CommandType
	    {
            // The command type is fixed by the subclass and is not stored.
            get { return PluginCommandType.INT16; }
	    }
	}
}
