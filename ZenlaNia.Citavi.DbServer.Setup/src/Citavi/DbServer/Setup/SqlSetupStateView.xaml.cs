using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    /// <summary>
    /// Interaction logic for SqlSetupStateView.xaml
    /// </summary>
    public partial class SqlSetupStateView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; no logic lives here.
        /// </summary>
        public SqlSetupStateView()
        {
            InitializeComponent();
        }
    }
}
