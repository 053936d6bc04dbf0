using System.ComponentModel;
using System.Drawing;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a legend entry.
    /// </summary>
    public interface ILegendEntry : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the caption of the legend entry.
        /// Write access to this property itself will raise a <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <value>
        /// The caption.
        /// </value>
        string Caption { get; set; }

        /// <summary>
        /// Gets or sets the symbol of the legend entry.
        /// Write access to this property itself will raise a <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <value>
        /// The symbol.
        /// </value>
        Image Symbol { get; set; }

        /// <summary>
        /// Gets or sets the selectable state of this entry.
        /// </summary>
        /// <value>
        /// If <c>true</c> this entry is selectable. If <c>false</c> this entry is not selectable (default). Selecting(checking) is done by click on the entry.
        /// </value>
        bool IsSelectable { get; set; }
    }
}
