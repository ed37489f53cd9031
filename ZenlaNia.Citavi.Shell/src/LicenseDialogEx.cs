using Gibraltar.Agent;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;
using ZenlaNia.RegularExpressions;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing.Text;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// Class LicenseDialogEx.
	/// </summary>
	public class LicenseDialogEx : FormBase
	{
		#region Private Fields

		private int _wBorderWidth = 2;

		#endregion Private Fields

		#region Public Constructors

		public LicenseDialogEx()
		{
			InitializeComponent();
		}

		#endregion Public Constructors

		#region Public Properties

		private CitaviEngine Engine { get; set; }

		#endregion Public Properties

		#region Protected Methods

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.D && e.Modifiers == Keys.Control)
			{
				if (CitaviEngine.License.LicenseType != LicenseType.Free && _activeTabIndex == 5)
				{
					this._activeTabIndex = 8;
					InitializeTab();
				}
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			Size = new Size(Width + _wBorderWidth * 2, Height + _wBorderWidth * 2);

			//Initialize Colors
			this._activeFontBrush = new SolidBrush(RgbHsl.ModifyBrightness(KnownColors.DarkDarkBlue, 0.6));

			//Initalize Fonts
			this._headerFont = new Font(Environment.DefaultTitleFont.FontFamily, 13);

			//Initialize Pens
			this._borderPen = new Pen(KnownBrushes.DarkDarkGray);

			//Initialize Rectangles
			this._topGradientRectangle = new Rectangle(_wBorderWidth, _wBorderWidth, 572, 82);
			_topGradientBrush = new LinearGradientBrush(_topGradientRectangle, Color.FromArgb(222, 231, 247), Color.FromArgb(156, 183, 228), 90);
			this._headerTextRectangle = new Rectangle(195, 40, 250, 30);
			this._citaviLogoRectangle = new Rectangle(1 + _wBorderWidth, 1 + _wBorderWidth, 170, 67);
			this._closeRectangle = new Rectangle(ClientRectangle.Width - 15 - _wBorderWidth, 3 + _wBorderWidth, 12, 12);
			this._minimizeRectangle = new Rectangle(ClientRectangle.Width - 28 - _wBorderWidth, 3 + _wBorderWidth, 12, 12);


			if (CitaviEngine.License != null && CitaviEngine.License.LicenseType != LicenseType.Free)
				_activeTabIndex = 5;

			InitializeTab();
			base.OnLoad(e);
			this._isInitialized = true;
		}

        protected override void OnMouseClick(MouseEventArgs e)
        {
					base.OnMouseClick(e);
        }

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this._closeRectangle.Contains(e.Location))
			{
				if (!this._closeRectangleIsMouseHover)
				{
					this._closeRectangleIsMouseHover = true;
					Invalidate(this._closeRectangle);
				}
			}
			else if (this._closeRectangleIsMouseHover)
			{
				this._closeRectangleIsMouseHover = false;
				Invalidate(this._closeRectangle);
			}

			if (this._minimizeRectangle.Contains(e.Location))
			{
				if (!this._minimizeRectangleIsMouseHover)
				{
					this._minimizeRectangleIsMouseHover = true;
					Invalidate(this._minimizeRectangle);
				}
			}
			else if (this._minimizeRectangleIsMouseHover)
			{
				this._minimizeRectangleIsMouseHover = false;
				Invalidate(this._minimizeRectangle);
			}

			base.OnMouseMove(e);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			if (!this._isInitialized)
			{
				DrawHeader(e.Graphics);
				DrawBorder(e.Graphics);
			}
			else
			{
				DrawHeader(e.Graphics);
				DrawIcons(e.Graphics);
				DrawBorder(e.Graphics);
			}
		}

		#endregion Protected Methods

		#region Private Methods

		private void DeleteLicense()
		{
			if (CitaviEngine.License.Delete())
			{
				_activeTabIndex = 0;
				InitializeTab();
			}
			else
				MessageBox.Show(this, Strings.CannotDeleteLicense, "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void DrawBorder(Graphics e)
		{
			if (this.IsDisposed || this.Disposing) return;
			var upperLeft = new Point(_wBorderWidth, _wBorderWidth);
			var bottomLeft = new Point(_wBorderWidth, ClientRectangle.Height - (1 + _wBorderWidth));
			var bottomRight = new Point(ClientRectangle.Width - (1 + _wBorderWidth), ClientRectangle.Height - (1 + _wBorderWidth));
			var upperRight = new Point(ClientRectangle.Width - (1 + _wBorderWidth), _wBorderWidth);

			e.DrawLine(_borderPen, upperLeft, bottomLeft);
			e.DrawLine(_borderPen, bottomLeft, bottomRight);
			e.DrawLine(_borderPen, bottomRight, upperRight);
			e.DrawLine(_borderPen, upperRight, upperLeft);
		}

		private void DrawHeader(Graphics e)
		{
			e.FillRectangle(this._topGradientBrush, this._topGradientRectangle); //Ziehe den schönen Citavi-Gradienten

			e.DrawImage(Properties.Resources.CitaviLogo, this._citaviLogoRectangle);

			string headerText = string.Empty;
			switch (_activeTabIndex)
			{
				case 0:
				case 5:
					headerText = ControlTexts.LicenseDialogEx_Header_Free;
					break;
				case 1:
					headerText = ControlTexts.LicenseDialogEx_Header_LicenseAgreement;
					break;
				case 2:
				case 3:
					headerText = ControlTexts.LicenseDialogEx_Header_EnterLicenseKey;
					break;
				case 6:
					headerText = ControlTexts.LicenseDialogEx_Header_CampusLicense;
					break;
				case 7:
					headerText = ControlTexts.LicenseDialogEx_Header_Problem;
					break;
				case 8:
					headerText = ControlTexts.LicenseDialogEx_Header_DeleteLicense;
					break;
			}
			TextRenderer.DrawText(e, headerText, this._headerFont, this._headerTextRectangle.Location, KnownColors.TitleBlue, TextFormatFlags.NoPadding);
		}

		private void DrawIcons(Graphics e, bool forceRedraw = false)
		{
		}


		private Rectangle _closeRectangle;
		private List<int> _tabHistorty = new List<int>();
		private Rectangle _citaviLogoRectangle;
		private bool _closeRectangleIsMouseHover;
		private Rectangle _minimizeRectangle;
		private bool _minimizeRectangleIsMouseHover;
		private Pen _borderPen;
		private Font _headerFont;
		private LinearGradientBrush _topGradientBrush;
		private Rectangle _topGradientRectangle;

		private Rectangle _headerTextRectangle;
		private Brush _activeFontBrush;

		private bool _isInitialized;
		private void InitializeTab()
		{
			Invalidate(this._headerTextRectangle);
			this.mainTabControl.SelectedTab = this.mainTabControl.Tabs[_activeTabIndex];

			switch (_activeTabIndex)
			{
				case 0:
					{
						this.acceptButton.Visible = false;
						this.backButton.Visible = false;
						if (this.Owner is StartForm)
						{
							this.cancelButton.Text = ControlTexts.BackButton;
						}
						else
						{
							this.cancelButton.Text = ControlTexts.CloseButton;
						}

						break;
					}
				case 1:
					this.acceptButton.Visible = true;
					this.acceptButton.Text = Strings.LicenseAccept;
					this.backButton.Visible = true;
					this.backButton.Focus();
					this.cancelButton.Text = Strings.Cancel;
					break;
				case 2:
					this.acceptButton.Text = Strings.OK;
					this.cancelButton.Text = Strings.Cancel;
					break;
				case 3:
					this.acceptButton.Text = Strings.Finish;
					this.backButton.Visible = true;
					RefreshExpiryDateTextEditor(false);
					this.cancelButton.Text = Strings.Cancel;
					this.usernameTextEditor.Focus();
					break;
				case 4:
					this.finishTextEditor.ShowDisabledStateAsGreyText = false;
					this.finishTextEditor.Rtf = CitaviEngine.License.LicenseType == LicenseType.Pro ? Strings.LicenseDialog_Finish_Pro : Strings.LicenseDialog_Finish_Team;
					this.finishTextEditor.ChangeFont(Environment.DefaultFont);
					this.acceptButton.Visible = false;
					this.backButton.Visible = false;
					this.cancelButton.Text = Strings.Close;
					break;
				case 5:
					{
						this.cancelButton.Text = ControlTexts.CloseButton;
						var campus = false;

						if (CitaviEngine.License.LicenseType == LicenseType.Pro)
						{
							if (CitaviEngine.License.HasExpiryDate) //Only Campus and Onlinelicense have an expiry date.
							{
								campus = true;
								this.citaviProTeamLabel.Text = string.Format(ControlTexts.LicenseDialogEx_citaviProTeamLabel_Campus, Strings.CitaviPro);
							}
							else
								this.citaviProTeamLabel.Text = string.Format(ControlTexts.LicenseDialogEx_citaviProTeamLabel, Strings.CitaviPro);
						}
						else
						{
							if (CitaviEngine.License.HasExpiryDate) //Only Campus and Onlinelicense have an expiry date.
							{
								campus = true;
								this.citaviProTeamLabel.Text = string.Format(ControlTexts.LicenseDialogEx_citaviProTeamLabel_Campus, Strings.CitaviTeam);
							}
							else
								this.citaviProTeamLabel.Text = string.Format(ControlTexts.LicenseDialogEx_citaviProTeamLabel, Strings.CitaviTeam);
						}

						this.licenseInfo1LinkLabel.Visible = false;

						this.licenseExpiryDateValueLabel.Text = CitaviEngine.License.HasExpiryDate ? CitaviEngine.License.ExpiryDate.ToString("d") : Strings.LicenseExpiryDateFullVersion;
						this.licenseOrganizationValueLabel.Text = CitaviEngine.License.Organization;
						this.licenseUsernameValueLabel.Text = CitaviEngine.License.UserName;
						this.supportCodeValueLabel.Text = CitaviEngine.License.SupportCode;
						this.supportCodeValueLabel.AutoSize = true;
						this.supportCodeCopyToClipboardLabel.Location = new Point((supportCodeValueLabel.Location.X + supportCodeValueLabel.Width + 5), supportCodeValueLabel.Location.Y);
						acceptButton.Visible = false;
						backButton.Visible = false;

						if (campus)
						{
							licenseInfo1LinkLabel.Visible = true;
							this.licenseInfo1PictureBox.Visible = true;

							licenseInfo2LinkLabel.Visible = true;
							this.licenseInfo2PictureBox.Visible = true;
						}
					}
					break;
				case 6:
					this.campusLicenseExpiryInfoLabel.Text = string.Format(ControlTexts.LicenseDialogEx_campusLicenseExpiryInfoLabel, CitaviEngine.License.ExpiryDate.ToString("d"));
					this.acceptButton.Text = ControlTexts.LicenseDialogEx_Info;
					this.cancelButton.Text = ControlTexts.CloseButton;
					backButton.Visible = true;
					acceptButton.Visible = true;
					break;
				case 7:
					backButton.Visible = false;
					this.acceptButton.Text = ControlTexts.BackButton;
					break;
				case 8:
					backButton.Visible = false;
					this.acceptButton.Text = Strings.Delete;
					cancelButton.Text = Strings.Cancel;
					cancelButton.Visible = true;
					acceptButton.Visible = true;
					break;
			}
		}

		#region Localize

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new Control[]
			{
				this.buyCitaviProLabel,
				this.campusLicenseExpiryInfoLabel,
				this.copyLicenseKeyClipboardFailedLabel,
				this.deleteLicenseLabel,
				this.enterLicenseKeyInfoTextEditor,
				this.enterLicenseKeyLabel,
				this.expiryDateInfoLabel,
				this.expiryDateLabel,
				this.freeTitleLabel,
				this.licenseAgreementInfoLabel,
				this.licenseInfo1LinkLabel,
				this.licenseInfo2LinkLabel,
				this.licenseKey2Label,
				this.licenseKeyLabel,
				this.licenseKeyMailLabel,
				this.licenseUpgradeLinkLabel,
				this.newsletterLabel,
				this.organizationLabel,
				this.supportCodeCopyToClipboardLabel,
				this.supportCodeLabel,
				this.twitterLabel,
				this.usernameLabel,
			});

			this.enterLicenseKeyInfoTextEditor.Rtf = Strings.EnterLicenseKeyInfo;
			this.cancelButton.Text = Strings.Close;
			this.buyCitaviProInfoTextEditor.Rtf = Strings.BuyCitaviProInfoText;
			this.buyCitaviProInfoTextEditor.ChangeFont(Environment.DefaultFontForRtf);
			this.licenseAgreementTextEditor.Rtf = Strings.LicenseProText;
			this.licenseAgreementTextEditor.ChangeFont(Environment.DefaultFontForRtf);
			this.problemInfoTextEditor.Rtf = ControlTexts.LicenseDialogEx_Problem;

			this.licenseExpiryDateLabel.Text = ControlTexts.LicenseDialogEx_expiryDateLabel;
			this.licenseOrganizationLabel.Text = ControlTexts.LicenseDialogEx_organizationLabel;
			this.licenseUsernameLabel.Text = ControlTexts.LicenseDialogEx_usernameLabel;
			this.backButton.Text = ControlTexts.BackButton;

			this.PolishScaling(new System.Collections.Generic.List<TextEditor>()
			{
				usernameTextEditor, organizationTextEditor, licenseKeyTextEditor
			});

			this.Text = FormTexts.LicenseDialogEx;
			this.Icon = Properties.Resources.App3;

			if (this.Owner is StartForm)
			{
				this.cancelButton.Text = ControlTexts.BackButton;
			}
			else
			{
				this.cancelButton.Text = ControlTexts.CloseButton;
			}
		}

		#endregion

		private void RefreshExpiryDateTextEditor(bool enter)
		{
			if (enter)
			{
				if (expiryDateTextEditor.Text == Strings.LicenseExpiryDateFullVersion)
					expiryDateTextEditor.RemovePlaceholderText();
			}
			else
			{
				if (string.IsNullOrEmpty(this.expiryDateTextEditor.Text.Trim()))
					expiryDateTextEditor.SetPlaceholderText(Strings.LicenseExpiryDateFullVersion);
			}
		}

		private bool SetLicense()
		{
			try
			{
				DateTime expiryDateTime = Environment.NullDate;

				if (this.expiryDateTextEditor.Text != Strings.LicenseExpiryDateFullVersion && !DateTime.TryParse(this.expiryDateTextEditor.Text, out expiryDateTime))
					return false;

				CitaviEngine.SetLicense(this.usernameTextEditor.Text, this.organizationTextEditor.Text, expiryDateTime, this.licenseKeyTextEditor.Text);

				bool success = CitaviEngine.License.LicenseType != LicenseType.Free;

				if (!success && CitaviEngine.License.IsCitavi2Key)
					MessageBox.Show(this, Strings.WrongLicenseKeyC2, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return success;
			}
			catch (Exception ex)
			{
				Log.Error(ex, null, ex.Message, null);
			}
			return false;
		}

		private bool SetLicenseFromClipboard()
		{
			try
			{
				if (Clipboard.ContainsText(TextDataFormat.Text))
				{
					string licenseData = Clipboard.GetText(TextDataFormat.UnicodeText);
					string username = Regex.Match(licenseData, string.Format("{0}:(?<USERNAME>.+?){1}:|{0}:(?<USERNAME>.+?)$", Strings.LicenseKeyDialog_ClipboardParser_Username, Strings.LicenseKeyDialog_ClipboardParser_Organisation), RegexOptions.Multiline).Groups["USERNAME"].Value;
					string organization = Regex.Match(licenseData, string.Format("{0}:(?<ORG>.+?){1}:|{0}:(?<ORG>.+?)$", Strings.LicenseKeyDialog_ClipboardParser_Organisation, Strings.LicenseKeyDialog_ClipboardParser_Key), RegexOptions.Multiline).Groups["ORG"].Value;
					string key = Regex.Match(licenseData, string.Format("{0}:(?<KEY>.+?){1}:|{0}:(?<KEY>.+?)$", Strings.LicenseKeyDialog_ClipboardParser_Key, Strings.LicenseKeyDialog_ClipboardParser_ExpiryDate), RegexOptions.Multiline).Groups["KEY"].Value;
					string expiryDateStr = Regex.Match(licenseData, string.Format("{0}:(?<EXDATE>.+?)---|{0}:(?<EXDATE>.+?)$", Strings.LicenseKeyDialog_ClipboardParser_ExpiryDate), RegexOptions.Multiline).Groups["EXDATE"].Value;

					username = username.Replace('\u00A0', ' ').Trim();
					organization = organization.Replace('\u00A0', ' ').Trim();
					key = key.Trim();
					expiryDateStr = expiryDateStr.Trim();

					DateTime expiryDate = Environment.NullDate;
					if (!string.IsNullOrEmpty(expiryDateStr) && !DateTime.TryParse(expiryDateStr, out expiryDate))
						return false;

					CitaviEngine.SetLicense(username, organization, expiryDate, key);

					bool success = CitaviEngine.License.LicenseType != LicenseType.Free;

					if (!success && CitaviEngine.License.IsCitavi2Key)
						MessageBox.Show(this, Strings.WrongLicenseKeyC2, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return success;
				}
			}
			catch (Exception ex)
			{
				Log.Error(ex, null, ex.Message, null);
			}
			return false;
		}

		protected override void UpdateGui()
		{
			if (this._activeTabIndex == 3)
				this.acceptButton.Enabled = this.usernameTextEditor.Text.Length > 0 && this.organizationTextEditor.Text.Length > 0 && this.licenseKeyTextEditor.Text.Length > 0;
			else
				this.acceptButton.Enabled = true;
			base.UpdateGui();
		}

		private bool ValidateTab()
		{
			switch (_activeTabIndex)
			{
				case 2:
					return SetLicenseFromClipboard();
				case 3:
					return SetLicense();
				default:
					return true;
			}
		}

		private int _activeTabIndex;
		private const int HTCAPTION = 0x02;
		private const int PBM_SETPOS = WM_USER + 2;
		private const int WM_NCLBUTTONDBLCLK = 0xA3;
		private const int WM_NCHITTEST = 0x84;
		private const int WM_PAINT = 0x0F;
		private const int WM_USER = 0x400;

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NCLBUTTONDBLCLK)
			{
				return;
			}

			base.WndProc(ref m);

			Point clickpoint;

			switch (m.Msg)
			{
				case WM_NCHITTEST:
					try
					{
						clickpoint = new Point(((int)m.LParam & 0xFFFF), ((int)m.LParam >> 16 & 0xFFFF));
						clickpoint = this.PointToClient(clickpoint);
						if (this._topGradientRectangle.Contains(clickpoint) && //Wenn Maus im Gradient,
							!this._closeRectangle.Contains(clickpoint) &&      //und die Maus NICHT im Close-Rectangle und
							!this._minimizeRectangle.Contains(clickpoint))     //NICHT im Minimize-Rectangle ist.
						{
							m.Result = new IntPtr((int)(HTCAPTION));
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex, String.Empty, ex.Message, null);
					}
					break;
				default:
					break;
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			this._tabHistorty.Add(_activeTabIndex);
			switch (_activeTabIndex)
			{
				case 1:
					_activeTabIndex = 2;
					break;
				case 2:
					if (ValidateTab())
					{
						_activeTabIndex = 4;
					}
					else
					{
						if (CitaviEngine.License.IsCitavi2Key)
						{
							this._tabHistorty.Remove(this._tabHistorty.Count - 1);
							return;
						}
						else
							_activeTabIndex = 3;
					}
					break;
				case 3:
					if (ValidateTab())
					{
						_activeTabIndex = 4;
					}
					else
					{
						if (CitaviEngine.License.IsCitavi2Key)
						{
							this._tabHistorty.Remove(this._tabHistorty.Count - 1);
							return;
						}
						else
							_activeTabIndex = 7;
					}

					break;
				case 6:
					this._tabHistorty.RemoveAt(this._tabHistorty.Count - 1);
					OnlineLinks.BuyCitavi(this, false);
					return;
				case 7:
					this._tabHistorty.RemoveAt(this._tabHistorty.Count - 1);
					this._tabHistorty.RemoveAt(this._tabHistorty.Count - 1);
					_activeTabIndex = 3;
					break;
				case 8:
					DeleteLicense();
					return;
			}

			InitializeTab();
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			_activeTabIndex = this._tabHistorty[this._tabHistorty.Count - 1];
			this._tabHistorty.RemoveAt(this._tabHistorty.Count - 1);
			InitializeTab();
		}

		private void buyCitaviProInfoTextEditor_Click(object sender, EventArgs e)
		{
			if (this.buyCitaviProInfoTextEditor.ActiveLink != null)
				OnlineLinks.OpenLanguageSpecificURL(this, "References");
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void expiryDateTextEditor_Enter(object sender, EventArgs e)
		{
			RefreshExpiryDateTextEditor(true);
		}

		private void expiryDateTextEditor_Leave(object sender, EventArgs e)
		{
			RefreshExpiryDateTextEditor(false);
		}


        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (sender == this.enterLicenseKeyLabel)
			{
				this._tabHistorty.Add(this._activeTabIndex);
				this._activeTabIndex = 1;
				this.InitializeTab();
			}
			else if (sender == this.buyCitaviProLabel)
			{
				OnlineLinks.BuyCitavi(this, true);
			}
			else if (sender == this.newsletterLabel)
			{
				OnlineLinks.ShowCitaviOnlineNews(this);
			}
			else if (sender == this.twitterLabel)
			{
				OnlineLinks.ShowCitaviOnlineTwitter(this);
			}
			else if (sender == this.licenseInfo1LinkLabel)
			{
				this._tabHistorty.Add(this._activeTabIndex);
				this._activeTabIndex = 6;
				this.InitializeTab();
			}
			else if (sender == this.licenseInfo2LinkLabel)
			{
				this._tabHistorty.Add(this._activeTabIndex);
				this._activeTabIndex = 1;
				this.InitializeTab();
			}
			else if (sender == this.licenseUpgradeLinkLabel)
			{
				OnlineLinks.BuyCitavi(this, false);
			}
		}

		private void supportCodeCopyToClipboardLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				Clipboard.SetText(this.supportCodeValueLabel.Text);
			}
			catch (Exception ex)
			{
				Log.Error(ex, String.Empty, ex.Message, null);
				MessageBox.Show(this, ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion Private Methods

		#region Other Code



		private System.ComponentModel.IContainer components;
		private ZenlaNia.Controls.TabControl mainTabControl;
	    private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
	    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl mainTabPageControl;
		private ZenlaNia.Controls.Button cancelButton;
		private ZenlaNia.Controls.Button acceptButton;
		private ZenlaNia.Controls.Button backButton;
		private ZenlaNia.Controls.Label freeTitleLabel;
		private PictureBox buyCitaviProPictureBox;
		private PictureBox enterLicenseDataPictureBox;
		private ZenlaNia.Controls.Label enterLicenseKeyLabel;
		private ZenlaNia.Controls.Label buyCitaviProLabel;
		private ZenlaNia.Controls.TextEditor buyCitaviProInfoTextEditor;
	    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private ZenlaNia.Controls.TextEditor licenseAgreementTextEditor;
		private ZenlaNia.Controls.Label licenseAgreementInfoLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
		private ZenlaNia.Controls.TextEditor expiryDateTextEditor;
		private ZenlaNia.Controls.Label licenseKeyLabel;
		private ZenlaNia.Controls.Label expiryDateInfoLabel;
		private ZenlaNia.Controls.TextEditor licenseKeyTextEditor;
		private ZenlaNia.Controls.TextEditor organizationTextEditor;
		private ZenlaNia.Controls.Label organizationLabel;
		private ZenlaNia.Controls.TextEditor usernameTextEditor;
		private ZenlaNia.Controls.Label usernameLabel;
		private ZenlaNia.Controls.Label expiryDateLabel;
		private ZenlaNia.Controls.Label copyLicenseKeyClipboardFailedLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private System.Windows.Forms.PictureBox newsletterPictureBox;
		private ZenlaNia.Controls.Label twitterLabel;
		private ZenlaNia.Controls.Label newsletterLabel;
		private System.Windows.Forms.PictureBox twitterPictureBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl5;
		private ZenlaNia.Controls.Label licenseInfo1LinkLabel;
		private ZenlaNia.Controls.Label licenseExpiryDateLabel;
		private ZenlaNia.Controls.Label licenseOrganizationLabel;
		private ZenlaNia.Controls.Label licenseUsernameLabel;
		private ZenlaNia.Controls.Label licenseExpiryDateValueLabel;
		private ZenlaNia.Controls.Label licenseOrganizationValueLabel;
		private ZenlaNia.Controls.Label licenseUsernameValueLabel;
		private ZenlaNia.Controls.Label citaviProTeamLabel;
		private PictureBox licenseInfo2PictureBox;
		private PictureBox licenseInfo1PictureBox;
		private ZenlaNia.Controls.Label licenseInfo2LinkLabel;
	    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl6;
		private PictureBox campusLicenseUpgradePictureBox;
		private ZenlaNia.Controls.Label licenseUpgradeLinkLabel;
		private ZenlaNia.Controls.Label campusLicenseExpiryInfoLabel;
		private ZenlaNia.Controls.TextEditor enterLicenseKeyInfoTextEditor;
	    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl7;
		private ZenlaNia.Controls.TextEditor problemInfoTextEditor;
		private PictureBox problemPictureBox;
		private ZenlaNia.Controls.Label licenseKeyMailLabel;
		private ZenlaNia.Controls.Label licenseKey2Label;
	    private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl8;
		private ZenlaNia.Controls.Label deleteLicenseLabel;
		private PictureBox deleteLicensePictureBox;
		private ZenlaNia.Controls.Label supportCodeValueLabel;
		private ZenlaNia.Controls.Label supportCodeLabel;
		private ZenlaNia.Controls.TextEditor finishTextEditor;
		private ZenlaNia.Controls.Label supportCodeCopyToClipboardLabel;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDialogEx));
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.mainTabPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.buyCitaviProInfoTextEditor = new ZenlaNia.Controls.TextEditor();
            this.buyCitaviProPictureBox = new System.Windows.Forms.PictureBox();
            this.enterLicenseDataPictureBox = new System.Windows.Forms.PictureBox();
            this.enterLicenseKeyLabel = new ZenlaNia.Controls.Label();
            this.buyCitaviProLabel = new ZenlaNia.Controls.Label();
            this.freeTitleLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.licenseAgreementTextEditor = new ZenlaNia.Controls.TextEditor();
            this.licenseAgreementInfoLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.enterLicenseKeyInfoTextEditor = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.expiryDateTextEditor = new ZenlaNia.Controls.TextEditor();
            this.licenseKeyLabel = new ZenlaNia.Controls.Label();
            this.expiryDateInfoLabel = new ZenlaNia.Controls.Label();
            this.licenseKeyTextEditor = new ZenlaNia.Controls.TextEditor();
            this.organizationTextEditor = new ZenlaNia.Controls.TextEditor();
            this.organizationLabel = new ZenlaNia.Controls.Label();
            this.usernameTextEditor = new ZenlaNia.Controls.TextEditor();
            this.usernameLabel = new ZenlaNia.Controls.Label();
            this.expiryDateLabel = new ZenlaNia.Controls.Label();
            this.copyLicenseKeyClipboardFailedLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.finishTextEditor = new ZenlaNia.Controls.TextEditor();
            this.twitterPictureBox = new System.Windows.Forms.PictureBox();
            this.newsletterPictureBox = new System.Windows.Forms.PictureBox();
            this.twitterLabel = new ZenlaNia.Controls.Label();
            this.newsletterLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.supportCodeValueLabel = new ZenlaNia.Controls.Label();
            this.supportCodeLabel = new ZenlaNia.Controls.Label();
            this.licenseKeyMailLabel = new ZenlaNia.Controls.Label();
            this.licenseKey2Label = new ZenlaNia.Controls.Label();
            this.licenseInfo2PictureBox = new System.Windows.Forms.PictureBox();
            this.licenseInfo1PictureBox = new System.Windows.Forms.PictureBox();
            this.licenseInfo2LinkLabel = new ZenlaNia.Controls.Label();
            this.licenseInfo1LinkLabel = new ZenlaNia.Controls.Label();
            this.licenseExpiryDateLabel = new ZenlaNia.Controls.Label();
            this.licenseOrganizationLabel = new ZenlaNia.Controls.Label();
            this.licenseUsernameLabel = new ZenlaNia.Controls.Label();
            this.licenseExpiryDateValueLabel = new ZenlaNia.Controls.Label();
            this.licenseOrganizationValueLabel = new ZenlaNia.Controls.Label();
            this.licenseUsernameValueLabel = new ZenlaNia.Controls.Label();
            this.citaviProTeamLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.campusLicenseUpgradePictureBox = new System.Windows.Forms.PictureBox();
            this.licenseUpgradeLinkLabel = new ZenlaNia.Controls.Label();
            this.campusLicenseExpiryInfoLabel = new ZenlaNia.Controls.Label();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.problemPictureBox = new System.Windows.Forms.PictureBox();
            this.problemInfoTextEditor = new ZenlaNia.Controls.TextEditor();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.deleteLicenseLabel = new ZenlaNia.Controls.Label();
            this.deleteLicensePictureBox = new System.Windows.Forms.PictureBox();
            this.backButton = new ZenlaNia.Controls.Button();
            this.acceptButton = new ZenlaNia.Controls.Button();
            this.cancelButton = new ZenlaNia.Controls.Button();
            this.mainTabControl = new ZenlaNia.Controls.TabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.supportCodeCopyToClipboardLabel = new ZenlaNia.Controls.Label();
            this.mainTabPageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buyCitaviProPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterLicenseDataPictureBox)).BeginInit();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            this.ultraTabPageControl3.SuspendLayout();
            this.ultraTabPageControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.twitterPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newsletterPictureBox)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.licenseInfo2PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseInfo1PictureBox)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.campusLicenseUpgradePictureBox)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.problemPictureBox)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deleteLicensePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTabPageControl
            // 
            this.mainTabPageControl.Controls.Add(this.buyCitaviProInfoTextEditor);
            this.mainTabPageControl.Controls.Add(this.buyCitaviProPictureBox);
            this.mainTabPageControl.Controls.Add(this.enterLicenseDataPictureBox);
            this.mainTabPageControl.Controls.Add(this.enterLicenseKeyLabel);
            this.mainTabPageControl.Controls.Add(this.buyCitaviProLabel);
            this.mainTabPageControl.Controls.Add(this.freeTitleLabel);
            this.mainTabPageControl.Location = new System.Drawing.Point(-10000, -10000);
            this.mainTabPageControl.Name = "mainTabPageControl";
            this.mainTabPageControl.Size = new System.Drawing.Size(536, 234);
            // 
            // buyCitaviProInfoTextEditor
            // 
            this.buyCitaviProInfoTextEditor.AllowContextMenu = false;
            this.buyCitaviProInfoTextEditor.AllowCopy = false;
            this.buyCitaviProInfoTextEditor.AllowCut = false;
            this.buyCitaviProInfoTextEditor.AllowPaste = false;
            this.buyCitaviProInfoTextEditor.AllowUndo = false;
            this.buyCitaviProInfoTextEditor.AllowZoom = false;
            this.buyCitaviProInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.buyCitaviProInfoTextEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.buyCitaviProInfoTextEditor.DetectHiddenLinks = true;
            this.buyCitaviProInfoTextEditor.DetectLinks = true;
            this.buyCitaviProInfoTextEditor.Location = new System.Drawing.Point(175, 95);
            this.buyCitaviProInfoTextEditor.Multiline = true;
            this.buyCitaviProInfoTextEditor.Name = "buyCitaviProInfoTextEditor";
            this.buyCitaviProInfoTextEditor.ReadOnly = true;
            this.buyCitaviProInfoTextEditor.ShowFocusBorder = false;
            this.buyCitaviProInfoTextEditor.Size = new System.Drawing.Size(361, 68);
            this.buyCitaviProInfoTextEditor.SuppressMessages = true;
            this.buyCitaviProInfoTextEditor.TabIndex = 6;
            this.buyCitaviProInfoTextEditor.Text = "Wenn Sie an einer Hochschule studieren oder beruflich tätig sind,\nprüfen Sie vorh" +
    "er ob Ihre Hochschule eine Citavi-Campuslizenz \nbesitzt. Wenn ja, können Sie Cit" +
    "avi Pro kostenlos nutzen.";
            this.buyCitaviProInfoTextEditor.Click += new System.EventHandler(this.buyCitaviProInfoTextEditor_Click);
            // 
            // buyCitaviProPictureBox
            // 
            this.buyCitaviProPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Shop24;
            this.buyCitaviProPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buyCitaviProPictureBox.InitialImage = null;
            this.buyCitaviProPictureBox.Location = new System.Drawing.Point(135, 67);
            this.buyCitaviProPictureBox.Name = "buyCitaviProPictureBox";
            this.buyCitaviProPictureBox.Size = new System.Drawing.Size(24, 24);
            this.buyCitaviProPictureBox.TabIndex = 5;
            this.buyCitaviProPictureBox.TabStop = false;
            // 
            // enterLicenseDataPictureBox
            // 
            this.enterLicenseDataPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.LicenseKey24;
            this.enterLicenseDataPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.enterLicenseDataPictureBox.InitialImage = null;
            this.enterLicenseDataPictureBox.Location = new System.Drawing.Point(135, 172);
            this.enterLicenseDataPictureBox.Name = "enterLicenseDataPictureBox";
            this.enterLicenseDataPictureBox.Size = new System.Drawing.Size(24, 24);
            this.enterLicenseDataPictureBox.TabIndex = 4;
            this.enterLicenseDataPictureBox.TabStop = false;
            // 
            // enterLicenseKeyLabel
            // 
            this.enterLicenseKeyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.enterLicenseKeyLabel.AutoSize = false;
            this.enterLicenseKeyLabel.Location = new System.Drawing.Point(175, 175);
            this.enterLicenseKeyLabel.Name = "enterLicenseKeyLabel";
            this.enterLicenseKeyLabel.Size = new System.Drawing.Size(361, 19);
            this.enterLicenseKeyLabel.Style = ZenlaNia.Controls.LabelStyle.UrlBold;
            this.enterLicenseKeyLabel.TabIndex = 3;
            this.enterLicenseKeyLabel.TabStop = true;
            this.enterLicenseKeyLabel.Text = "Lizenzdaten für Citavi Pro eingeben";
            this.enterLicenseKeyLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // buyCitaviProLabel
            // 
            this.buyCitaviProLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buyCitaviProLabel.AutoSize = false;
            this.buyCitaviProLabel.Location = new System.Drawing.Point(175, 70);
            this.buyCitaviProLabel.Name = "buyCitaviProLabel";
            this.buyCitaviProLabel.Size = new System.Drawing.Size(361, 19);
            this.buyCitaviProLabel.Style = ZenlaNia.Controls.LabelStyle.UrlBold;
            this.buyCitaviProLabel.TabIndex = 1;
            this.buyCitaviProLabel.TabStop = true;
            this.buyCitaviProLabel.Tag = "";
            this.buyCitaviProLabel.Text = "Citavi Pro kaufen";
            this.buyCitaviProLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // freeTitleLabel
            // 
            this.freeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.freeTitleLabel.AutoSize = false;
            this.freeTitleLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.freeTitleLabel.Location = new System.Drawing.Point(175, 0);
            this.freeTitleLabel.Name = "freeTitleLabel";
            this.freeTitleLabel.Size = new System.Drawing.Size(361, 70);
            this.freeTitleLabel.TabIndex = 0;
            this.freeTitleLabel.Text = "Sie arbeiten mit Citavi Free. \r\nIn Citavi Free können Sie maximal 100 Titel pro P" +
    "rojekt speichern. \r\nUnbegrenzte Speichermöglichkeiten bietet die Version Citavi" +
    " Pro. \r\n";
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.licenseAgreementTextEditor);
            this.ultraTabPageControl1.Controls.Add(this.licenseAgreementInfoLabel);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(536, 234);
            // 
            // licenseAgreementTextEditor
            // 
            this.licenseAgreementTextEditor.AllowCut = false;
            this.licenseAgreementTextEditor.AllowPaste = false;
            this.licenseAgreementTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseAgreementTextEditor.Location = new System.Drawing.Point(175, 0);
            this.licenseAgreementTextEditor.Multiline = true;
            this.licenseAgreementTextEditor.Name = "licenseAgreementTextEditor";
            this.licenseAgreementTextEditor.ReadOnly = true;
            this.licenseAgreementTextEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.licenseAgreementTextEditor.Size = new System.Drawing.Size(361, 234);
            this.licenseAgreementTextEditor.TabIndex = 1;
            // 
            // licenseAgreementInfoLabel
            // 
            this.licenseAgreementInfoLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.licenseAgreementInfoLabel.Location = new System.Drawing.Point(0, 5);
            this.licenseAgreementInfoLabel.Name = "licenseAgreementInfoLabel";
            this.licenseAgreementInfoLabel.Size = new System.Drawing.Size(117, 75);
            this.licenseAgreementInfoLabel.TabIndex = 0;
            this.licenseAgreementInfoLabel.Text = "Sie müssen die\r\nLizenzvereinbarung\r\nakzeptiert haben, \r\num die Lizenzdaten\r\neinge" +
    "ben zu können.\r\n";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.enterLicenseKeyInfoTextEditor);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(536, 234);
            // 
            // enterLicenseKeyInfoTextEditor
            // 
            this.enterLicenseKeyInfoTextEditor.AllowContextMenu = false;
            this.enterLicenseKeyInfoTextEditor.AllowCopy = false;
            this.enterLicenseKeyInfoTextEditor.AllowCut = false;
            this.enterLicenseKeyInfoTextEditor.AllowPaste = false;
            this.enterLicenseKeyInfoTextEditor.AllowUndo = false;
            this.enterLicenseKeyInfoTextEditor.AllowZoom = false;
            this.enterLicenseKeyInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.enterLicenseKeyInfoTextEditor.Location = new System.Drawing.Point(175, 50);
            this.enterLicenseKeyInfoTextEditor.Multiline = true;
            this.enterLicenseKeyInfoTextEditor.Name = "enterLicenseKeyInfoTextEditor";
            this.enterLicenseKeyInfoTextEditor.ReadOnly = true;
            this.enterLicenseKeyInfoTextEditor.ShowFocusBorder = false;
            this.enterLicenseKeyInfoTextEditor.ShowLinkTooltips = false;
            this.enterLicenseKeyInfoTextEditor.Size = new System.Drawing.Size(361, 172);
            this.enterLicenseKeyInfoTextEditor.TabIndex = 1;
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.expiryDateTextEditor);
            this.ultraTabPageControl3.Controls.Add(this.expiryDateInfoLabel);
            this.ultraTabPageControl3.Controls.Add(this.licenseKeyTextEditor);
            this.ultraTabPageControl3.Controls.Add(this.organizationTextEditor);
            this.ultraTabPageControl3.Controls.Add(this.usernameTextEditor);
            this.ultraTabPageControl3.Controls.Add(this.expiryDateLabel);
            this.ultraTabPageControl3.Controls.Add(this.licenseKeyLabel);
            this.ultraTabPageControl3.Controls.Add(this.organizationLabel);
            this.ultraTabPageControl3.Controls.Add(this.usernameLabel);
            this.ultraTabPageControl3.Controls.Add(this.copyLicenseKeyClipboardFailedLabel);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(536, 234);
            // 
            // expiryDateTextEditor
            // 
            this.expiryDateTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expiryDateTextEditor.Label = this.licenseKeyLabel;
            this.expiryDateTextEditor.Location = new System.Drawing.Point(170, 185);
            this.expiryDateTextEditor.Name = "expiryDateTextEditor";
            this.expiryDateTextEditor.Size = new System.Drawing.Size(366, 21);
            this.expiryDateTextEditor.TabIndex = 3;
            this.expiryDateTextEditor.Enter += new System.EventHandler(this.expiryDateTextEditor_Enter);
            this.expiryDateTextEditor.Leave += new System.EventHandler(this.expiryDateTextEditor_Leave);
            // 
            // licenseKeyLabel
            // 
            this.licenseKeyLabel.Location = new System.Drawing.Point(0, 127);
            this.licenseKeyLabel.Name = "licenseKeyLabel";
            this.licenseKeyLabel.Size = new System.Drawing.Size(89, 15);
            this.licenseKeyLabel.TabIndex = 3;
            this.licenseKeyLabel.Text = "Lizenzschlüssel:";
            // 
            // expiryDateInfoLabel
            // 
            this.expiryDateInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expiryDateInfoLabel.AutoSize = false;
            this.expiryDateInfoLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.expiryDateInfoLabel.Location = new System.Drawing.Point(175, 165);
            this.expiryDateInfoLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
            this.expiryDateInfoLabel.Name = "expiryDateInfoLabel";
            this.expiryDateInfoLabel.Size = new System.Drawing.Size(361, 21);
            this.expiryDateInfoLabel.TabIndex = 8;
            this.expiryDateInfoLabel.Text = "Bei einer Campuslizenz tragen Sie hier bitte das Ablaufdatum ein:";
            // 
            // licenseKeyTextEditor
            // 
            this.licenseKeyTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseKeyTextEditor.Label = this.licenseKeyLabel;
            this.licenseKeyTextEditor.Location = new System.Drawing.Point(170, 125);
            this.licenseKeyTextEditor.Name = "licenseKeyTextEditor";
            this.licenseKeyTextEditor.Size = new System.Drawing.Size(366, 21);
            this.licenseKeyTextEditor.TabIndex = 2;
            // 
            // organizationTextEditor
            // 
            this.organizationTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.organizationTextEditor.Label = this.organizationLabel;
            this.organizationTextEditor.Location = new System.Drawing.Point(170, 105);
            this.organizationTextEditor.Name = "organizationTextEditor";
            this.organizationTextEditor.Size = new System.Drawing.Size(366, 21);
            this.organizationTextEditor.TabIndex = 1;
            // 
            // organizationLabel
            // 
            this.organizationLabel.Location = new System.Drawing.Point(0, 107);
            this.organizationLabel.Name = "organizationLabel";
            this.organizationLabel.Size = new System.Drawing.Size(64, 15);
            this.organizationLabel.TabIndex = 2;
            this.organizationLabel.Text = "Institution:";
            // 
            // usernameTextEditor
            // 
            this.usernameTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.usernameTextEditor.Label = this.usernameLabel;
            this.usernameTextEditor.Location = new System.Drawing.Point(170, 85);
            this.usernameTextEditor.Name = "usernameTextEditor";
            this.usernameTextEditor.Size = new System.Drawing.Size(366, 21);
            this.usernameTextEditor.TabIndex = 0;
            // 
            // usernameLabel
            // 
            this.usernameLabel.Location = new System.Drawing.Point(0, 87);
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.Size = new System.Drawing.Size(86, 15);
            this.usernameLabel.TabIndex = 1;
            this.usernameLabel.Text = "Benutzername:";
            // 
            // expiryDateLabel
            // 
            this.expiryDateLabel.Location = new System.Drawing.Point(0, 187);
            this.expiryDateLabel.Name = "expiryDateLabel";
            this.expiryDateLabel.Size = new System.Drawing.Size(101, 15);
            this.expiryDateLabel.TabIndex = 4;
            this.expiryDateLabel.Text = "Freigeschaltet bis:";
            // 
            // copyLicenseKeyClipboardFailedLabel
            // 
            this.copyLicenseKeyClipboardFailedLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.copyLicenseKeyClipboardFailedLabel.AutoSize = false;
            this.copyLicenseKeyClipboardFailedLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.copyLicenseKeyClipboardFailedLabel.Location = new System.Drawing.Point(175, 0);
            this.copyLicenseKeyClipboardFailedLabel.Name = "copyLicenseKeyClipboardFailedLabel";
            this.copyLicenseKeyClipboardFailedLabel.Size = new System.Drawing.Size(361, 85);
            this.copyLicenseKeyClipboardFailedLabel.TabIndex = 0;
            this.copyLicenseKeyClipboardFailedLabel.Text = "Die Lizenzdaten konnten leider nicht automatisch in Citavi übernommen werden. \r\n\r\n" +
    "Bitte tragen Sie deshalb die Lizenzdaten per Hand ein und achten Sie dabei auch " +
    "auf Groß- und Kleinschreibung.";
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.finishTextEditor);
            this.ultraTabPageControl4.Controls.Add(this.twitterPictureBox);
            this.ultraTabPageControl4.Controls.Add(this.newsletterPictureBox);
            this.ultraTabPageControl4.Controls.Add(this.twitterLabel);
            this.ultraTabPageControl4.Controls.Add(this.newsletterLabel);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(536, 234);
            // 
            // finishTextEditor
            // 
            this.finishTextEditor.AllowCut = false;
            this.finishTextEditor.AllowPaste = false;
            this.finishTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.finishTextEditor.Location = new System.Drawing.Point(178, 4);
            this.finishTextEditor.Multiline = true;
            this.finishTextEditor.Name = "finishTextEditor";
            this.finishTextEditor.ReadOnly = true;
            this.finishTextEditor.Size = new System.Drawing.Size(355, 60);
            this.finishTextEditor.TabIndex = 5;
            this.finishTextEditor.Text = "Vielen Dank - Sie arbeiten jetzt mit Citavi Pro.\n\nViel Spaß und viel Erfolg!";
            // 
            // twitterPictureBox
            // 
            this.twitterPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.twitter24;
            this.twitterPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.twitterPictureBox.Location = new System.Drawing.Point(140, 125);
            this.twitterPictureBox.Name = "twitterPictureBox";
            this.twitterPictureBox.Size = new System.Drawing.Size(24, 24);
            this.twitterPictureBox.TabIndex = 4;
            this.twitterPictureBox.TabStop = false;
            // 
            // newsletterPictureBox
            // 
            this.newsletterPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Newsletter24;
            this.newsletterPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.newsletterPictureBox.Location = new System.Drawing.Point(140, 90);
            this.newsletterPictureBox.Name = "newsletterPictureBox";
            this.newsletterPictureBox.Size = new System.Drawing.Size(24, 24);
            this.newsletterPictureBox.TabIndex = 3;
            this.newsletterPictureBox.TabStop = false;
            // 
            // twitterLabel
            // 
            this.twitterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.twitterLabel.AutoSize = false;
            this.twitterLabel.Location = new System.Drawing.Point(175, 130);
            this.twitterLabel.Name = "twitterLabel";
            this.twitterLabel.Size = new System.Drawing.Size(358, 15);
            this.twitterLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.twitterLabel.TabIndex = 2;
            this.twitterLabel.TabStop = true;
            this.twitterLabel.Text = "Folgen Sie uns über Twitter";
            this.twitterLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // newsletterLabel
            // 
            this.newsletterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newsletterLabel.AutoSize = false;
            this.newsletterLabel.Location = new System.Drawing.Point(175, 95);
            this.newsletterLabel.Name = "newsletterLabel";
            this.newsletterLabel.Size = new System.Drawing.Size(358, 15);
            this.newsletterLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.newsletterLabel.TabIndex = 1;
            this.newsletterLabel.TabStop = true;
            this.newsletterLabel.Text = "Abonnieren Sie unseren Newsletter";
            this.newsletterLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.supportCodeCopyToClipboardLabel);
            this.ultraTabPageControl5.Controls.Add(this.supportCodeValueLabel);
            this.ultraTabPageControl5.Controls.Add(this.supportCodeLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseKeyMailLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseKey2Label);
            this.ultraTabPageControl5.Controls.Add(this.licenseInfo2PictureBox);
            this.ultraTabPageControl5.Controls.Add(this.licenseInfo1PictureBox);
            this.ultraTabPageControl5.Controls.Add(this.licenseInfo2LinkLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseInfo1LinkLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseExpiryDateLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseOrganizationLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseUsernameLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseExpiryDateValueLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseOrganizationValueLabel);
            this.ultraTabPageControl5.Controls.Add(this.licenseUsernameValueLabel);
            this.ultraTabPageControl5.Controls.Add(this.citaviProTeamLabel);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(536, 234);
            // 
            // supportCodeValueLabel
            // 
            this.supportCodeValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supportCodeValueLabel.AutoSize = false;
            this.supportCodeValueLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.supportCodeValueLabel.Location = new System.Drawing.Point(175, 110);
            this.supportCodeValueLabel.Name = "supportCodeValueLabel";
            this.supportCodeValueLabel.Size = new System.Drawing.Size(111, 19);
            this.supportCodeValueLabel.TabIndex = 14;
            this.supportCodeValueLabel.Text = "301-51-3K";
            // 
            // supportCodeLabel
            // 
            this.supportCodeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supportCodeLabel.AutoSize = false;
            this.supportCodeLabel.Location = new System.Drawing.Point(0, 110);
            this.supportCodeLabel.Name = "supportCodeLabel";
            this.supportCodeLabel.Size = new System.Drawing.Size(120, 19);
            this.supportCodeLabel.TabIndex = 13;
            this.supportCodeLabel.Text = "Support-Code:";
            // 
            // licenseKeyMailLabel
            // 
            this.licenseKeyMailLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseKeyMailLabel.AutoSize = false;
            this.licenseKeyMailLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.licenseKeyMailLabel.Location = new System.Drawing.Point(175, 90);
            this.licenseKeyMailLabel.Name = "licenseKeyMailLabel";
            this.licenseKeyMailLabel.Size = new System.Drawing.Size(361, 19);
            this.licenseKeyMailLabel.TabIndex = 12;
            this.licenseKeyMailLabel.Text = "(befindet sich in der E-Mail, die wir Ihnen geschickt haben)";
            // 
            // licenseKey2Label
            // 
            this.licenseKey2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseKey2Label.AutoSize = false;
            this.licenseKey2Label.Location = new System.Drawing.Point(0, 90);
            this.licenseKey2Label.Name = "licenseKey2Label";
            this.licenseKey2Label.Size = new System.Drawing.Size(120, 19);
            this.licenseKey2Label.TabIndex = 11;
            this.licenseKey2Label.Text = "Lizenzschlüssel:";
            // 
            // licenseInfo2PictureBox
            // 
            this.licenseInfo2PictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.LicenseKey24;
            this.licenseInfo2PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.licenseInfo2PictureBox.Location = new System.Drawing.Point(135, 192);
            this.licenseInfo2PictureBox.Name = "licenseInfo2PictureBox";
            this.licenseInfo2PictureBox.Size = new System.Drawing.Size(24, 24);
            this.licenseInfo2PictureBox.TabIndex = 10;
            this.licenseInfo2PictureBox.TabStop = false;
            this.licenseInfo2PictureBox.Visible = false;
            // 
            // licenseInfo1PictureBox
            // 
            this.licenseInfo1PictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Information24;
            this.licenseInfo1PictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.licenseInfo1PictureBox.Location = new System.Drawing.Point(135, 142);
            this.licenseInfo1PictureBox.Name = "licenseInfo1PictureBox";
            this.licenseInfo1PictureBox.Size = new System.Drawing.Size(24, 24);
            this.licenseInfo1PictureBox.TabIndex = 9;
            this.licenseInfo1PictureBox.TabStop = false;
            this.licenseInfo1PictureBox.Visible = false;
            // 
            // licenseInfo2LinkLabel
            // 
            this.licenseInfo2LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseInfo2LinkLabel.AutoSize = false;
            this.licenseInfo2LinkLabel.Location = new System.Drawing.Point(175, 190);
            this.licenseInfo2LinkLabel.Name = "licenseInfo2LinkLabel";
            this.licenseInfo2LinkLabel.Size = new System.Drawing.Size(361, 37);
            this.licenseInfo2LinkLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.licenseInfo2LinkLabel.TabIndex = 8;
            this.licenseInfo2LinkLabel.TabStop = true;
            this.licenseInfo2LinkLabel.Text = "Wenn Sie Citavi im Team einsetzen möchten, empfehlen wir Ihnen ein Upgrade auf Ci" +
    "tavi Team. Hier finden Sie weitere Informationen.";
            this.licenseInfo2LinkLabel.Visible = false;
            this.licenseInfo2LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // licenseInfo1LinkLabel
            // 
            this.licenseInfo1LinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseInfo1LinkLabel.AutoSize = false;
            this.licenseInfo1LinkLabel.Location = new System.Drawing.Point(175, 140);
            this.licenseInfo1LinkLabel.Name = "licenseInfo1LinkLabel";
            this.licenseInfo1LinkLabel.Size = new System.Drawing.Size(361, 37);
            this.licenseInfo1LinkLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.licenseInfo1LinkLabel.TabIndex = 7;
            this.licenseInfo1LinkLabel.TabStop = true;
            this.licenseInfo1LinkLabel.Text = "Wenn Sie Citavi im Team einsetzen möchten, empfehlen wir Ihnen ein Upgrade auf Ci" +
    "tavi Team. Hier finden Sie weitere Informationen.";
            this.licenseInfo1LinkLabel.Visible = false;
            this.licenseInfo1LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // licenseExpiryDateLabel
            // 
            this.licenseExpiryDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseExpiryDateLabel.AutoSize = false;
            this.licenseExpiryDateLabel.Location = new System.Drawing.Point(0, 70);
            this.licenseExpiryDateLabel.Name = "licenseExpiryDateLabel";
            this.licenseExpiryDateLabel.Size = new System.Drawing.Size(120, 19);
            this.licenseExpiryDateLabel.TabIndex = 6;
            this.licenseExpiryDateLabel.Text = "Freigeschaltet bis:";
            // 
            // licenseOrganizationLabel
            // 
            this.licenseOrganizationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseOrganizationLabel.AutoSize = false;
            this.licenseOrganizationLabel.Location = new System.Drawing.Point(0, 50);
            this.licenseOrganizationLabel.Name = "licenseOrganizationLabel";
            this.licenseOrganizationLabel.Size = new System.Drawing.Size(120, 19);
            this.licenseOrganizationLabel.TabIndex = 5;
            this.licenseOrganizationLabel.Text = "Institution:";
            // 
            // licenseUsernameLabel
            // 
            this.licenseUsernameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseUsernameLabel.AutoSize = false;
            this.licenseUsernameLabel.Location = new System.Drawing.Point(0, 30);
            this.licenseUsernameLabel.Name = "licenseUsernameLabel";
            this.licenseUsernameLabel.Size = new System.Drawing.Size(120, 19);
            this.licenseUsernameLabel.TabIndex = 4;
            this.licenseUsernameLabel.Text = "Benutzername:";
            // 
            // licenseExpiryDateValueLabel
            // 
            this.licenseExpiryDateValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseExpiryDateValueLabel.AutoSize = false;
            this.licenseExpiryDateValueLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.licenseExpiryDateValueLabel.Location = new System.Drawing.Point(175, 70);
            this.licenseExpiryDateValueLabel.Name = "licenseExpiryDateValueLabel";
            this.licenseExpiryDateValueLabel.Size = new System.Drawing.Size(361, 19);
            this.licenseExpiryDateValueLabel.TabIndex = 3;
            this.licenseExpiryDateValueLabel.Text = "ExpiryDate";
            // 
            // licenseOrganizationValueLabel
            // 
            this.licenseOrganizationValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseOrganizationValueLabel.AutoSize = false;
            this.licenseOrganizationValueLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.licenseOrganizationValueLabel.Location = new System.Drawing.Point(175, 50);
            this.licenseOrganizationValueLabel.Name = "licenseOrganizationValueLabel";
            this.licenseOrganizationValueLabel.Size = new System.Drawing.Size(361, 19);
            this.licenseOrganizationValueLabel.TabIndex = 2;
            this.licenseOrganizationValueLabel.Text = "Inst-Name";
            // 
            // licenseUsernameValueLabel
            // 
            this.licenseUsernameValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseUsernameValueLabel.AutoSize = false;
            this.licenseUsernameValueLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.licenseUsernameValueLabel.Location = new System.Drawing.Point(175, 30);
            this.licenseUsernameValueLabel.Name = "licenseUsernameValueLabel";
            this.licenseUsernameValueLabel.Size = new System.Drawing.Size(361, 19);
            this.licenseUsernameValueLabel.TabIndex = 1;
            this.licenseUsernameValueLabel.Text = "Name";
            // 
            // citaviProTeamLabel
            // 
            this.citaviProTeamLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.citaviProTeamLabel.AutoSize = false;
            this.citaviProTeamLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.citaviProTeamLabel.Location = new System.Drawing.Point(175, 0);
            this.citaviProTeamLabel.Name = "citaviProTeamLabel";
            this.citaviProTeamLabel.Size = new System.Drawing.Size(361, 19);
            this.citaviProTeamLabel.TabIndex = 0;
            this.citaviProTeamLabel.Text = "Sie arbeiten mit Citavi Pro.\t";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.campusLicenseUpgradePictureBox);
            this.ultraTabPageControl6.Controls.Add(this.licenseUpgradeLinkLabel);
            this.ultraTabPageControl6.Controls.Add(this.campusLicenseExpiryInfoLabel);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(536, 234);
            // 
            // campusLicenseUpgradePictureBox
            // 
            this.campusLicenseUpgradePictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Information24;
            this.campusLicenseUpgradePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.campusLicenseUpgradePictureBox.Location = new System.Drawing.Point(135, 145);
            this.campusLicenseUpgradePictureBox.Name = "campusLicenseUpgradePictureBox";
            this.campusLicenseUpgradePictureBox.Size = new System.Drawing.Size(24, 24);
            this.campusLicenseUpgradePictureBox.TabIndex = 3;
            this.campusLicenseUpgradePictureBox.TabStop = false;
            // 
            // licenseUpgradeLinkLabel
            // 
            this.licenseUpgradeLinkLabel.AutoSize = false;
            this.licenseUpgradeLinkLabel.Location = new System.Drawing.Point(175, 145);
            this.licenseUpgradeLinkLabel.Name = "licenseUpgradeLinkLabel";
            this.licenseUpgradeLinkLabel.Size = new System.Drawing.Size(361, 57);
            this.licenseUpgradeLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.licenseUpgradeLinkLabel.TabIndex = 2;
            this.licenseUpgradeLinkLabel.TabStop = true;
            this.licenseUpgradeLinkLabel.Text = "label1";
            this.licenseUpgradeLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            // 
            // campusLicenseExpiryInfoLabel
            // 
            this.campusLicenseExpiryInfoLabel.AutoSize = false;
            this.campusLicenseExpiryInfoLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.campusLicenseExpiryInfoLabel.Location = new System.Drawing.Point(175, 0);
            this.campusLicenseExpiryInfoLabel.Name = "campusLicenseExpiryInfoLabel";
            this.campusLicenseExpiryInfoLabel.Size = new System.Drawing.Size(361, 150);
            this.campusLicenseExpiryInfoLabel.TabIndex = 1;
            this.campusLicenseExpiryInfoLabel.Text = resources.GetString("campusLicenseExpiryInfoLabel.Text");
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.problemPictureBox);
            this.ultraTabPageControl7.Controls.Add(this.problemInfoTextEditor);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(536, 234);
            // 
            // problemPictureBox
            // 
            this.problemPictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Exclamation24;
            this.problemPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.problemPictureBox.Location = new System.Drawing.Point(135, 0);
            this.problemPictureBox.Name = "problemPictureBox";
            this.problemPictureBox.Size = new System.Drawing.Size(24, 24);
            this.problemPictureBox.TabIndex = 4;
            this.problemPictureBox.TabStop = false;
            // 
            // problemInfoTextEditor
            // 
            this.problemInfoTextEditor.AllowContextMenu = false;
            this.problemInfoTextEditor.AllowCopy = false;
            this.problemInfoTextEditor.AllowCut = false;
            this.problemInfoTextEditor.AllowPaste = false;
            this.problemInfoTextEditor.AllowUndo = false;
            this.problemInfoTextEditor.AllowZoom = false;
            this.problemInfoTextEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.problemInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
            this.problemInfoTextEditor.DetectHiddenLinks = true;
            this.problemInfoTextEditor.DetectLinks = true;
            this.problemInfoTextEditor.Location = new System.Drawing.Point(175, 0);
            this.problemInfoTextEditor.Multiline = true;
            this.problemInfoTextEditor.Name = "problemInfoTextEditor";
            this.problemInfoTextEditor.ReadOnly = true;
            this.problemInfoTextEditor.ShortcutsEnabled = false;
            this.problemInfoTextEditor.ShowFocusBorder = false;
            this.problemInfoTextEditor.Size = new System.Drawing.Size(361, 234);
            this.problemInfoTextEditor.TabIndex = 0;
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.deleteLicenseLabel);
            this.ultraTabPageControl8.Controls.Add(this.deleteLicensePictureBox);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(536, 234);
            // 
            // deleteLicenseLabel
            // 
            this.deleteLicenseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteLicenseLabel.AutoSize = false;
            this.deleteLicenseLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.deleteLicenseLabel.Location = new System.Drawing.Point(175, 75);
            this.deleteLicenseLabel.Name = "deleteLicenseLabel";
            this.deleteLicenseLabel.Size = new System.Drawing.Size(361, 97);
            this.deleteLicenseLabel.TabIndex = 5;
            this.deleteLicenseLabel.Text = "Möchten Sie wirklich Ihre Citavi-Lizenz löschen?\r\nCitavi steht Ihnen dann künftig" +
    " nur in der Version Citavi Free zur Verfügung. Ihre Projektdaten bleiben erhalte" +
    "n.\r\n";
            // 
            // deleteLicensePictureBox
            // 
            this.deleteLicensePictureBox.BackgroundImage = global::ZenlaNia.Citavi.Shell.Properties.Resources.Delete32;
            this.deleteLicensePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.deleteLicensePictureBox.Location = new System.Drawing.Point(130, 65);
            this.deleteLicensePictureBox.Name = "deleteLicensePictureBox";
            this.deleteLicensePictureBox.Size = new System.Drawing.Size(32, 32);
            this.deleteLicensePictureBox.TabIndex = 4;
            this.deleteLicensePictureBox.TabStop = false;
            // 
            // backButton
            // 
            this.backButton.Location = new System.Drawing.Point(289, 352);
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size(85, 23);
            this.backButton.TabIndex = 3;
            this.backButton.Text = "Zurück";
            this.backButton.Click += new System.EventHandler(this.backButton_Click);
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(380, 352);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(85, 23);
            this.acceptButton.TabIndex = 2;
            this.acceptButton.Text = "Akzeptieren";
            this.acceptButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(471, 352);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(6, 5, 20, 5);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(85, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Schließen";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.mainTabControl.Controls.Add(this.mainTabPageControl);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl5);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl6);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl7);
            this.mainTabControl.Controls.Add(this.ultraTabPageControl8);
            this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabControl.Location = new System.Drawing.Point(20, 105);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.mainTabControl.Size = new System.Drawing.Size(536, 234);
            this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.ExplorerBarGroup;
            this.mainTabControl.TabIndex = 0;
            ultraTab1.Key = "Free";
            ultraTab1.TabPage = this.mainTabPageControl;
            ultraTab1.Text = "Free";
            ultraTab2.Key = "LicenseAgreement";
            ultraTab2.TabPage = this.ultraTabPageControl1;
            ultraTab2.Text = "LicenseAgreement";
            ultraTab3.Key = "EnterLicenseKeyMail";
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "EnterLicenseKeyMail";
            ultraTab4.Key = "EnterLicenseKeyManuel";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "EnterLicenseKeyManuel";
            ultraTab5.Key = "Finish";
            ultraTab5.TabPage = this.ultraTabPageControl4;
            ultraTab5.Text = "Finish";
            ultraTab6.Key = "Pro";
            ultraTab6.TabPage = this.ultraTabPageControl5;
            ultraTab6.Text = "Pro";
            ultraTab7.Key = "CampusLicenseInfo";
            ultraTab7.TabPage = this.ultraTabPageControl6;
            ultraTab7.Text = "CampusLicenseInfo";
            ultraTab8.Key = "Problem";
            ultraTab8.TabPage = this.ultraTabPageControl7;
            ultraTab8.Text = "Problem";
            ultraTab9.Key = "DeleteLicense";
            ultraTab9.TabPage = this.ultraTabPageControl8;
            ultraTab9.Text = "DeleteLicense";
            this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(536, 234);
            // 
            // supportCodeCopyToClipboardLabel
            // 
            this.supportCodeCopyToClipboardLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.supportCodeCopyToClipboardLabel.AutoSize = false;
            this.supportCodeCopyToClipboardLabel.Location = new System.Drawing.Point(322, 110);
            this.supportCodeCopyToClipboardLabel.Name = "supportCodeCopyToClipboardLabel";
            this.supportCodeCopyToClipboardLabel.Size = new System.Drawing.Size(209, 19);
            this.supportCodeCopyToClipboardLabel.Style = ZenlaNia.Controls.LabelStyle.Url;
            this.supportCodeCopyToClipboardLabel.TabIndex = 15;
            this.supportCodeCopyToClipboardLabel.TabStop = true;
            this.supportCodeCopyToClipboardLabel.Text = "In Zwischenablage kopieren";
            this.supportCodeCopyToClipboardLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportCodeCopyToClipboardLabel_LinkClicked);
            // 
            // LicenseDialogEx
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(576, 384);
            this.Controls.Add(this.backButton);
            this.Controls.Add(this.acceptButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.mainTabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(576, 384);
            this.Name = "LicenseDialogEx";
            this.Padding = new System.Windows.Forms.Padding(20, 105, 20, 45);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "LicenseDialogEx";
            this.mainTabPageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buyCitaviProPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterLicenseDataPictureBox)).EndInit();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl1.PerformLayout();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.ultraTabPageControl3.PerformLayout();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.twitterPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newsletterPictureBox)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.licenseInfo2PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.licenseInfo1PictureBox)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.campusLicenseUpgradePictureBox)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.problemPictureBox)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deleteLicensePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		#endregion Other Code
	}
}
