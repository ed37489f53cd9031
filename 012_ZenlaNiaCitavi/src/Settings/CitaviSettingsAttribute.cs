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
    }
}
