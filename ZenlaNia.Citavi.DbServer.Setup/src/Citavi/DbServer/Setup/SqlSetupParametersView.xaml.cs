/*
 * Code-behind for a user control; its constructor only loads the control's XAML-defined content.
 */
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    /// <summary>
    /// Interaction logic for SqlSetupParametersView.xaml
    /// </summary>
    public partial class SqlSetupParametersView : UserControl
    {
        public SqlSetupParametersView()
        {
            InitializeComponent();
        }
    }
}
