/*
 * Code-behind for the welcome page control; its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// Interaktionslogik für Welcome.xaml
	/// </summary>
    public partial class WelcomeView : UserControl
    {
		public WelcomeView()
		{
			this.InitializeComponent();
		}
    }
}
