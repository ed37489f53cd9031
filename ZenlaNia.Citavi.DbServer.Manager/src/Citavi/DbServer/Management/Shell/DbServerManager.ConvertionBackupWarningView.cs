/*
 * Modal warning dialog shown before a conversion starts. Confirm and Cancel set DialogResult to
 * true or false and close the window, and the caller reads this to decide whether to convert. The
 * window binds to itself for a manual link and a warning icon.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Documents;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Interaktionslogik für ConvertionBackupWarningView.xaml
    /// </summary>
    public partial class ConvertionBackupWarningView : Window
    {
        #region Instance Variables

        private System.Windows.Media.ImageSource _warningImageSource;

        #endregion Instance Variables

        #region Constructors

        public ConvertionBackupWarningView()
        {
            InitializeComponent();
            Title = App.Title;
            DataContext = this;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Fixed link target for binding. RequestNavigate_Executed opens whichever hyperlink raised
        /// the command.
        /// </summary>
        public string ManualRedirect => "https://www.vendor.example/manual/serverbackup";

        public System.Windows.Media.ImageSource WarningImageSource
        {
            // Converts the system warning icon to a WPF ImageSource on first access and caches it
            // in the field, so later reads return the same instance.
            get { return _warningImageSource ?? (_warningImageSource = SystemIcons.Warning.ToImageSource()); }
        }

        #endregion Properties

        #region Events

        #region Application

        private void Confirm_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // False is the result that makes the caller return without converting.
            DialogResult = false;
            Close();
        }

        private void RequestNavigate_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var hyperlink = e.OriginalSource as Hyperlink;
            Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri));
        }

        #endregion Application

        #endregion Events
    }
}
