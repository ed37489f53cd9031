/*
 * Event data naming the properties just saved; the list is fixed at construction because its
 * setter is private.
 */
using System;
using System.Collections.Generic;
namespace ZenlaNia.Citavi.Settings
{
    public class SettingsSavedEventArgs : EventArgs
    {
        public SettingsSavedEventArgs(IEnumerable<string> savedProperties) => SavedProperties = savedProperties;

        #region Properties

        public IEnumerable<string> SavedProperties { get; private set; }

        #endregion
    }
}
