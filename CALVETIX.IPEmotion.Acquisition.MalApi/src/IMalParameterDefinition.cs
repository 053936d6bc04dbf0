namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Definition of one parameter of a node, as the description file gives it.
    /// </summary>
    public interface IMalParameterDefinition
    {
    }
}
