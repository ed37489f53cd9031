using Gibraltar.Agent;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using System;
using System.Windows.Forms;
using System.Xml;
using CommonStrings = ZenlaNia.Resources.ControlTexts;

namespace ZenlaNia.Citavi.Shell
{
	public class OptionsImportExportDialog : ProjectShellForm
	{
		#region Variables

		private int _currentPage = 1;
		private XmlDocument _settingsDoc;
		private CitaviHelpBox helpBox;
		private Panel paddingPanel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
		private ZenlaNia.Controls.Label title1Label;
		private ZenlaNia.Controls.RadioButton exportRadioButton;
		private ZenlaNia.Controls.RadioButton importRadioButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl4;
		private ZenlaNia.Controls.Label title4Label;
		private ZenlaNia.Controls.Label title5Label;
		private ZenlaNia.Controls.CheckBox exportTagDefinitionCheckBox;
		private ZenlaNia.Controls.CheckBox exportRetrievalDefinitionIsbnCheckBox;
		private ZenlaNia.Controls.CheckBox exportRetrievalDefinitionCheckBox;
		private ZenlaNia.Controls.CheckBox exportOpenUrlCheckBox;
		private ZenlaNia.Controls.CheckBox exportUserNameCheckBox;
		private ZenlaNia.Controls.CheckBox exportBookstoreCheckBox;
		private ZenlaNia.Controls.CheckBox exportOrderByEMailCheckBox;
		private ZenlaNia.Controls.CheckBoxTreeView importTreeView;
		private ZenlaNia.Controls.Button browseButton;
		private ZenlaNia.Controls.TextEditor fileNameEditor;
		private ZenlaNia.Controls.Label importExportTitleLabel;
		private ZenlaNia.Controls.CheckBox exportProxyConfigurationCheckBox;
		private System.Windows.Forms.Panel panel1;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.ImageButton nextButton;
		private ZenlaNia.Controls.ImageButton backButton;
		private ZenlaNia.Controls.CheckBox exportCitationStyleCheckBox;
		private ZenlaNia.Controls.CheckBox exportTransformerLocationCheckBox;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton;
		private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithoutCredentialsRadioButton;
		private ZenlaNia.Controls.RadioButton exportRetrievalDefinitionWithCredentialsRadioButton;
		private ZenlaNia.Controls.Label title6Label;
		private ZenlaNia.Controls.CheckBox expiryDateCheckBox;
		private ZenlaNia.Controls.DateTimeEditor expiryDateTimeEditor;
		#endregion

		#region Constructor

		internal OptionsImportExportDialog(ProjectShell projectShell)
			: base(projectShell)
		{
			this.InitializeComponent();
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.OptionsWindowImportExportTab);

			this.expiryDateTimeEditor.Enabled = this.expiryDateCheckBox.Checked;

			this.expiryDateTimeEditor.SelectedDateTime = DateTime.Now.Date.AddYears(1);
			
			base.OnLoad(e);
		}

