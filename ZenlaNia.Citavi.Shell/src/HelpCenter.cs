using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The program's help: the manual page for the active window, or the online support portal.
	/// </summary>
	public class HelpCenter
	{
		private static Form ActiveWindow => Form.ActiveForm ?? Program.ActiveProjectFormNotNull;

		public void OpenHelpCenterWindow()
		{
			OnlineLinks.ShowCitaviOnlineManual(ActiveWindow);
		}

		public void OpenHelpCenterWebPortal()
		{
			OnlineLinks.ShowCitaviOnlineSupport(ActiveWindow);
		}
	}
}
