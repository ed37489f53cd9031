/*
 * Describes a single setting: its name, owning settings group, version, default value,
 * serialization mode and provider. From these it derives a Key string that identifies the setting.
 * The copy constructor duplicates the descriptive fields and gives the copy its own attribute
 * dictionary. Public flags such as CloudSync, DesktopOnly and DesktopUserSpecific are plain
 * switches that callers set after construction.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Settings
{
    public class CitaviSettingsProperty
    {
        /// <summary>
        /// Sync settings to CitaviCloud
        /// </summary>
        public bool CloudSync { get; set; } = true;

        /// <summary>
        /// Leaves SettingVersion at 0 and IsCustom at false, so Key ends in "_0" unless KeyFormat
        /// is changed.
        /// </summary>
        internal CitaviSettingsProperty(string name, string settingsName)
        {
            Name = name;
            SettingName = settingsName;
            Attributes = new SettingsAttributeDictionary();
        }

        public CitaviSettingsProperty(string name, string settingsName, int settingVersion)
        {
            Name = name;
            SettingName = settingsName;
            Attributes = new SettingsAttributeDictionary();
            SettingVersion = settingVersion;
            IsCustom = false;
        }

        /// <summary>
        /// The only constructor that sets PropertyInfo. The setter is private, so the value cannot
        /// be changed after construction.
        /// </summary>
        internal CitaviSettingsProperty(string name, string settingsName, PropertyInfo propertyInfo)
        {
            Name = name;
            SettingName = settingsName;
            Attributes = new SettingsAttributeDictionary();
            PropertyInfo = propertyInfo;
        }

        /// <summary>
        /// PropertyInfo is not copied. The copy's Key matches the source's.
        /// </summary>
        internal CitaviSettingsProperty(CitaviSettingsProperty propertyToCopy)
        {
            // CloudSync, DesktopOnly, DesktopUserSpecific, IsZenlaNiaType and JsonConverterType
            // are not copied. The copy starts with CloudSync true and the other values at their
            // defaults.
            Name = propertyToCopy.Name;
            IsReadOnly = propertyToCopy.IsReadOnly;
            DefaultValue = propertyToCopy.DefaultValue;
            SerializeAs = propertyToCopy.SerializeAs;
            Provider = propertyToCopy.Provider;
            PropertyType = propertyToCopy.PropertyType;
            SettingName = propertyToCopy.SettingName;
            SettingVersion = propertyToCopy.SettingVersion;
            KeyFormat = propertyToCopy.KeyFormat;
            IsCustom = propertyToCopy.IsCustom;

            // A new dictionary is filled from the source's entries, so adding or removing
            // attributes on the copy does not change the original.
            Attributes = new SettingsAttributeDictionary(propertyToCopy.Attributes);
        }

        internal SettingsAttributeDictionary Attributes { get; private set; }

        internal object DefaultValue { get; set; }

        /// <summary>
        /// Do not sync this setting with instances that are connected to a project an server
        /// </summary>
        public bool DesktopOnly { get; set; }

        internal string Name { get; private set; }

        internal bool IsCustom { get; set; }

        internal bool IsReadOnly { get; set; }

        /// <summary>
        /// Indicates if the ValueType is a IObjectFoundryObject that is part of ZenlaNia
        /// </summary>
        internal bool IsZenlaNiaType { get; set; }

        internal Type JsonConverterType { get; set; }

        internal string Key
        {
            get
            {
                // The version suffix is dropped for custom settings and for WithoutVersion. For
                // example, Name "Font Size", SettingName "Editor" and version 3 give
                // "Editor_Font_Size_3" in the versioned form and "Editor_Font_Size" in the
                // unversioned form. Name must not be null when Key is read.
                if (IsCustom || KeyFormat == PropertyKeyFormat.WithoutVersion)
                    return $"{SettingName}_{Name.Replace(" ", "_")}";
                return $"{SettingName}_{Name.Replace(" ", "_")}_{SettingVersion}";
            }
        }

        internal PropertyKeyFormat KeyFormat { get; set; }

        [DataMember]
        private DateTime LastChanged { get; set; }

        internal PropertyInfo PropertyInfo { get; private set; }

        internal Type PropertyType { get; set; }

        internal CitaviSettingsProvider Provider { get; set; }

        internal CitaviSettingsSerializeAs SerializeAs { get; set; }

        internal string SettingName { get; private set; }

        internal int SettingVersion { get; set; }

        public bool DesktopUserSpecific { get; set; }

        /// <summary>
        /// Returns Key, so debugger views and logs show the same identifier that the settings store
        /// uses.
        /// </summary>
        public override string ToString()
        {
            return Key;
        }
    }
}
