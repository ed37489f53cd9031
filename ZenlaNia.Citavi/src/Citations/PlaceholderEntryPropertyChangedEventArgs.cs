/*
 * Event data naming which placeholder entry property changed, fixed when the arguments are
 * created.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
    public class PlaceholderEntryPropertyChangedEventArgs : EventArgs {
        public PlaceholderEntryPropertyChangedEventArgs(PlaceholderEntryPropertyType property)
        {
            Property = property;
        }

        public PlaceholderEntryPropertyType Property { get; private set; }
    }
}
