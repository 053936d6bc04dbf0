namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Interface of an layout object in the clipboard.
    /// </summary>
    public interface IPoolObject
    {
        /// <summary>
        /// Returns the name of the layout object.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns the description of the layout object.
        /// </summary>
        string Description { get; }


        /// <summary>
        /// Representation of the layout object.
        /// </summary>
        string Content { get; }
    }
}
