/*
 * Modal error dialog about an invalid license combination. The window binds to itself for a
 * support link and an error icon. Confirm, its only closing command, ends it with DialogResult
 * true.
 */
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
    /// Interaktionslogik für InvalidLicenseCombinationView.xaml
    /// </summary>
    public partial class InvalidLicenseCombinationView : Window
    {
        #region Instance Variables
        private System.Windows.Media.ImageSource _errorImageSource;
        #endregion

        #region Constructors
        public InvalidLicenseCombinationView()
        {
            InitializeComponent();
            this.Title = ZenlaNia.Citavi.DbServer.Management.Shell.App.Title;
            this.DataContext = this;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Fixed link target for binding. The hyperlink's command runs RequestNavigate_Executed,
        /// which opens its absolute URI.
        /// </summary>
        public string SupportRedirect { get { return "https://www.vendor.example/support"; } }

        public System.Windows.Media.ImageSource ErrorImageSource
        {
            // Converts the system error icon on first access and caches it, so later reads reuse
            // the same ImageSource.
            get { return _errorImageSource ?? (_errorImageSource = SystemIcons.Error.ToImageSource()); }
        }

        #endregion

        #region Events

        #region Application
        private void Confirm_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // True is the value ShowDialog returns to the caller.
            DialogResult = true;
            Close();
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
