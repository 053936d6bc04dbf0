namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin command of data type "string".
	/// </summary>
    public class PluginCommandString : PluginCommand
	{
	    /// <summary>
	    /// Command type
	    /// </summary>
	    public override PluginCommandType CommandType
	    {
            // The command type is fixed by the subclass and is not stored.
            get { return PluginCommandType.STRING; }
	    }
	}
}
