using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base class for some ip elements
    /// </summary>
    public interface ISomeIpData
    {
        /// <summary>
        /// is tagged or not
        /// </summary>
        bool IsTagged 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Tag of the member
        /// </summary>
        ushort Tag 
        {
             // Applies when IsTagged is true.
             get;
             set;
        }

        /// <summary>
        /// type of the member
        /// </summary>
        SomeIpMemberType Type
        {
             get;
             set;
        }

        /// <summary>
        /// name of the member
        /// </summary>
        string Name 
        {
             get;
             set;
        }
        
        /// <summary>
        /// data type of member
        /// </summary>
        DataType DataType { get; set; }
    }
}
