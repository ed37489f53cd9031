using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
	/// <summary>
	/// Interaction logic for WizardWelcomeView.xaml
	/// </summary>
	public partial class WizardWelcomeView : UserControl
	{
		/// <summary>
		/// Only loads the XAML; the view has no code-behind logic.
		/// </summary>
		public WizardWelcomeView()
		{
			InitializeComponent();
		}
	}
}
