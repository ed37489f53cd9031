using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    /// <summary>
    /// Interaction logic for LicenceView.xaml
    /// </summary>
    public partial class LicenceView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; no logic lives here.
        /// </summary>
        public LicenceView()
        {
            InitializeComponent();
        }


    }
}