		protected override void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
		{
			this.fileNameEditor.BackColor = colorScheme.ReadOnly;
			base.ChangeColorScheme(colorScheme);
		}

        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, this.backButton, this.cancelledButton, this.exportBookstoreCheckBox, this.exportOpenUrlCheckBox, this.exportOrderByEMailCheckBox, this.exportProxyConfigurationCheckBox, this.exportRadioButton, this.exportRetrievalDefinitionCheckBox, this.exportRetrievalDefinitionIsbnCheckBox, this.exportRetrievalDefinitionWithCredentialsRadioButton, this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton, this.exportRetrievalDefinitionWithoutCredentialsRadioButton, this.exportTagDefinitionCheckBox, this.exportTransformerLocationCheckBox, this.expiryDateCheckBox, this.expiryDateTimeEditor, this.exportUserNameCheckBox, this.exportCitationStyleCheckBox, this.browseButton, this.importRadioButton, this.nextButton, this.title1Label, this.title4Label, this.title5Label, this.title6Label);
            this.importExportTitleLabel.Text = this.importRadioButton.Checked ? CommonStrings.OptionsImportExportDialog_importTitleLabel : CommonStrings.OptionsImportExportDialog_exportTitleLabel;
            base.Localize();
        }

        protected override void UpdateGui()
        {
            this.backButton.Enabled = _currentPage > 1;

            if (_currentPage == 1)
            {
                this.nextButton.Enabled = this.fileNameEditor.Text.Length > 0;
            }
            else if (_currentPage == 2)
            {
                this.nextButton.Enabled = this.importTreeView.CheckedNodes.Count > 0;
            }
            else if (_currentPage == 3)
            {
                this.nextButton.Enabled = this.exportBookstoreCheckBox.Checked || this.exportOpenUrlCheckBox.Checked || this.exportOrderByEMailCheckBox.Checked || this.exportRetrievalDefinitionIsbnCheckBox.Checked || this.exportRetrievalDefinitionCheckBox.Checked || this.exportTagDefinitionCheckBox.Checked || this.exportUserNameCheckBox.Checked || this.exportCitationStyleCheckBox.Checked || this.exportTransformerLocationCheckBox.Checked;
            }
            else if (_currentPage == 4)
            {
                if (this.expiryDateCheckBox.Checked)
                    this.nextButton.Enabled = this.expiryDateTimeEditor.SelectedDateTime > DateTime.Now;
                else
                    this.nextButton.Enabled = true;
            }
            base.UpdateGui();
        }

        #region Methods

        private void Export()
		{
			try
			{
				var options = new SettingsImportExportOptions();
				options.Bookstores = exportBookstoreCheckBox.Checked;
				options.IsbnTransformerFavorites = exportRetrievalDefinitionIsbnCheckBox.Checked;
				options.OpenUrl = exportOpenUrlCheckBox.Checked;
				options.OrderByEMail = exportOrderByEMailCheckBox.Checked;

				options.OnlineTransformerFavorites = exportRetrievalDefinitionCheckBox.Checked;
				if (CitaviEngine.License.Permission == Licensing.LicensePermission.OnlineRequestCredentialExport)
				{
					options.OnlineTransformerCredentials = exportRetrievalDefinitionWithCredentialsRadioButton.Checked;
					options.RetrievalDefinitionCredentialsRestrictToOrganistation = exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Checked;
				}
				else
				{
					options.OnlineTransformerCredentials = false;
					options.RetrievalDefinitionCredentialsRestrictToOrganistation = false;
				}

				options.ImportTransformerFavorites = exportTagDefinitionCheckBox.Checked;
				options.Username = exportUserNameCheckBox.Checked;
				options.ProxyConfiguration = exportProxyConfigurationCheckBox.Checked;
				options.LocationTransformerFavorites = this.exportTransformerLocationCheckBox.Checked;
				options.CitationStyles = this.exportCitationStyleCheckBox.Checked;

				if(options.CitationStyles)
				{
					options.CitationStyleDefault = Project.ProjectUserSettings.CitationStyle.Id;
				}

				if (this.expiryDateCheckBox.Enabled && this.expiryDateCheckBox.Checked && this.expiryDateTimeEditor.SelectedDateTime.HasValue)
					options.OnlineTransformerExpiryDate = this.expiryDateTimeEditor.SelectedDateTime.Value;
				else
					options.OnlineTransformerExpiryDate = System.DateTime.MaxValue;

				Program.Engine.Settings.Export(this.Project, options, fileNameEditor.Text);
				MessageBox.Show(this, Resources.Strings.CitaviSettingsExportOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, string.Empty, ex.Message, null);
				MessageBox.Show(Resources.Strings.ExportFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			this.DialogResult = DialogResult.OK;
		}

		#endregion

		#region Control Events

		private void backButton_Click(object sender, EventArgs e)
		{
			ControlUtility.BeginUpdate(this);
			helpBox.ShowHelp(HelpContext.OptionsWindowImportExportTab);
			this.nextButton.Appearance.Image = Properties.Resources.NextButtonIcon;
			this.nextButton.Text = Resources.ControlTexts.NextButton;

			_currentPage = 1;

			mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
			ControlUtility.EndUpdate(this);
		}

		private void browseButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.importRadioButton.Checked)
				{
					using (OpenFileDialog dialog = new OpenFileDialog())
					{
						dialog.Filter = Resources.FileDialogFilters.CitaviSettings;
						dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

						if (dialog.ShowDialog(this) == DialogResult.OK)
							this.fileNameEditor.Text = dialog.FileName;
					}
				}
				else
				{
					using (SaveFileDialog dialog = new SaveFileDialog())
					{
						dialog.Filter = Resources.FileDialogFilters.CitaviSettings;
						dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

						if (dialog.ShowDialog(this) == DialogResult.OK)
							this.fileNameEditor.Text = dialog.FileName;
					}
				}
			}
			finally
			{
				Refresh();
			}
		}

		private void exportRetrievalDefinitionWithCredentialsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.exportRetrievalDefinitionWithCredentialsRadioButton.Checked)
				this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Checked = false;
		}

		private void exportRetrievalDefinitionWithoutCredentialsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Checked)
				this.exportRetrievalDefinitionWithCredentialsRadioButton.Checked = false;
		}

		private void Control_Enter(object sender, EventArgs e)
		{
			if (sender == exportBookstoreCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportBookstores);

			else if (sender == exportOpenUrlCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportOpenUrl);

			else if (sender == exportOrderByEMailCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsOrderByEMailAddress);

			else if (sender == exportRetrievalDefinitionCheckBox
				|| sender == exportRetrievalDefinitionWithCredentialsRadioButton
				|| sender == exportRetrievalDefinitionWithoutCredentialsRadioButton
				|| sender == exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton)
				helpBox.ShowHelp(HelpContext.OptionsExportRetrievalDefinitions);

			else if (sender == exportRetrievalDefinitionIsbnCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportRetrievalDefinitionsIsbn);

			else if (sender == exportTagDefinitionCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportTagDefinitions);

			else if (sender == exportUserNameCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportUserName);

			else if (sender == exportProxyConfigurationCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsProxyConfiguration);

			else if (sender == exportCitationStyleCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportCitationStyle);

			else if (sender == exportTransformerLocationCheckBox)
				helpBox.ShowHelp(HelpContext.OptionsExportTransformerLocation);
		}

		private void expiryDateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.expiryDateTimeEditor.Enabled = this.expiryDateCheckBox.Checked;
		}

		private void exportRetrievalDefinitionWithoutCredentialsRadioButton_CheckedChanged_1(object sender, EventArgs e)
		{
			this.expiryDateCheckBox.Enabled = !exportRetrievalDefinitionWithoutCredentialsRadioButton.Checked;
		}

		private void importTreeView_MouseMove(object sender, MouseEventArgs e)
		{
			UltraTreeNode node = this.importTreeView.GetNodeFromPoint(this.importTreeView.PointToClient(new System.Drawing.Point(Cursor.Position.X, Cursor.Position.Y)));
			if (node != null)
			{
				if (node.Key == "AutoCheckForLiveUpdate")
					helpBox.ShowHelp(HelpContext.OptionsImportAutoCheckForLiveUpdate);

				else if (node.Key == "BookstoreFavorites")
					helpBox.ShowHelp(HelpContext.OptionsImportBookstores);

				else if (node.Key == "OpenUrl")
					helpBox.ShowHelp(HelpContext.OptionsImportOpenUrl);

				else if (node.Key == "OrderByEMailAddress")
					helpBox.ShowHelp(HelpContext.OptionsOrderByEMailAddress);

				else if (node.Key == "RetrievalDefinitionFavorites")
					helpBox.ShowHelp(HelpContext.OptionsImportRetrievalDefinitions);

				else if (node.Key == "IsbnFavorites")
					helpBox.ShowHelp(HelpContext.OptionsImportRetrievalDefinitionsIsbn);

				else if (node.Key == "TagDefinitionFavorites")
					helpBox.ShowHelp(HelpContext.OptionsImportTagDefinitions);

				else if (node.Key == "UserName")
					helpBox.ShowHelp(HelpContext.OptionsImportUserName);

				else if (node.Key == "ProxyConfiguration")
					helpBox.ShowHelp(HelpContext.OptionsImportProxy);

				else if (node.Key == "TransformerLocation")
					helpBox.ShowHelp(HelpContext.OptionsImportTransformerLocation);

				else if (node.Key == "CitationStyle")
					helpBox.ShowHelp(HelpContext.OptionsImportCitationStyle);
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			ControlUtility.BeginUpdate(this);
			switch (_currentPage)
			{
				// Import/Export
				case 1:
					if (this.importRadioButton.Checked)
					{
						try
						{
							importTreeView.SuspendLayout();
							helpBox.ShowHelp(HelpContext.OptionsImportSelection);
							//Load file
							_settingsDoc = new XmlDocument();
							_settingsDoc.Load(fileNameEditor.Text);

							//Add nodes to tree 
							this.importTreeView.Nodes.Clear();
							this.importTreeView.Nodes.Override.Sort = SortType.Descending;

							UltraTreeNode node;

							if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceFavorites") != null)
							{
								node = this.importTreeView.Nodes.Add("RetrievalDefinitionFavorites", Resources.Strings.OptionsImportRetrievalDefinition);
								node.Text = CommonStrings.OptionsImportExportDialog_exportRetrievalDefinitionCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceIsbnFavorites") != null)
							{
								node = this.importTreeView.Nodes.Add("IsbnFavorites", Resources.Strings.OptionsImportRetrievalDefinitionIsbn);
								node.Text = CommonStrings.OptionsImportExportDialog_exportRetrievalDefinitionIsbnCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceLocationFavorites") != null)
							{
								node = this.importTreeView.Nodes.Add("TransformerLocation", Resources.Strings.OptionsImportTransformerLocation);
								node.Text = CommonStrings.OptionsImportExportDialog_exportTransformerLocationCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/TextFileImportFavorites") != null)
							{
								node = this.importTreeView.Nodes.Add("TagDefinitionFavorites", Resources.Strings.OptionsImportTagDefinition);
								node.Text = CommonStrings.OptionsImportExportDialog_exportTagDefinitionCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/OpenUrl") != null)
							{
								node = this.importTreeView.Nodes.Add("OpenUrl", Resources.Strings.OptionsImportOpenUrl);
								node.Text = CommonStrings.OptionsImportExportDialog_exportOpenUrlCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/Bookstores") != null)
							{
								node = this.importTreeView.Nodes.Add("BookstoreFavorites", Resources.Strings.OptionsImportBookstore);
								node.Text = CommonStrings.OptionsImportExportDialog_exportBookstoreCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/BookstoreEMailAddress") != null)
							{
								node = this.importTreeView.Nodes.Add("OrderByEMailAddress", Resources.Strings.OptionsImportOrderByEMail);
								node.Text = CommonStrings.OptionsImportExportDialog_exportOrderByEMailCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/UserName") != null)
							{
								node = this.importTreeView.Nodes.Add("UserName", Resources.Strings.OptionsImportUserName);
								node.Text = CommonStrings.OptionsImportExportDialog_exportUserNameCheckBox;
								node.CheckedState = CheckState.Checked;
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/ProxyConfiguration") != null)
							{
								if (AdminSettings.DisableProxyConfiguration)
								{
									node = this.importTreeView.Nodes.Add("ProxyConfiguration", Resources.Strings.OptionsImportProxyConfigurationDisabledByAdmin);
									node.Text = CommonStrings.OptionsImportExportDialog_exportProxyConfigurationCheckBox;
									node.CheckedState = CheckState.Unchecked;
									node.Enabled = false;
								}
								else
								{
									node = this.importTreeView.Nodes.Add("ProxyConfiguration", Resources.Strings.OptionsImportProxyConfiguration);
									node.Text = CommonStrings.OptionsImportExportDialog_exportProxyConfigurationCheckBox;
									node.CheckedState = CheckState.Checked;
								}
							}
							if (_settingsDoc.SelectSingleNode("CitaviSettings/CitationStyles") != null)
							{
								node = this.importTreeView.Nodes.Add("CitationStyle", Resources.Strings.OptionsImportCitationStyle);
								node.Text = CommonStrings.OptionsImportExportDialog_exportCitationStyleCheckBox;
								node.CheckedState = CheckState.Checked;
							}

							if (this.importTreeView.Nodes.Count == 0)
							{
								MessageBox.Show(Resources.Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
							else
							{
								_currentPage = 2;

								this.nextButton.Appearance.Image = null;
								this.nextButton.Text = Resources.ControlTexts.FinishButton;
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex, string.Empty, ex.Message, null);
							_currentPage = 1;
							MessageBox.Show(Resources.Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						finally
						{
							importTreeView.ResumeLayout();
						}
					}
					else
					{
						helpBox.ShowHelp(HelpContext.OptionsExportSelection);

						_currentPage = 3;
						if (CitaviEngine.License.Permission == Licensing.LicensePermission.Default)
						{
							this.nextButton.Appearance.Image = null;
							this.nextButton.Text = Resources.ControlTexts.FinishButton;
						}
					}
					break;
				// Import Selection
				case 2:
					try
					{
						var options = new SettingsImportExportOptions();
						if (importTreeView.Nodes.Exists("BookstoreFavorites"))
							options.Bookstores = importTreeView.Nodes["BookstoreFavorites"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("IsbnFavorites"))
						{
							options.IsbnTransformerFavorites = importTreeView.Nodes["IsbnFavorites"].CheckedState == CheckState.Checked ? true : false;
							options.OnlineTransformerCredentials = true;
						}
						if (importTreeView.Nodes.Exists("OpenUrl"))
							options.OpenUrl = importTreeView.Nodes["OpenUrl"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("OrderByEMailAddress"))
							options.OrderByEMail = importTreeView.Nodes["OrderByEMailAddress"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("RetrievalDefinitionFavorites"))
						{
							options.OnlineTransformerFavorites = importTreeView.Nodes["RetrievalDefinitionFavorites"].CheckedState == CheckState.Checked ? true : false;
							options.OnlineTransformerCredentials = true;
						}
						if (importTreeView.Nodes.Exists("TagDefinitionFavorites"))
							options.ImportTransformerFavorites = importTreeView.Nodes["TagDefinitionFavorites"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("UserName"))
							options.Username = importTreeView.Nodes["UserName"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("ProxyConfiguration"))
							options.ProxyConfiguration = importTreeView.Nodes["ProxyConfiguration"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("CitationStyle"))
							options.CitationStyles = importTreeView.Nodes["CitationStyle"].CheckedState == CheckState.Checked ? true : false;
						if (importTreeView.Nodes.Exists("TransformerLocation"))
						{
							options.LocationTransformerFavorites = importTreeView.Nodes["TransformerLocation"].CheckedState == CheckState.Checked ? true : false;
							options.OnlineTransformerCredentials = true;
						}

						Program.Engine.Settings.Import(options, _settingsDoc);
						Program.Engine.Settings.SaveAsync();
						//Apply changes

						if(options.CitationStyleDefault != System.Guid.Empty)
							Project.ProjectUserSettings.CitationStyle = Project.Engine.CitationStyleManager.Get(options.CitationStyleDefault);

						MessageBox.Show(Resources.Strings.CitaviSettingsImportOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
						this.DialogResult = DialogResult.OK;
					}
					catch (Exception ex)
					{
						Log.Warning(ex, string.Empty, ex.Message, null);
						MessageBox.Show(Resources.Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					break;
				// Export Selection
				case 3:

					this.nextButton.Enabled = true;

					if (CitaviEngine.License.Permission == Licensing.LicensePermission.OnlineRequestCredentialExport)
					{
						helpBox.ShowHelp(HelpContext.OptionsExportOnlineCredentials);
						this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Enabled = true;
						this.exportRetrievalDefinitionWithCredentialsRadioButton.Enabled = true;

						this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Checked = true;
						_currentPage = 4;
					}
					else
						this.Export();
					break;
				// Export Credentials
				case 4:
					this.Export();
					break;
			}
			mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
			ControlUtility.EndUpdate(this);
		}

		private void importExportRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			fileNameEditor.Text = string.Empty;
			if(this.importRadioButton.Checked)
				this.importExportTitleLabel.Text = CommonStrings.OptionsImportExportDialog_importTitleLabel;
			else
				this.importExportTitleLabel.Text = CommonStrings.OptionsImportExportDialog_exportTitleLabel;
		}

		#endregion

		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTree.Override ultraTreeOverride1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.browseButton = new ZenlaNia.Controls.Button();
			this.fileNameEditor = new ZenlaNia.Controls.TextEditor();
			this.title1Label = new ZenlaNia.Controls.Label();
			this.importExportTitleLabel = new ZenlaNia.Controls.Label();
			this.importRadioButton = new ZenlaNia.Controls.RadioButton();
			this.exportRadioButton = new ZenlaNia.Controls.RadioButton();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.importTreeView = new ZenlaNia.Controls.CheckBoxTreeView();
			this.title4Label = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl4 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.exportCitationStyleCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportTransformerLocationCheckBox = new ZenlaNia.Controls.CheckBox();
			this.title5Label = new ZenlaNia.Controls.Label();
			this.exportRetrievalDefinitionCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportOrderByEMailCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportRetrievalDefinitionIsbnCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportProxyConfigurationCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportTagDefinitionCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportOpenUrlCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportUserNameCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportBookstoreCheckBox = new ZenlaNia.Controls.CheckBox();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.expiryDateTimeEditor = new ZenlaNia.Controls.DateTimeEditor();
			this.expiryDateCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton = new ZenlaNia.Controls.RadioButton();
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.exportRetrievalDefinitionWithCredentialsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.title6Label = new ZenlaNia.Controls.Label();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.nextButton = new ZenlaNia.Controls.ImageButton();
			this.backButton = new ZenlaNia.Controls.ImageButton();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.descriptionPageControl.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.importTreeView)).BeginInit();
			this.ultraTabPageControl4.SuspendLayout();
			this.ultraTabPageControl1.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// descriptionPageControl
			// 
			this.descriptionPageControl.Controls.Add(this.browseButton);
			this.descriptionPageControl.Controls.Add(this.fileNameEditor);
			this.descriptionPageControl.Controls.Add(this.title1Label);
			this.descriptionPageControl.Controls.Add(this.importExportTitleLabel);
			this.descriptionPageControl.Controls.Add(this.importRadioButton);
			this.descriptionPageControl.Controls.Add(this.exportRadioButton);
			this.descriptionPageControl.Location = new System.Drawing.Point(0, 0);
			this.descriptionPageControl.Name = "descriptionPageControl";
			this.descriptionPageControl.Size = new System.Drawing.Size(454, 348);
			// 
			// browseButton
			// 
			this.browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseButton.Location = new System.Drawing.Point(339, 187);
			this.browseButton.Margin = new System.Windows.Forms.Padding(6, 5, 0, 0);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(115, 23);
			this.browseButton.TabIndex = 5;
			this.browseButton.Tag = "";
			this.browseButton.Text = "Durchsuchen...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// fileNameEditor
			// 
			this.fileNameEditor.AllowCut = false;
			this.fileNameEditor.AllowPaste = false;
			this.fileNameEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fileNameEditor.BackColor = System.Drawing.SystemColors.ControlLight;
			this.fileNameEditor.Location = new System.Drawing.Point(0, 141);
			this.fileNameEditor.Multiline = true;
			this.fileNameEditor.Name = "fileNameEditor";
			this.fileNameEditor.ReadOnly = true;
			this.fileNameEditor.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.fileNameEditor.Size = new System.Drawing.Size(454, 41);
			this.fileNameEditor.TabIndex = 4;
			// 
			// title1Label
			// 
			this.title1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.title1Label.Location = new System.Drawing.Point(-4, 0);
			this.title1Label.Name = "title1Label";
			this.title1Label.Size = new System.Drawing.Size(405, 21);
			this.title1Label.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.title1Label.TabIndex = 0;
			this.title1Label.Text = "Möchten Sie Einstellungen importieren oder exportieren?";
			// 
			// importExportTitleLabel
			// 
			this.importExportTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.importExportTitleLabel.Location = new System.Drawing.Point(0, 110);
			this.importExportTitleLabel.Name = "importExportTitleLabel";
			this.importExportTitleLabel.Size = new System.Drawing.Size(291, 15);
			this.importExportTitleLabel.TabIndex = 3;
			this.importExportTitleLabel.Text = "Wählen Sie die Datei aus, die Sie importieren möchten";
			// 
			// importRadioButton
			// 
			this.importRadioButton.AutoSize = true;
			this.importRadioButton.Checked = true;
			this.importRadioButton.Location = new System.Drawing.Point(0, 31);
			this.importRadioButton.Name = "importRadioButton";
			this.importRadioButton.Size = new System.Drawing.Size(87, 19);
			this.importRadioButton.TabIndex = 1;
			this.importRadioButton.TabStop = true;
			this.importRadioButton.Text = "Importieren";
			this.importRadioButton.CheckedChanged += new System.EventHandler(this.importExportRadioButton_CheckedChanged);
			// 
			// exportRadioButton
			// 
			this.exportRadioButton.AutoSize = true;
			this.exportRadioButton.Location = new System.Drawing.Point(0, 50);
			this.exportRadioButton.Name = "exportRadioButton";
			this.exportRadioButton.Size = new System.Drawing.Size(84, 19);
			this.exportRadioButton.TabIndex = 2;
			this.exportRadioButton.Text = "Exportieren";
			this.exportRadioButton.CheckedChanged += new System.EventHandler(this.importExportRadioButton_CheckedChanged);
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.importTreeView);
			this.ultraTabPageControl2.Controls.Add(this.title4Label);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Padding = new System.Windows.Forms.Padding(0, 31, 0, 0);
			this.ultraTabPageControl2.Size = new System.Drawing.Size(454, 348);
			// 
			// importTreeView
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.BackColor2 = System.Drawing.Color.Transparent;
			this.importTreeView.Appearance = appearance2;
			this.importTreeView.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.importTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.importTreeView.Location = new System.Drawing.Point(0, 31);
			this.importTreeView.Name = "importTreeView";
			ultraTreeOverride1.ItemHeight = 24;
			ultraTreeOverride1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.Standard;
			this.importTreeView.Override = ultraTreeOverride1;
			this.importTreeView.Size = new System.Drawing.Size(454, 317);
			this.importTreeView.TabIndex = 1;
			this.importTreeView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.importTreeView_MouseMove);
			// 
			// title4Label
			// 
			this.title4Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.title4Label.Location = new System.Drawing.Point(-4, 0);
			this.title4Label.Name = "title4Label";
			this.title4Label.Size = new System.Drawing.Size(341, 21);
			this.title4Label.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.title4Label.TabIndex = 0;
			this.title4Label.Text = "Welche Einstellungen möchten Sie importieren?";
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.exportCitationStyleCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportTransformerLocationCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.title5Label);
			this.ultraTabPageControl4.Controls.Add(this.exportRetrievalDefinitionCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportOrderByEMailCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportRetrievalDefinitionIsbnCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportProxyConfigurationCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportTagDefinitionCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportOpenUrlCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportUserNameCheckBox);
			this.ultraTabPageControl4.Controls.Add(this.exportBookstoreCheckBox);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(454, 348);
			// 
			// exportCitationStyleCheckBox
			// 
			this.exportCitationStyleCheckBox.AutoSize = true;
			this.exportCitationStyleCheckBox.Checked = true;
			this.exportCitationStyleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportCitationStyleCheckBox.Location = new System.Drawing.Point(0, 220);
			this.exportCitationStyleCheckBox.Name = "exportCitationStyleCheckBox";
			this.exportCitationStyleCheckBox.Size = new System.Drawing.Size(93, 19);
			this.exportCitationStyleCheckBox.TabIndex = 14;
			this.exportCitationStyleCheckBox.Text = "Zitationsstile";
			this.exportCitationStyleCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportCitationStyleCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportTransformerLocationCheckBox
			// 
			this.exportTransformerLocationCheckBox.AutoSize = true;
			this.exportTransformerLocationCheckBox.Checked = true;
			this.exportTransformerLocationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportTransformerLocationCheckBox.Location = new System.Drawing.Point(0, 73);
			this.exportTransformerLocationCheckBox.Name = "exportTransformerLocationCheckBox";
			this.exportTransformerLocationCheckBox.Size = new System.Drawing.Size(212, 19);
			this.exportTransformerLocationCheckBox.TabIndex = 13;
			this.exportTransformerLocationCheckBox.Text = "Datenbanken für die Standortsuche";
			this.exportTransformerLocationCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportTransformerLocationCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// title5Label
			// 
			this.title5Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.title5Label.Location = new System.Drawing.Point(-4, 0);
			this.title5Label.Name = "title5Label";
			this.title5Label.Size = new System.Drawing.Size(338, 21);
			this.title5Label.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.title5Label.TabIndex = 0;
			this.title5Label.Text = "Welche Einstellungen möchten Sie exportieren?";
			// 
			// exportRetrievalDefinitionCheckBox
			// 
			this.exportRetrievalDefinitionCheckBox.AutoSize = true;
			this.exportRetrievalDefinitionCheckBox.Checked = true;
			this.exportRetrievalDefinitionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportRetrievalDefinitionCheckBox.Location = new System.Drawing.Point(0, 31);
			this.exportRetrievalDefinitionCheckBox.Name = "exportRetrievalDefinitionCheckBox";
			this.exportRetrievalDefinitionCheckBox.Size = new System.Drawing.Size(231, 19);
			this.exportRetrievalDefinitionCheckBox.TabIndex = 1;
			this.exportRetrievalDefinitionCheckBox.Text = "Datenbanken für die Online-Recherche";
			this.exportRetrievalDefinitionCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportRetrievalDefinitionCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportOrderByEMailCheckBox
			// 
			this.exportOrderByEMailCheckBox.AutoSize = true;
			this.exportOrderByEMailCheckBox.Checked = true;
			this.exportOrderByEMailCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportOrderByEMailCheckBox.Location = new System.Drawing.Point(0, 157);
			this.exportOrderByEMailCheckBox.Name = "exportOrderByEMailCheckBox";
			this.exportOrderByEMailCheckBox.Size = new System.Drawing.Size(176, 19);
			this.exportOrderByEMailCheckBox.TabIndex = 9;
			this.exportOrderByEMailCheckBox.Text = "E-Mail für Buchbestellungen";
			this.exportOrderByEMailCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportOrderByEMailCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportRetrievalDefinitionIsbnCheckBox
			// 
			this.exportRetrievalDefinitionIsbnCheckBox.AutoSize = true;
			this.exportRetrievalDefinitionIsbnCheckBox.Checked = true;
			this.exportRetrievalDefinitionIsbnCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportRetrievalDefinitionIsbnCheckBox.Location = new System.Drawing.Point(0, 52);
			this.exportRetrievalDefinitionIsbnCheckBox.Name = "exportRetrievalDefinitionIsbnCheckBox";
			this.exportRetrievalDefinitionIsbnCheckBox.Size = new System.Drawing.Size(224, 19);
			this.exportRetrievalDefinitionIsbnCheckBox.TabIndex = 5;
			this.exportRetrievalDefinitionIsbnCheckBox.Text = "Datenbanken für den ISBN-Download";
			this.exportRetrievalDefinitionIsbnCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportRetrievalDefinitionIsbnCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportProxyConfigurationCheckBox
			// 
			this.exportProxyConfigurationCheckBox.AutoSize = true;
			this.exportProxyConfigurationCheckBox.Checked = true;
			this.exportProxyConfigurationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportProxyConfigurationCheckBox.Location = new System.Drawing.Point(0, 199);
			this.exportProxyConfigurationCheckBox.Name = "exportProxyConfigurationCheckBox";
			this.exportProxyConfigurationCheckBox.Size = new System.Drawing.Size(131, 19);
			this.exportProxyConfigurationCheckBox.TabIndex = 12;
			this.exportProxyConfigurationCheckBox.Text = "Proxy-Einstellungen";
			this.exportProxyConfigurationCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportProxyConfigurationCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportTagDefinitionCheckBox
			// 
			this.exportTagDefinitionCheckBox.AutoSize = true;
			this.exportTagDefinitionCheckBox.Checked = true;
			this.exportTagDefinitionCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportTagDefinitionCheckBox.Location = new System.Drawing.Point(0, 94);
			this.exportTagDefinitionCheckBox.Name = "exportTagDefinitionCheckBox";
			this.exportTagDefinitionCheckBox.Size = new System.Drawing.Size(86, 19);
			this.exportTagDefinitionCheckBox.TabIndex = 6;
			this.exportTagDefinitionCheckBox.Text = "Importfilter";
			this.exportTagDefinitionCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportTagDefinitionCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportOpenUrlCheckBox
			// 
			this.exportOpenUrlCheckBox.AutoSize = true;
			this.exportOpenUrlCheckBox.Checked = true;
			this.exportOpenUrlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportOpenUrlCheckBox.Location = new System.Drawing.Point(0, 115);
			this.exportOpenUrlCheckBox.Name = "exportOpenUrlCheckBox";
			this.exportOpenUrlCheckBox.Size = new System.Drawing.Size(246, 19);
			this.exportOpenUrlCheckBox.TabIndex = 7;
			this.exportOpenUrlCheckBox.Text = "Einstellungen für Verfügbarkeitsrecherche";
			this.exportOpenUrlCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportOpenUrlCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportUserNameCheckBox
			// 
			this.exportUserNameCheckBox.AutoSize = true;
			this.exportUserNameCheckBox.Checked = true;
			this.exportUserNameCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportUserNameCheckBox.Location = new System.Drawing.Point(0, 178);
			this.exportUserNameCheckBox.Name = "exportUserNameCheckBox";
			this.exportUserNameCheckBox.Size = new System.Drawing.Size(102, 19);
			this.exportUserNameCheckBox.TabIndex = 10;
			this.exportUserNameCheckBox.Text = "Benutzername";
			this.exportUserNameCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportUserNameCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// exportBookstoreCheckBox
			// 
			this.exportBookstoreCheckBox.AutoSize = true;
			this.exportBookstoreCheckBox.Checked = true;
			this.exportBookstoreCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportBookstoreCheckBox.Location = new System.Drawing.Point(0, 136);
			this.exportBookstoreCheckBox.Name = "exportBookstoreCheckBox";
			this.exportBookstoreCheckBox.Size = new System.Drawing.Size(157, 19);
			this.exportBookstoreCheckBox.TabIndex = 8;
			this.exportBookstoreCheckBox.Text = "Online-Buchhandlungen";
			this.exportBookstoreCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportBookstoreCheckBox.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.expiryDateTimeEditor);
			this.ultraTabPageControl1.Controls.Add(this.expiryDateCheckBox);
			this.ultraTabPageControl1.Controls.Add(this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton);
			this.ultraTabPageControl1.Controls.Add(this.exportRetrievalDefinitionWithoutCredentialsRadioButton);
			this.ultraTabPageControl1.Controls.Add(this.exportRetrievalDefinitionWithCredentialsRadioButton);
			this.ultraTabPageControl1.Controls.Add(this.title6Label);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(454, 348);
			// 
			// expiryDateTimeEditor
			// 
			this.expiryDateTimeEditor.AllowCut = false;
			this.expiryDateTimeEditor.AllowPaste = false;
			this.expiryDateTimeEditor.AllowUndo = false;
			this.expiryDateTimeEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.expiryDateTimeEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.expiryDateTimeEditor.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.expiryDateTimeEditor.ForeColor = System.Drawing.Color.Black;
			this.expiryDateTimeEditor.Location = new System.Drawing.Point(218, 103);
			this.expiryDateTimeEditor.Name = "expiryDateTimeEditor";
			this.expiryDateTimeEditor.ReadOnly = true;
			this.expiryDateTimeEditor.SelectedDateTime = new System.DateTime(((long)(0)));
			this.expiryDateTimeEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
			this.expiryDateTimeEditor.Size = new System.Drawing.Size(161, 21);
			this.expiryDateTimeEditor.TabIndex = 10;
			this.expiryDateTimeEditor.Text = "Montag, 1. Januar 0001";
			// 
			// expiryDateCheckBox
			// 
			this.expiryDateCheckBox.AutoSize = true;
			this.expiryDateCheckBox.Location = new System.Drawing.Point(0, 104);
			this.expiryDateCheckBox.Name = "expiryDateCheckBox";
			this.expiryDateCheckBox.Size = new System.Drawing.Size(198, 19);
			this.expiryDateCheckBox.TabIndex = 9;
			this.expiryDateCheckBox.Text = "Ablaufdatum der Zugangsdaten:";
			this.expiryDateCheckBox.UseVisualStyleBackColor = true;
			this.expiryDateCheckBox.CheckedChanged += new System.EventHandler(this.expiryDateCheckBox_CheckedChanged);
			// 
			// exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton
			// 
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.AutoSize = true;
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Checked = true;
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Location = new System.Drawing.Point(0, 31);
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Name = "exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton";
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Size = new System.Drawing.Size(324, 19);
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.TabIndex = 5;
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.TabStop = true;
			this.exportRetrievalDefinitionWithCredentialsRestrictToOrganistationRadioButton.Text = "Mit Zugangsdaten (nur für Mitglieder Ihrer Organisation)";
			// 
			// exportRetrievalDefinitionWithoutCredentialsRadioButton
			// 
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.AutoSize = true;
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Location = new System.Drawing.Point(0, 69);
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Name = "exportRetrievalDefinitionWithoutCredentialsRadioButton";
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Size = new System.Drawing.Size(133, 19);
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.TabIndex = 7;
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.Text = "Ohne Zugangsdaten";
			this.exportRetrievalDefinitionWithoutCredentialsRadioButton.CheckedChanged += new System.EventHandler(this.exportRetrievalDefinitionWithoutCredentialsRadioButton_CheckedChanged_1);
			// 
			// exportRetrievalDefinitionWithCredentialsRadioButton
			// 
			this.exportRetrievalDefinitionWithCredentialsRadioButton.AutoSize = true;
			this.exportRetrievalDefinitionWithCredentialsRadioButton.Location = new System.Drawing.Point(0, 50);
			this.exportRetrievalDefinitionWithCredentialsRadioButton.Name = "exportRetrievalDefinitionWithCredentialsRadioButton";
			this.exportRetrievalDefinitionWithCredentialsRadioButton.Size = new System.Drawing.Size(238, 19);
			this.exportRetrievalDefinitionWithCredentialsRadioButton.TabIndex = 6;
			this.exportRetrievalDefinitionWithCredentialsRadioButton.Text = "Mit Zugangsdaten (ohne Beschränkung)";
			// 
			// title6Label
			// 
			this.title6Label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.title6Label.Location = new System.Drawing.Point(-4, 0);
			this.title6Label.Name = "title6Label";
			this.title6Label.Size = new System.Drawing.Size(109, 21);
			this.title6Label.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.title6Label.TabIndex = 1;
			this.title6Label.Text = "Zugangsdaten";
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(494, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 418);
			this.helpBox.TabIndex = 5;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.panel1);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(494, 418);
			this.paddingPanel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.nextButton);
			this.panel1.Controls.Add(this.backButton);
			this.panel1.Controls.Add(this.mainTabControl);
			this.panel1.Controls.Add(this.cancelledButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(20, 20);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 40);
			this.panel1.Size = new System.Drawing.Size(454, 388);
			this.panel1.TabIndex = 3;
			// 
			// nextButton
			// 
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			appearance4.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueRight;
			appearance4.ImageHAlign = Infragistics.Win.HAlign.Right;
			this.nextButton.Appearance = appearance4;
			this.nextButton.Location = new System.Drawing.Point(246, 363);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(85, 23);
			this.nextButton.TabIndex = 1;
			this.nextButton.Text = "Weiter";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			appearance5.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowBlueLeft;
			appearance5.ImageHAlign = Infragistics.Win.HAlign.Left;
			this.backButton.Appearance = appearance5;
			this.backButton.Location = new System.Drawing.Point(155, 363);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(85, 23);
			this.backButton.TabIndex = 0;
			this.backButton.Text = "Zurück";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// mainTabControl
			// 
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance6.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
			this.mainTabControl.Appearance = appearance6;
			appearance13.BackColor = System.Drawing.Color.White;
			appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.mainTabControl.ClientAreaAppearance = appearance13;
			this.mainTabControl.Controls.Add(this.sharedControlsPage);
			this.mainTabControl.Controls.Add(this.descriptionPageControl);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.Location = new System.Drawing.Point(0, 0);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.mainTabControl.Name = "mainTabControl";
			appearance14.BackColor = System.Drawing.Color.White;
			appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance14.ForeColor = System.Drawing.Color.Black;
			this.mainTabControl.SelectedTabAppearance = appearance14;
			this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
			this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.mainTabControl.Size = new System.Drawing.Size(454, 348);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			appearance7.BackColor = System.Drawing.Color.White;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.mainTabControl.TabHeaderAreaAppearance = appearance7;
			this.mainTabControl.TabIndex = 0;
			ultraTab1.Key = "StartTab";
			ultraTab1.TabPage = this.descriptionPageControl;
			ultraTab1.Text = "tab1";
			ultraTab2.Key = "ImportSelection";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = "tab3";
			ultraTab3.Key = "ExportSelection";
			ultraTab3.TabPage = this.ultraTabPageControl4;
			ultraTab3.Text = "tab5";
			ultraTab4.TabPage = this.ultraTabPageControl1;
			ultraTab4.Text = "tab2";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4});
			// 
			// sharedControlsPage
			// 
			this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.sharedControlsPage.Name = "sharedControlsPage";
			this.sharedControlsPage.Size = new System.Drawing.Size(454, 348);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(369, 363);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Abbrechen";
			// 
			// OptionsImportExportDialog
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(694, 418);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsImportExportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.descriptionPageControl.ResumeLayout(false);
			this.descriptionPageControl.PerformLayout();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.importTreeView)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.ultraTabPageControl4.PerformLayout();
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
