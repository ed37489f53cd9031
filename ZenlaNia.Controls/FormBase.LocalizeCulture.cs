using System.Globalization;
using System.Threading;

namespace ZenlaNia.Controls
{
	public partial class FormBase
	{
		/// <summary>Sets the caption and the toolbar texts of the form in the given culture.</summary>
		public void Localize(CultureInfo culture)
		{
			var thread = Thread.CurrentThread;
			var currentUICulture = thread.CurrentUICulture;
			if (culture != null) thread.CurrentUICulture = culture;
			try
			{
				LocalizeFormText();
				LocalizeToolbars();
			}
			finally
			{
				thread.CurrentUICulture = currentUICulture;
			}
		}

		/// <summary>Sets the texts of the form's registered toolbars in the given culture.</summary>
		protected void LocalizeToolbars(CultureInfo culture)
		{
			var thread = Thread.CurrentThread;
			var currentUICulture = thread.CurrentUICulture;
			if (culture != null) thread.CurrentUICulture = culture;
			try
			{
				LocalizeRegisteredToolbars();
			}
			finally
			{
				thread.CurrentUICulture = currentUICulture;
			}
		}
	}
}
