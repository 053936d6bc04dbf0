using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface to query definition from message
    /// </summary>
    public interface ISomeIpMessageDefinition
    {
        /// <summary>
        /// List of definitions in the order they will appear in the message
        /// </summary>
        IList<ISomeIpData> Definition
        {
            get;
        }
    }
}
