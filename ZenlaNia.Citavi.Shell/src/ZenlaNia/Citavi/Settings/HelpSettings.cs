/*
 * Holds the help folder locations: the installed help folder beside the application, and a
 * user-set custom help folder that is read from and written to XML settings. Both paths are worked
 * out lazily in their getters and cached in fields. A custom path set by Load is checked for
 * existence once, on first read, and replaced by the default under the user data folder if
 * missing. Setting a new value raises a settings-changed notification.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenlaNia.Citavi.Shell;

namespace ZenlaNia.Citavi.Settings
{
    public class HelpSettings
    {
        string _citaviHelpFolderPath;
        string _customHelpFolderPath;
        bool _customHelpFolderPathChecked;

        internal HelpSettings() { }

        internal HelpSettings(XmlReader reader, Version version)
        {
            Load(reader, version);
        }

        public string CitaviHelpFolderPath
        {
            get
            {
                if (_citaviHelpFolderPath == null)
                {
                    // Example: with a startup path of C:\App\bin this yields C:\App\Help. If that
                    // folder is missing, the empty string is cached, so later reads return empty
                    // without checking the disk again.
                    _citaviHelpFolderPath = new DirectoryInfo(Application.StartupPath).Parent.FullName + "\\Help";
                    if (!Directory.Exists(_citaviHelpFolderPath))
                        _citaviHelpFolderPath = string.Empty;
                }
                return _citaviHelpFolderPath;
            }
        }


        public string CustomHelpFolderPath
        {
            get
            {
                // A null or empty value, meaning nothing was loaded or set, falls back to "Custom
                // Help" under the user data folder without an existence check.
                if (string.IsNullOrEmpty(_customHelpFolderPath))
                {
                    _customHelpFolderPath = Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData, null), "Custom Help");
                    _customHelpFolderPathChecked = true;
                }
                else if (!_customHelpFolderPathChecked)
                {
                    // A loaded path is verified only once; if its folder no longer exists, the
                    // default replaces it.
                    if (!Directory.Exists(_customHelpFolderPath))
                        _customHelpFolderPath = Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserData, null), "Custom Help");
                    _customHelpFolderPathChecked = true;
                }

                return _customHelpFolderPath;
            }
            set
            {
                value = value.Clean();


                // A case-insensitive match with the stored value returns early, so no change
                // notification is raised.
                if (value.Equals(_customHelpFolderPath, StringComparison.OrdinalIgnoreCase)) return;

                _customHelpFolderPath = value;

                Program.OnSettingsChanged(this, "CustomHelpFolderPath");
            }
        }


        internal void Load(XmlReader reader, Version version)
        {
            // Only the CustomHelpFolderPath element is read and others are passed over; the value
            // is stored unchecked, leaving the existence check to the getter.
            while (reader.ReadToElement())
            {
                switch (reader.Name)
                {
                    case "CustomHelpFolderPath": _customHelpFolderPath = reader.ReadString(); break;
                }
            }
        }

        internal void Save(XmlWriter writer)
        {
            writer.WriteStartElement("Help");

            // Writes the field as it stands, which after the getter has run may hold the default
            // path; an empty value leaves the Help element empty.
            if (!string.IsNullOrEmpty(_customHelpFolderPath))
                writer.WriteElementString("CustomHelpFolderPath", _customHelpFolderPath);

            writer.WriteEndElement();
        }
    }
}
