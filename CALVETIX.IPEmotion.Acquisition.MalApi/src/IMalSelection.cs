/*
 * A named selection holds a settable maximum count and a list of selectable nodes. Each node
 * exposes a read-only name, comment and reference and a writable Selected flag.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;

    public interface IMalSelection
    {
        string Name
        {
            get;
            set;
        }

        int MaxCount
        {
            get;
            set;
        }

        /// <summary>
        /// The list property has a setter, so callers can replace the whole list as well as edit
        /// its entries.
        /// </summary>
        List<IMalSelectionNode> SelectionNodeList
        {
            get;
            set;
        }
    }

    public interface IMalSelectionNode
    {
        string Name
        {
            get;
        }

        string Comment
        {
            get;
        }

        string Reference
        {
            get;
        }

        bool Selected
        {
            get;
            set;
        }
    }
}
