/*
 * The program's image list; the second constructor hands the container to the base
 * ImageCollection, as designer-made components need.
 */
using System.ComponentModel;
using DevExpress.Utils;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's image list.
    /// </summary>
    public class IPEImageCollection : ImageCollection
    {
        public IPEImageCollection()
        {
        }

        public IPEImageCollection(IContainer container) : base(container)
        {
        }
    }
}
