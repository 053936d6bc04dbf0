namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Describes the type of a member object.
    /// </summary>
    public enum MalMemberType
    {
        /// <summary>
        /// Unknown member type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Member type property.
        /// </summary>
        Property,

        /// <summary>
        /// Member type parameter.
        /// </summary>
        Parameter,

        /// <summary>
        /// Member type function.
        /// </summary>
        Function
    }
}
