/*
 * Hosts a browser that opens the configured EZProxy URL and, on each finished page, copies the
 * page's cookies into OpenUrlManager's shared authentication cookie list, closing itself once a
 * login looks complete. OnLoad empties that list first, so each showing starts from no cookies.
 * The DocumentCompleted handler checks three cases in order: a RightFind flow, a successful SAML
 * response, and ezproxy or HHAUTHID cookies. A SAML success in the RightFind flow only sets a
 * flag, and the cookies are copied on a later page load.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell;

public class EZProxyDialog : FormBase
{
	/// <summary>
	/// Set in OnLoad when the OpenURL target starts with the RightFind address, and sends
	/// DocumentCompleted down the RightFind path.
	/// </summary>
	private bool _isRightFindRequest;
	/// <summary>
	/// Set once a SAML page reports success in the RightFind flow, so cookies are copied on the
	/// next completed page.
	/// </summary>
	private bool _rightFindRequestLoginOK;
	private WebBrowser mainWebBrowser;

	protected override void OnLoad(EventArgs e)
	{
		// Emptying the list here makes the hadCookies checks below false for the first batch of
		// cookies, so the dialog stays open until a later page adds more.
		OpenUrlManager.AuthenticationCookies = [];
		mainWebBrowser.Navigate(Program.Engine.Settings.DataExchange.EZProxyUrl);
		if (!string.IsNullOrEmpty(Program.Engine.Settings.DataExchange.OpenUrl.Url))
			_isRightFindRequest = Program.Engine.Settings.DataExchange.OpenUrl.Url.StartsWith("https://www.rightfind.com/");
		base.OnLoad(e);
	}

	private IContainer components = null;
	public EZProxyDialog()
	{
		InitializeComponent();
	}

	private void mainWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
	{
		if (_isRightFindRequest)
		{
			// More than two frames is taken as a logged-in RightFind page; Close does not return,
			// so the code below still runs.
			if (mainWebBrowser.Document.Window.Frames.Count > 2)
			{
				OpenUrlManager.RigthsFindLoggedIn = true;
				Close();
			}
			if(_rightFindRequestLoginOK)
			{
				// Once any cookie is stored, later pages in the RightFind flow leave here and skip
				// the SAML and cookie checks below.
				if (OpenUrlManager.AuthenticationCookies.Count > 0) return;
				OpenUrlManager.RigthsFindLoggedIn = true;
				var baseUri = new Uri(Program.Engine.Settings.DataExchange.EZProxyUrl);
				var allCookies = mainWebBrowser.Document.Cookie;
				// Every segment needs an '=', or indexing [1] throws when the query is enumerated.
				var cookiesNew = allCookies.Split(';').Select(cookie => new Cookie
				{
					Name = cookie.Split('=')[0].Trim(),
					Value = cookie.Split(new[] { '=' }, 2)[1].Trim(),
					Domain = baseUri.Host,
					Path = "/",
				});

				var hadCookies = OpenUrlManager.AuthenticationCookies.Count > 0;

				foreach (var cookie in cookiesNew)
				{
					OpenUrlManager.AuthenticationCookies.Add(cookie);
				}
				//Close EZProxyDialog
				if (hadCookies) Close();
			}
		}

		if (mainWebBrowser.DocumentText.Contains("SAMLResponse"))
		{
			// Reads the value attribute of the SAMLResponse form field; this base64 text decodes
			// to XML that is checked for the success status.
			var value = System.Text.RegularExpressions.Regex.Match(mainWebBrowser.DocumentText, "name=\"SAMLResponse\".*?value=\"(?<SAML>.+?)\"").Groups["SAML"].Value;
			var responseBinaryXml = Convert.FromBase64String(value);
			var responseXmlString = Encoding.UTF8.GetString(responseBinaryXml);
			if (responseXmlString.Contains("status:Success"))
			{
				//Cookies werden teilweise nicht übernommen.
				if (_isRightFindRequest)
				{
					_rightFindRequestLoginOK = true;
					return;
				}
				var baseUri = new Uri(Program.Engine.Settings.DataExchange.EZProxyUrl);
				var allCookies = mainWebBrowser.Document.Cookie;
				if (!string.IsNullOrEmpty(allCookies))
				{
					var cookiesNew = allCookies.Split(';').Select(cookie => new Cookie
					{
						Name = cookie.Split('=')[0].Trim(),
						Value = cookie.Split(new[] { '=' }, 2)[1].Trim(),
						Domain = baseUri.Host,
						Path = "/",
					});

					var hadCookies = OpenUrlManager.AuthenticationCookies.Count > 0;

					foreach (var cookie in cookiesNew)
					{
						OpenUrlManager.AuthenticationCookies.Add(cookie);
					}
					//Close EZProxyDialog
					if (hadCookies)
					{
						Close();
					}

				}
			}
			else Telemetry.TrackTrace("SAMLResponse failed");
		}

		// For "ezproxy=abc; other=1", both cookies are added, and the trimmed name "ezproxy" sets
		// hadCookies, so the dialog closes.
		if (!string.IsNullOrEmpty(mainWebBrowser.Document.Cookie) && (mainWebBrowser.Document.Cookie.Contains("ezproxy") || mainWebBrowser.Document.Cookie.Contains("HHAUTHID")))
		{
			var baseUri = new Uri(Program.Engine.Settings.DataExchange.EZProxyUrl);
			var allCookies = mainWebBrowser.Document.Cookie;
			var cookiesNew = allCookies.Split(';').Select(cookie => new Cookie
			{
				Name = cookie.Split('=')[0].Trim(),
				Value = cookie.Split(new[] { '=' }, 2)[1].Trim(),
				Domain = baseUri.Host,
				Path = "/",
			});

			var hadCookies = OpenUrlManager.AuthenticationCookies.Count > 0;
			foreach (var cookie in cookiesNew)
			{
				OpenUrlManager.AuthenticationCookies.Add(cookie);
				if (cookie.Name == "ezproxy") hadCookies = true;
			}
			//Für die neue HAN gibt es kein EZProxy(ezproxy), sondern ein Cookie mit der Ankündigung HAN
			if (mainWebBrowser.Document.Cookie.Contains("HHAUTHID"))
			{
				// The HANRepo is registered only once, and the dialog closes only when no
				// HHCALLINGURL cookie is present.
				if (!OpenUrlManager.FullTextRepositories.OfType<HANRepo>().Any())
				{
					OpenUrlManager.AddFullTextRepository(new HANRepo());
				}

				if (!allCookies.Contains("HHCALLINGURL"))
				{
					mainWebBrowser.Stop();
					Close();
				}
			}
			else if (hadCookies)
			{
				Close();
			}
		}
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds a browser docked to fill the 834×511 window and wires its DocumentCompleted event to
	/// the cookie handler.
	/// </summary>
	private void InitializeComponent()
	{
		this.mainWebBrowser = new System.Windows.Forms.WebBrowser();
		this.SuspendLayout();
		// 
		// mainWebBrowser
		// 
		this.mainWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
		this.mainWebBrowser.Location = new System.Drawing.Point(0, 0);
		this.mainWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
		this.mainWebBrowser.Name = "mainWebBrowser";
		this.mainWebBrowser.Size = new System.Drawing.Size(834, 511);
		this.mainWebBrowser.TabIndex = 0;
		this.mainWebBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.mainWebBrowser_DocumentCompleted);
		// 
		// EZProxyDialog
		// 
		this.ClientSize = new System.Drawing.Size(834, 511);
		this.Controls.Add(this.mainWebBrowser);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "EZProxyDialog";
		this.Text = "Citavi";
		this.ResumeLayout(false);
	}
}
