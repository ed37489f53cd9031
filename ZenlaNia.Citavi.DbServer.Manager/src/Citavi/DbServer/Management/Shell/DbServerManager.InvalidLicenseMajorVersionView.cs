/*
 * Informational dialog about a license major version, built from the number passed to the
 * constructor. MessageText formats that number into a localized resource text. ShopRedirect gives
 * a link target, and InfoImageSource gives a cached information icon. Cancel closes the window
 * without setting DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Input;
using ZenlaNia.Citavi.DbServer.Management.Shell;
using System.Drawing;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Interaktionslogik für InvalidLicenseMajorVersionView.xaml
    /// </summary>
    public partial class InvalidLicenseMajorVersionView : Window
    {
        #region Instance Variables
        private int _licenseMajorVersion;
        private System.Windows.Media.ImageSource _infoImageSource;
        #endregion

        #region Constructors
        public InvalidLicenseMajorVersionView(int licenseMajorVersion)
        {
            InitializeComponent();
            this.Title = ZenlaNia.Citavi.DbServer.Management.Shell.App.Title;
            // Stored before DataContext is assigned, so the first evaluation of MessageText
            // already sees the number.
            _licenseMajorVersion = licenseMajorVersion;
            this.DataContext = this;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the message text.
        /// </summary>
        /// <value>The message text.</value>
        public string MessageText
        {
            // Recomputed on each read by passing the resource text and the stored number to
            // StringUtility.FormatString. For example, constructing with 7 hands 7 to the format
            // call.
            get { return StringUtility.FormatString(ZenlaNia.Resources.DbServerManager.DbServerManager_InvalidLicenseMajorVersion_Text, _licenseMajorVersion); }
        }

        public string ShopRedirect { get { return "https://web.vendor.example/my-shop"; } }

        public System.Windows.Media.ImageSource InfoImageSource
        {
            get { return _infoImageSource ?? (_infoImageSource = SystemIcons.Information.ToImageSource()); }
        }

        #endregion

        #region Events

        #region Application
        private void Cancel_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // No DialogResult is set, so ShowDialog returns false when the window closes this way.
            this.Close();
        }

        private void RequestNavigate_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var hyperlink = e.OriginalSource as Hyperlink;
            Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
        }
        #endregion

        #endregion

    }
}
