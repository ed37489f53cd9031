using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    /// <summary>
    /// Interaction logic for SetupParametersView.xaml
    /// </summary>
    public partial class SetupParametersView : UserControl
    {
        /// <summary>
        /// Only loads the XAML layout; no logic lives here.
        /// </summary>
        public SetupParametersView()
        {
            InitializeComponent();
        }
    }
}
