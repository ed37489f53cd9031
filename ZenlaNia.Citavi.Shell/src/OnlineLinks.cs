/*
 * Opens online help, support and social pages for a given form with Help.ShowHelp. Most entry
 * points pass a fixed page id to OpenLanguageSpecificURL, which puts the two-letter code of the
 * configured UI culture in front of it. A few use a language-neutral id or a fixed address
 * instead, and ShowHelp builds a per-form manual page from the form's name. Where a call is
 * wrapped, a failure to open the page is shown as a warning message box owned by parent and titled
 * with its product name.
 */
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.StyleEditor;

namespace ZenlaNia.Citavi.Shell
{
	public static class OnlineLinks
	{
		#region Methods (12) 

		// Public Methods (8) 

		/// <summary>
		/// Shows Citavi Online Shop in web browser
		/// </summary>
		public static void BuyCitavi(Form parent, bool fullPrice = true)

		{
			try
			{
				Help.ShowHelp(parent, "https://www.vendor.example/shop");
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void ShowCitaviOnlineSupport(Form parent, string query)
		{
			// Taken from the configured UI culture, so "de-DE" gives "de"; query is inserted into
			// the address as given, without encoding.
			var lcid = Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;
			var url = string.Format("https://www.vendor.example/client/search/{0}/{1}", lcid, query);
			// Not wrapped in try/catch, so exceptions from Help.ShowHelp reach the caller.
			Help.ShowHelp(parent, url);
		}

		public static void ShowCitaviOnlineSupport(Form parent)
		{
			OpenLanguageSpecificURL(parent, "support");
		}

		public static void ShowCitaviOnlineFeedback(Form parent)
		{
			OpenLanguageSpecificURL(parent, "feedback");
		}

		public static void ShowCitaviOnlineFAQ(Form parent)
		{
			OpenLanguageSpecificURL(parent, "quickfaq");
		}

		public static void ShowCitaviOnline(Form parent)
		{
			OpenLanguageSpecificURL(parent, "manual");
		}

		public static void ShowCitaviOnlineManual(Form parent)
		{
			// The checks run in this order: project forms get their page from ShowHelp, the style
			// editor gets the language-neutral "cse" page, and every other form gets the general
			// manual.
			if (parent is ProjectShellForm)
			{
				ShowHelp((ProjectShellForm)parent);
				return;
			}
			if (parent is StyleEditorForm)
			{
				OpenWithoutLanguageSpecificURL(parent, "cse");
				return;
			}
			OpenLanguageSpecificURL(parent, "manual");
		}

		public static void ShowCitaviOnlineManual(Form parent, string topic)
		{
			// topic is used directly as the page id.
			OpenLanguageSpecificURL(parent, topic);
		}

		public static void ShowCitaviOnlineInstallationHelp(Form parent)
		{
			OpenLanguageSpecificURL(parent, "installation");
		}

		public static void ShowCitaviOnlineSpelling(Form parent)
		{
			OpenWithoutLanguageSpecificURL(parent, "spelling");
		}

		public static void ShowCitaviOnlineFilm(Form parent)
		{
			OpenLanguageSpecificURL(parent, "film");
		}

		public static void ShowCitaviOnlineQuickstart(Form parent)
		{
			OpenLanguageSpecificURL(parent, "quickstart");
		}

		public static void ShowCitaviOnlineTipps(Form parent)
		{
			OpenLanguageSpecificURL(parent, "tipps");
		}

		public static void ShowCitaviOnlineNews(Form parent)
		{
			OpenLanguageSpecificURL(parent, "news");
		}

		public static void OpenURL(Form parent, string url)
		{
			try
			{
				Help.ShowHelp(parent, url);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void ShowCitaviOnlineFacebook(Form parent)
		{
			try
			{
				Help.ShowHelp(parent, "https://www.facebook.com/example");
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void ShowCitaviOnlineTwitter(Form parent)
		{
			try
			{
				Help.ShowHelp(parent, "https://twitter.com/example");
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void ShowHelp(ProjectShellForm requestHelpForm)
		{
			// Help anchors needs to have the same name as the class of the control
			try
			{
				var lcid = "en";
				// Only German has its own manual; every other UI language, for example "fr", falls
				// back to English.
				switch (Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName)
				{
				case "de":
					lcid = "de";
					break;
				}
				// The form's lowercased name selects the page, so a form named "AbbreviationList"
				// opens "abbreviationlist.html"; renaming a form changes its help page.
				var name = requestHelpForm.Name.ToLowerInvariant();
				switch (name)
				{
				// These seven list forms share one page.
				case "personlist":
				case "grouplist":
				case "keywordlist":
				case "periodicallist":
				case "publisherlist":
				case "librarylist":
				case "seriestitlelist":
					Help.ShowHelp(requestHelpForm, "https://www.vendor.example/sub/manual7/" + lcid + "/index.html?managing_lists.html");
					break;
				// This name opens nothing here.
				case "referencegridform":
					//Handled elsewhere
					break;
				default:
					Help.ShowHelp(requestHelpForm, "https://www.vendor.example/sub/manual7/" + lcid + "/index.html?" + name + ".html");
					break;
				}
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(requestHelpForm, ex.Message, requestHelpForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		// Internal Methods (2) 

		internal static void OpenLanguageSpecificURL(Form parent, string id)
		{
			try
			{
				// "en-US" gives "en", so id "support" yields the "en/support" page under the
				// shared base.
				var lcid = Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;
				var url = string.Format("https://www.vendor.example/c7prg/{0}/{1}", lcid, id);
				Help.ShowHelp(parent, url);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		internal static void OpenWithoutLanguageSpecificURL(Form parent, string id)
		{
			try
			{
				// Only the id is appended, so every UI language gets the same page.
				var url = string.Format("https://www.vendor.example/c7prg/{0}", id);
				Help.ShowHelp(parent, url);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(parent, ex.Message, parent.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion Methods 
	}
}
