/*
 * Per-user language and main-window geometry, saved as XML under the roaming application data
 * folder. Load returns defaults when no file exists. Otherwise it deserializes the file and resets
 * the geometry when the saved window lies wholly outside the virtual screen. Save creates the
 * folder chain first, then writes to the same path that Load reads. Every setter calls
 * OnPropertyChanged with its own property name.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.IO;
using System.Threading;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    [Serializable]
    public class UserSettings : EntityBase
    {
        #region Constructors
        internal UserSettings()
        {
            // A German UI culture gives "de". Every other culture falls back to "en".
            Langauge = (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de", StringComparison.OrdinalIgnoreCase)) ? "de" : "en";
            Height = 769;
            Width = 1024;
            Left = 0;
            Top = 0;
            State = WindowState.Normal;
        }
        #endregion

        #region Fields
        private string _language;
        private double _height;
        private double _width;
        private double _left;
        private double _top;
        private WindowState _state;
        #endregion

        #region Properties
        /// <summary>
        /// The property name is spelled Langauge, but the XML element is written and read as
        /// "Language".
        /// </summary>
        [XmlElement("Language")]
        public string Langauge
        {
            get { return _language; }
            set
            {
                _language = value;
                OnPropertyChanged(nameof(Langauge));
            }
        }

        [XmlElement("Height")]
        public double Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        [XmlElement("Width")]
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        [XmlElement("Left")]
        public double Left
        {
            get { return _left; }
            set
            {
                _left = value;
                OnPropertyChanged(nameof(Left));
            }
        }

        [XmlElement("Top")]
        public double Top
        {
            get { return _top; }
            set
            {
                _top = value;
                OnPropertyChanged(nameof(Top));
            }
        }

        [XmlElement("State")]
        public WindowState State
        {
            get { return _state; }
            set
            {
                _state = value;
                OnPropertyChanged(nameof(State));
            }
        }
        #endregion

        #region Methods
        public static UserSettings Load()
        {
            var userSettingsPath = UserSettingsConfigurationContext.GetPath();


            if (!File.Exists(userSettingsPath)) {
                return new UserSettings();
            }

            var userSettings = StorageProvider.LoadFromXml<UserSettings>(userSettingsPath);

            // Resets only when the window is entirely off-screen: its right edge at or left of the
            // screen's left edge, its bottom at or above the top, or its left or top at or past
            // the far edge. With a virtual screen starting at 0 and 1920 wide, Left -1100 and
            // Width 1024 resets (-1100 <= -1024), but Left -1000 is kept.
            if ((userSettings.Left <= SystemParameters.VirtualScreenLeft - userSettings.Width) ||
               (userSettings.Top <= SystemParameters.VirtualScreenTop - userSettings.Height) ||
               (SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth <= userSettings.Left) ||
               (SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight <= userSettings.Top)) {
                userSettings.Height = 769;
                userSettings.Width = 1024;
                userSettings.Left = 0;
                userSettings.Top = 0;
                // State is reset too, so a maximized state saved on a missing monitor is not
                // restored.
                userSettings.State = WindowState.Normal;
            }

            return userSettings;
        }

        public void Save()
        {
            // Both folder levels must exist before the file is written.
            UserSettingsConfigurationContext.CreatePath();

            var userSettingsPath = UserSettingsConfigurationContext.GetPath();

            StorageProvider.SaveToXml<UserSettings>(userSettingsPath, this);
        }
        #endregion
    }

    internal static class UserSettingsConfigurationContext
    {
        #region Methods
        public static void CreatePath()
        {
            // These folder names must match the ones GetPath combines, or Save and Load would use
            // different locations.
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "FensaTor");

            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }

            path = Path.Combine(path, "Citavi DBServer Manager");

            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
        }

        public static string GetPath()
        {
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "FensaTor", "Citavi DBServer Manager");
            // Only the path is built here. Nothing is created or checked, and Load tests the
            // file's existence itself.
            return Path.Combine(path, "user.config");
        }
        #endregion
    }
}
