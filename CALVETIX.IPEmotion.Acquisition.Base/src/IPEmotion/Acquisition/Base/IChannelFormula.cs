namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// This interface allows to add a formula to the workspace. 
    /// Formulas are used to calculate physical values from acquisition channels. 
    /// </summary>
    public interface IChannelFormula
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether is active.
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Gets the formula.
        /// </summary>
        string Formula { get; }

        /// <summary>
        /// Gets the physical unit.
        /// </summary>
        string PhysicalUnit { get; }
        
        /// <summary>
        /// Gets the display min string.
        /// </summary>
        string DisplayMinString { get; }
        
        /// <summary>
        /// Gets the display max string.
        /// </summary>
        string DisplayMaxString { get; }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        string Comment { get; }
        
        /// <summary>
        /// Gets the digits after decimal point string.
        /// </summary>
        string DigitsAfterDecimalPointString { get; }
    }
}
