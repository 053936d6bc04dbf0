namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface to emulate a array header
    /// </summary>
    public interface ISomeIpArray : ISomeIpData
    {
        /// <summary>
        /// minimum array length
        /// </summary>
        ushort MinLength
        {
            // Length limits of the array. MinLength is expected not to exceed MaxLength.
            get; 
            set;
        }

        /// <summary>
        /// maximum array length
        /// </summary>
        ushort MaxLength
        {
            get;
            set;
        }

        /// <summary>
        /// Alignment of array
        /// </summary>
        AlignmentType Alignment
        {
            get; 
            set;
        }

        /// <summary>
        /// Member of the array
        /// </summary>
        ISomeIpData Member
        {
            // Type of every element in the array.
            get; 
            set;
        }
    }
}
