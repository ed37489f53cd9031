using System;
namespace ZenlaNia.Citavi.Settings
{
    /// <summary>
    /// Marks a settings class; both flags default to false unless set through a constructor or
    /// named argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CitaviSettingsAttribute : Attribute
    {
        public CitaviSettingsAttribute() { }
        public CitaviSettingsAttribute(bool desktopUserSpecific) => DesktopUserSpecific = desktopUserSpecific;
        public CitaviSettingsAttribute(bool desktopUserSpecific, bool cloudSync)
        {
            DesktopUserSpecific = desktopUserSpecific;
            CloudSync = cloudSync;
        }

        public bool CloudSync { get; set; }

        public bool DesktopUserSpecific { get; set; }

        /// <summary>
        /// The class's settings hold keys (ids) of project entities; a property may say otherwise.
        /// </summary>
        public bool UsesKeyDanger { get; set; }

        /// <summary>
        /// The class's settings hold file names relative to the project.
        /// </summary>
        public bool UsesRelativeFileNames { get; set; }
    }
}
