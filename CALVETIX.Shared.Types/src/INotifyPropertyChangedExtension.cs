using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace CALVETIX.Shared.Types
{
    /// <summary>
    /// Provides general helper methods for objects which implement the <code>INotifyPropertyChanged</code> interface.
    /// </summary>
    internal class INotifyPropertyChangedExtension
    {
        /// <summary>
        /// Helper method. if new value different from old value, set it and raise the PropertyChanged event
        /// </summary>
        /// <typeparam name="T">the type of the property</typeparam>
        /// <param name="obj">the sender of the event</param>
        /// <param name="field">the field which holds the current object</param>
        /// <param name="value">the new value of the object</param>
        /// <param name="name">the name of the property</param>
        /// <param name="handler">the <code>PropertyChanged</code> event handler</param>
        public static void SetProperty<T>(object obj, ref T field, T value, string name, PropertyChangedEventHandler handler)
        {
            // The default comparer uses IEquatable<T> or Equals and handles null. An equal value
            // neither assigns the field nor raises the event.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                // The field is updated even with no subscribers. The handler is a parameter, so it
                // cannot change between this check and the call.
                if (handler != null)
                {
                    handler(obj, new PropertyChangedEventArgs(name));
                }
            }
        }
    }

}
