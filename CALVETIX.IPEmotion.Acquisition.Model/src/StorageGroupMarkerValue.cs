using System;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Model for popupmenu per marker value
    /// </summary>
    public class StorageGroupMarkerValue : PopupElement, ISetChannel
    {
        /// <summary>
        /// Private member for timestamp.
        /// </summary>
        private readonly long fileTime;
        /// <summary>
        /// The parent storage group.
        /// </summary>
        private readonly StorageGroup storageGroup;

        /// <summary>
        /// Constructor to set all values
        /// </summary>
        /// <param name="group">storage group for this marker value</param>
        public StorageGroupMarkerValue(StorageGroup group)
        {
            // The creation time in file-time ticks is the key this marker value is renamed under,
            // so two values created within one clock tick would share a key.
            fileTime = DateTime.Now.ToFileTime();
            storageGroup = group;
        }

        /// <summary>
        /// Gets the file time (index).
        /// </summary>
        public long FileTime
        {
            get { return fileTime; }
        }

        /// <summary>
        /// Gets the caption of this marker value element.
        /// </summary>
        public string Caption
        {
            get { return storageGroup.Marker.Name; }
        }

        /// <summary>
        /// Sets the text value of this element (rename).
        /// </summary>
        /// <param name="valueAsString">The value as string representation.</param>
        public void SetValue(string valueAsString)
        {
            // Renames by the key fixed at construction, not by the current caption.
            storageGroup.SetMarkerValue(fileTime, valueAsString);
        }
    }
}
