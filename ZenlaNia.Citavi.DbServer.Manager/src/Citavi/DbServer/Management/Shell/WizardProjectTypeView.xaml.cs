using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
	/// <summary>
	/// Interaction logic for WizardDataConnectionView.xaml
	/// </summary>
	public partial class WizardDataConnectionView : UserControl
	{
		/// <summary>
		/// Only loads the XAML whose x:Class is WizardDataConnectionView.
		/// </summary>
		public WizardDataConnectionView()
		{
			InitializeComponent();
		}
	}
}
