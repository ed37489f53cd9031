/*
 * Defines an attribute for properties only, whose constructors each set at most one option while
 * the others come from named arguments.
 */
using System;

namespace ZenlaNia.Citavi.Settings
{
    #region CitaviSettingsPropertyAttribute

    [AttributeUsage(AttributeTargets.Property)]
    public class CitaviSettingsPropertyAttribute : Attribute
    {
        #region Constructors

        public CitaviSettingsPropertyAttribute() { }

        public CitaviSettingsPropertyAttribute(PropertyKeyFormat keyFormat)
        {
            this.KeyFormat = keyFormat;
        }

        public CitaviSettingsPropertyAttribute(bool cloudSync)
        {
            this.CloudSync = cloudSync;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Stays null unless the bool constructor or a named argument sets it, so an unset value is
        /// kept apart from an explicit false.
        /// </summary>
        public bool? CloudSync { get; set; } = null;

        public bool DesktopOnly { get; set; } = false;
        /// <summary>
        /// Holds its type's default value unless the PropertyKeyFormat constructor or a named
        /// argument sets it.
        /// </summary>
        public PropertyKeyFormat KeyFormat { get; set; }
        public bool DesktopUserSpecific { get; set; } = false;
        /// <summary>
        /// Overrides the class's UsesKeyDanger for this property.
        /// </summary>
        public bool UsesKeyDanger { get; set; }

        #endregion Properties
    }

    #endregion CitaviSettingsPropertyAttribute
}
