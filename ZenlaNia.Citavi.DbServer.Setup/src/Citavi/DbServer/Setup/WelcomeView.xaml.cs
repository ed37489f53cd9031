using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// The welcome page chooses the UI language and which actions run. Those choices also decide
	/// which page follows.
	/// </summary>
	public class WelcomeViewModel : PageViewModelBase
	{
		private int _selectedLanguageIndex;

		public event EventHandler RequestLocalize;
		/// <summary>
		/// The culture is passed as the event sender, with empty event args.
		/// </summary>
		public void OnRequestLocalize(CultureInfo culture)
		{
			RequestLocalize?.Invoke(culture, EventArgs.Empty);
		}

		#region Constructors
		public WelcomeViewModel(SetupParameters parameters) : base(parameters)
		{

		}
		#endregion
		#region Properties
		public override bool IsCompleted
		{
			// The page is complete when at least one of the two actions is chosen.
			get { return (Parameters.IsSetupInstallationAllowed || Parameters.IsFirewallConfigServiceAllowed); }
		}
		/// <summary>
		/// Gets or sets the index of the language.
		/// </summary>
		/// <value>
		/// The index of the language.
		/// </value>
		/// <remarks>
		/// The first item is localized by using german language (index = 0). The second item is localized by using the english language (index = 1).
		/// </remarks>
		public int SelectedLanguageIndex
		{
			get { return _selectedLanguageIndex; }
			set
			{
				// Set Property value and property changed called event
				SetAndNotify(ref _selectedLanguageIndex, value);
				// Update the user interface language parameter
				UpdateCurrentCulture(value);
			}
		}

		#endregion
		#region Methodes
		/// <summary>
		/// Updates the current culture.
		/// </summary>
		/// <param name="value">Index of the changed item.</param>
		private void UpdateCurrentCulture(int value)
		{
			CultureInfo culture = null;

			// Any index other than 0 falls back to English.
			switch (value)
			{
				case 0:
					culture = CultureInfo.GetCultureInfo("de");
					break;
				case 1:
					culture = CultureInfo.GetCultureInfo("en");
					break;
				default:
					culture = CultureInfo.GetCultureInfo("en");
					break;
			}

			OnRequestLocalize(culture);
		}

		public override void Initialize()
		{
			InitializeLanguageIdentication();
		}

		/// <summary>
		/// Initializes the language identication.
		/// </summary>
		private void InitializeLanguageIdentication()
		{
			// Workaround to identicate the actual UI language.
			// Why:  Because XAML Markup extension properties are not updated instantly there is a issue by changing the language property.
			// Consequent:  XAML markup extension properties updated too late. Example: The messagebox content is expecting but the content is exchange some moments later.
			if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "de")
			{
				SelectedLanguageIndex = 0;
			}
			else
			{
				SelectedLanguageIndex = 1;
			}
		}
		/// <summary>
		/// A firewall-only run jumps to the instance name page. With neither action chosen, there
		/// is no next page.
		/// </summary>
		public override PageViewModelBase NextPage()
		{
			if (Parameters.IsSetupInstallationAllowed)
			{
				return base.NextPage();
			}
			else if (Parameters.IsFirewallConfigServiceAllowed)
			{
				//When only firewall needs to configured
				return SetupPages[SetupPages.IndexOf(typeof(SetupParametersViewModel))];
			}
			else
			{
				return null;
			}
		}

		public override void ShowExternalResource_Execute(object parameter)
		{
			// A parameter that is not a Uri is ignored. A Uri is opened with its default handler.
			if (parameter is Uri uri == false)
			{
				return;
			}

			System.Diagnostics.Process.Start(uri.ToString());
		}

		#endregion
	}
}
