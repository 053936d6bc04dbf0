using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Definition of a legend.
    /// A legend contains a list of <see cref="ILegendEntry"/> containing
    /// a text followed by an optional symbol.
    /// </summary>
    public interface ILegend : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the entry collection of the legend. To add or remove entries use
        /// the <see cref="AddEntry"/> and <see cref="RemoveEntry"/> methods.
        /// </summary>
        IList<ILegendEntry> Entries { get; }

        /// <summary>
        /// Adds the specified legend entry to the list of entries.
        /// </summary>
        /// <param name="entry">The entry.</param>
        void AddEntry(ILegendEntry entry);

        /// <summary>
        /// Removes the specified legend entry from the list of entries.
        /// </summary>
        /// <param name="entry">The entry.</param>
        void RemoveEntry(ILegendEntry entry);

        /// <summary>
        /// Removes all entries from the legend.
        /// </summary>
        void Clear();

        /// <summary>
        /// Enables or disables the possibility to select(check) a legend entry.
        /// A typical behavior for a selectable entry when clicking a non-selected entry,
        /// is to deselect all other selected entries, then select the clicked entry and fire
        /// a selection event. When clicking a selected entry, it typically gets deselected.
        /// Default is false.
        /// </summary>
        bool IsSelectionEnabled { get; set; }

        /// <summary>
        /// Gets or sets the selected entry.
        /// Selected means marked/checked. This selection is different from the hover/focus/cursor,
        /// as this is purely done by the user and meant to select a single entry. Requires
        /// entry to be <see cref="ILegendEntry.IsSelectable"/> set. Null means nothing
        /// selected (is default).
        /// Write access to this property itself will raise a <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <value>
        /// The selected entry.
        /// </value>
        ILegendEntry SelectedEntry { get; set; }

        /// <summary>
        /// Define if the complete legend is visible or not.
        /// Write access to this property itself will raise a <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <value>
        /// If <c>true</c> the whole legend including all entries are visible. If <c>false</c> the whole legend including
        /// all entries are hidden.
        /// </value>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the displaying font of all entries.
        /// Write access to this property itself will raise a <see cref="INotifyPropertyChanged.PropertyChanged"/> event.
        /// </summary>
        /// <value>
        /// The font.
        /// </value>
        Font Font { get; set; }

        /// <summary>
        /// The entries will be displayed beneath each other. Default is false.
        /// </summary>
        bool Vertical { get; set; }
    }
}
