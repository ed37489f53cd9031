/*
 * Runs a three-page wizard that imports program settings from an organization setting stored with
 * the user's account or from a settings file given by path or URL. LoadAsync fetches the account's
 * organization settings and fills a two-level tree on page 1; if there are none, the wizard opens
 * on page 2 instead. Page 1 downloads the chosen setting's XML and page 2 loads the XML from the
 * entered location; both then call UpdateImportOptionsTree, which builds one checkbox per section
 * found in the XML and jumps to page 3. ImportAsync turns the checkboxes into
 * SettingsImportExportOptions, imports, records which organization setting was imported and saves.
 * _currentPage is shared by every handler, and the tab shown is always Tabs[_currentPage - 1].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds;
using ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator;

namespace ZenlaNia.Citavi.Shell
{
	public class OrganizationSettingsImportDialog : FormBase
	{
		#region Constructors

		#region OrganizationSettingsImportDialog(Form owner, string initialCampusContractKey, string intitialOrganizationSettingNameOrId) : base(owner)

		/// <summary>
		/// Both optional arguments are trimmed, and a null argument stays null. The name-or-id is
		/// later compared with each setting's Name and Key to preselect a node in the tree.
		/// </summary>
		internal OrganizationSettingsImportDialog(Form owner, string initialCampusContractKey = null, string intitialOrganizationSettingNameOrId = null) : base(owner)
		{
			#region Perform argument checks
			_initialCampusContractKey = initialCampusContractKey?.Trim();
			_intitialOrganizationSettingNameOrId = intitialOrganizationSettingNameOrId?.Trim();

			#endregion

			InitializeComponent();
		}

		#endregion

		#endregion

		#region Methods

		#region protected override async Task LoadAsync()

		/// <summary>
		/// Settings are fetched under a progress dialog before the tree is built. The tab control
		/// stays hidden (the designer sets Visible = false) until this has succeeded. _loaded is
		/// set even when loading fails, so that UpdateGui starts working in either case.
		/// </summary>
		protected override async Task LoadAsync()
		{
			try
			{
				// A failed fetch comes back as an empty sequence rather than an exception, which
				// UpdateOrganizationSettingsTree handles by switching to the file page.
				_organizationSettings = await GenericProgressDialog.RunTask(this, GetOrganizationSettingsAsync);

				ChangeColorScheme(ColorScheme);
				UpdateOrganizationSettingsTree();

				mainTabControl.Visible = true;
			}
			catch (Exception exception)
			{
				// Only failures in coloring or building the tree reach this point. In that case
				// the tab control stays hidden.
				MessageBox.Show(this, exception.Message);
			}

			_loaded = true;
		}

		#endregion

		#region private async Task<IEnumerable<OrganizationSetting>> GetOrganizationSettingsAsync()

		private async Task<IEnumerable<OrganizationSetting>> GetOrganizationSettingsAsync()
		{
			try
			{
				// All license tasks must finish before the account is queried for organization
				// settings.
				await CitaviEngine.LicenseManager.WhenAllLicenseTasks;

				var organizationSettings = await CitaviAccount.GetOrganizationSettingsAsync(System.Threading.CancellationToken.None);

				return organizationSettings;
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error);
				// On any failure the exception is logged and an empty sequence is returned. The
				// caller treats this exactly like an account with no organization settings.
				return Enumerable.Empty<OrganizationSetting>();
			}
		}

		#endregion

		#region protected override void ChangeColorScheme(ColorScheme colorScheme)

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// The two tree views
			importTreeView.ChangeColorScheme(colorScheme);
			organizationSettingsTree.ChangeColorScheme(colorScheme);

			// The help box on the right
			helpBox.ChangeColorScheme(colorScheme);

			// The rest
			base.ChangeColorScheme(colorScheme);
		}

		#endregion

		#region public override void Localize()

		public override void Localize()
		{
			this.LocalizeControls(backButton,cancelledButton,browseButton,nextButton,descriptionLabel, importFromUriLabel,importFromUriTitleLabel,importTitleLabel,organizationSettingsUpdateCheckBox,importAllRadioButton,importSelectOptionsRadioButton,organizationSettingsTitleLabel);

			// The owning shell form's color scheme is used when there is one; any other owner gets
			// the blue scheme.
			if (Owner is ProjectShellForm)
			{
				ColorScheme = ((ProjectShellForm)Owner).ColorScheme;
			}
			else
			{
				ColorScheme = ColorSchemes.Blue;
			}

			base.Localize();
		}

		#endregion

		#region private async Task ImportAsync()

		/// <summary>
		/// Builds the import options from page 3, applies them to _settingsDoc, records the
		/// imported organization setting and then saves. On success the OK result closes the modal
		/// dialog. On failure the error is logged and reported, and the dialog stays open on page
		/// 3.
		/// </summary>
		private async Task ImportAsync()
		{
			try
			{
				var options = new SettingsImportExportOptions();

				// With "import all" selected the tree is ignored. Otherwise each option is read
				// from the node with the matching key, and only if UpdateImportOptionsTree created
				// that node because its section exists in the XML.
				if (importAllRadioButton.Checked)
					options = SettingsImportExportOptions.All;
				else
				{
					if (importTreeView.Nodes.Exists("IsbnFavorites"))
					{
						options.IsbnTransformerFavorites = importTreeView.Nodes["IsbnFavorites"].CheckedState == CheckState.Checked;
						// Credentials are switched on whenever this node exists, whether or not it
						// is checked. The same holds for the retrieval-definition and location
						// nodes.
						options.OnlineTransformerCredentials = true;
					}

					if (importTreeView.Nodes.Exists("ExportTransformerFavorites"))
						options.ExportTransformerFavorites = importTreeView.Nodes["ExportTransformerFavorites"].CheckedState == CheckState.Checked;

					if (importTreeView.Nodes.Exists("OpenUrl"))
						options.OpenUrl = importTreeView.Nodes["OpenUrl"].CheckedState == CheckState.Checked;

					if (importTreeView.Nodes.Exists("RetrievalDefinitionFavorites"))
					{
						options.OnlineTransformerFavorites = importTreeView.Nodes["RetrievalDefinitionFavorites"].CheckedState == CheckState.Checked;
						options.OnlineTransformerCredentials = true;
					}

					if (importTreeView.Nodes.Exists("TagDefinitionFavorites"))
					{
						options.ImportTransformerFavorites = importTreeView.Nodes["TagDefinitionFavorites"].CheckedState == CheckState.Checked;
					}

					if (importTreeView.Nodes.Exists("CitationStyle"))
						options.CitationStyles = importTreeView.Nodes["CitationStyle"].CheckedState == CheckState.Checked;

					if (importTreeView.Nodes.Exists("TransformerLocation"))
					{
						options.LocationTransformerFavorites = importTreeView.Nodes["TransformerLocation"].CheckedState == CheckState.Checked;
						options.OnlineTransformerCredentials = true;
					}

					if (importTreeView.Nodes.Exists("RSSFeeds"))
						options.RSSFeeds = importTreeView.Nodes["RSSFeeds"].CheckedState == CheckState.Checked;
				}

				Program.Engine.Settings.Import(options,_settingsDoc);

				// This is null for a file or URL import, so that path records no
				// organization-setting bookkeeping.
				if (_selectedOrganizationSetting != null)
				{
					var settings = Program.Engine.Settings.General.OrganizationSettings;

					// Imports are tracked by Key. A key seen before has its stored entry updated
					// in place, so no duplicate entry is created.
					var existing = settings.Where(i => i.Key == _selectedOrganizationSetting.Key).FirstOrDefault();

					if (existing == null)
					{
						settings.Add(new OrganizationSettingImportInfo()
						{
							AccountName = _selectedOrganizationSetting.AccountName,
							AutoUpdate = organizationSettingsUpdateCheckBox.Checked,
							Key = _selectedOrganizationSetting.Key,
							Name = _selectedOrganizationSetting.Name,
							ImportOptions = options,
							UpdatedOn = _selectedOrganizationSetting.UpdatedOn
						});
					}
					else
					{
						existing.AccountName = _selectedOrganizationSetting.AccountName;
						existing.AutoUpdate = organizationSettingsUpdateCheckBox.Checked;
						existing.ImportOptions = options;
						existing.Name = _selectedOrganizationSetting.Name;
						existing.UpdatedOn = _selectedOrganizationSetting.UpdatedOn;
					}
				}

				// The save runs after both the import and the bookkeeping, so both are persisted
				// together.
				await Program.Engine.Settings.SaveAsync();

				MessageBox.Show(Strings.CitaviSettingsImportOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				DialogResult = DialogResult.OK;
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored);
				MessageBox.Show(Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		#endregion

		#region protected override void UpdateGui()

		protected override void UpdateGui()
		{
			// Skips every update until LoadAsync has finished, because the trees and
			// _organizationSettings aren't ready before then.
			if (_loaded == false) return;

			backButton.Visible = _currentPage > 1;

			// The manual path/URL link appears only on the list page.
			importFromUriLabel.Visible = _currentPage == 1;

			if (_currentPage == 1)
			{
				// Next is enabled on page 1 only for a setting node. Such a node carries an
				// OrganizationSetting in Tag and has a non-empty GarretraToken. Account group nodes
				// have no Tag.
				nextButton.Enabled = organizationSettingsTree.SelectedNodes.Count > 0 && organizationSettingsTree.SelectedNodes[0].Tag != null && !string.IsNullOrEmpty(((OrganizationSetting)organizationSettingsTree.SelectedNodes[0].Tag).GarretraToken);
				nextButton.Text = ControlTexts.NextButton;
			}
			else if (_currentPage == 2)
			{
				nextButton.Enabled = fileNameEditor.TextLength > 0;
				// On page 2, Back is offered only when there is a list page to return to.
				backButton.Visible = _organizationSettings != null && _organizationSettings.Any();
				backButton.Enabled = true;
			}
			else if (_currentPage == 3)
			{
				// Finish needs at least one checked node. This is independent of which radio
				// button is selected.
				nextButton.Enabled = importTreeView.CheckedNodes.Count > 0;
				backButton.Enabled = true;
			}

			base.UpdateGui();
		}

		#endregion

		#region private void UpdateImportOptionsTree()

		/// <summary>
		/// Fills the option tree from _settingsDoc, which must already be loaded. On success it
		/// sets _currentPage to 3, and the caller then shows that tab. Errors are caught here,
		/// logged and reported, and _currentPage is reset to 1; they are not rethrown to the
		/// caller.
		/// </summary>
		private void UpdateImportOptionsTree()
		{
			try
			{
				importTreeView.SuspendLayout();

				helpBox.ShowHelp(HelpContext.OrganizationSettingsImport);
				importTreeView.Nodes.Clear();
				// Sibling nodes are shown in descending sort order, so the order of the Add calls
				// below does not fix the order on screen.
				importTreeView.Nodes.Override.Sort = SortType.Descending;

				UltraTreeNode node;

				// When this organization setting was imported before, its stored AutoUpdate flag
				// and options prefill the page. With no selected setting, the key compared is
				// null.
				var existing = Program.Engine.Settings.General.OrganizationSettings.Where(i => i.Key == _selectedOrganizationSetting?.Key).FirstOrDefault();

				if (existing != null)
				{
					organizationSettingsUpdateCheckBox.Visible = true;
					organizationSettingsUpdateCheckBox.Checked = existing.AutoUpdate;
				}
				else if (_organizationSettings == null || !_organizationSettings.Any())
				{
					organizationSettingsUpdateCheckBox.Visible = false;
					importPanel.Height += importPanel.Location.Y - organizationSettingsUpdateCheckBox.Location.Y;
					importPanel.Location = organizationSettingsUpdateCheckBox.Location;
				}

				// Without stored options, All is used, so every section found in the XML starts
				// out checked.
				var options = existing?.ImportOptions;
				if (options == null)
					options = SettingsImportExportOptions.All;

				// A node is added only when its section element exists under CitaviSettings.
				// ImportAsync therefore never reads an option whose section is absent.
				if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceFavorites") != null)
				{
					node = importTreeView.Nodes.Add("RetrievalDefinitionFavorites", Strings.OptionsImportRetrievalDefinition);
					node.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionCheckBox;
					node.CheckedState = options.OnlineTransformerFavorites ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceIsbnFavorites") != null)
				{
					node = importTreeView.Nodes.Add("IsbnFavorites", Strings.OptionsImportRetrievalDefinitionIsbn);
					node.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionIsbnCheckBox;
					node.CheckedState = options.IsbnTransformerFavorites ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/OnlineDataSourceLocationFavorites") != null)
				{
					node = importTreeView.Nodes.Add("TransformerLocation", Strings.OptionsImportTransformerLocation);
					node.Text = ControlTexts.OptionsImportExportDialog_exportTransformerLocationCheckBox;
					node.CheckedState = CheckState.Checked;
					node.CheckedState = options.LocationTransformerFavorites ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/TextFileImportFavorites") != null)
				{
					node = importTreeView.Nodes.Add("TagDefinitionFavorites", Strings.OptionsImportTagDefinition);
					node.Text = ControlTexts.OptionsImportExportDialog_exportTagDefinitionCheckBox;
					node.CheckedState = CheckState.Checked;
					node.CheckedState = options.ImportTransformerFavorites ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/OpenUrl") != null)
				{
					node = importTreeView.Nodes.Add("OpenUrl", Strings.OptionsImportOpenUrl);
					node.Text = ControlTexts.OptionsImportExportDialog_exportOpenUrlCheckBox;
					node.CheckedState = CheckState.Checked;
					node.CheckedState = options.OpenUrl ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/ExportFavorites") != null)
				{
					node = importTreeView.Nodes.Add("ExportTransformerFavorites", Strings.OptionsImportExportTransformerFavorites);
					node.Text = ControlTexts.OptionsImportExportDialog_exportTransformerFavoritesCheckBox;
					node.CheckedState = CheckState.Checked;
					node.CheckedState = options.ExportTransformerFavorites ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/RSSFeeds") != null)
				{
					node = importTreeView.Nodes.Add("RSSFeeds");
					node.Text = ControlTexts.OrganizationSettingsAdminDialog_exportRSSFeedsCheckBox;
					node.CheckedState = options.RSSFeeds ? CheckState.Checked : CheckState.Unchecked;
				}

				if (_settingsDoc.SelectSingleNode("CitaviSettings/CitationStyles") != null)
				{
					node = importTreeView.Nodes.Add("CitationStyle", Strings.OptionsImportCitationStyle);
					node.Text = ControlTexts.OptionsImportExportDialog_exportCitationStyleCheckBox;
					node.CheckedState = options.CitationStyles ? CheckState.Checked : CheckState.Unchecked;
				}

				// Stored options that differ from All preselect "select options", which also makes
				// the tree visible through the radio button's CheckedChanged handler.
				if (options != SettingsImportExportOptions.All)
				{
					importSelectOptionsRadioButton.Checked = true;
				}
				else
				{
					importAllRadioButton.Checked = true;
				}

				// An XML document with none of the known sections produces only a failure message.
				// _currentPage is left unchanged, so the wizard stays on its current page.
				if (importTreeView.Nodes.Count == 0)
				{
					MessageBox.Show(Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// Wechsel direkt zu Slide drei anstatt auf Slide drei warten zu müssen
					_currentPage = 3;
					// The image is cleared so that the button shows only the Finish text on page
					// 3.
					nextButton.Appearance.Image = null;
					nextButton.Text = ControlTexts.FinishButton;
				}
			}
			catch (Exception ignored)
			{
				Telemetry.TrackException(ignored);
				_currentPage = 1;
				MessageBox.Show(Strings.CitaviSettingsNotOK, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				importTreeView.ResumeLayout();
			}
		}

		#endregion

		#region private void UpdateOrganizationSettingsTree()

		/// <summary>
		/// Builds one bold node per non-empty account name, with that account's settings as child
		/// nodes whose Tag holds the OrganizationSetting. The first match for the initial
		/// name-or-id is selected; otherwise the first setting of the first group is selected. With
		/// no settings it switches to page 2.
		/// </summary>
		private void UpdateOrganizationSettingsTree()
		{
			organizationSettingsTree.Nodes.Clear();
			// A zero size removes the expansion indicators, and ExpandAll below keeps every group
			// open.
			organizationSettingsTree.ExpansionIndicatorSize = new Size(0, 0);

            if (_organizationSettings != null && _organizationSettings.Any())
            {
                UltraTreeNode selectedNode = null;

                foreach (var group in _organizationSettings.GroupBy(i => i.AccountName))
                {
                    // Settings with an empty or null account name are not shown at all.
                    if (String.IsNullOrEmpty(group.Key))
                        continue;

                    // First level item
                    var firstLevel = organizationSettingsTree.Nodes.Add(group.Key);

                    // Overrides for accessbility
                    firstLevel.Override.ActiveNodeAppearance = null;
                    //Customized accessibility for font weight
                    firstLevel.Override.NodeAppearance.FontData.Bold = DefaultableBoolean.True;
                    firstLevel.Override.ReserveImageSpace = DefaultableBoolean.False;

                    //Second level item
                    foreach (var setting in group)
                    {
                        // The setting's Key becomes the node key and its Name becomes the text.
                        var secondLevel = firstLevel.Nodes.Add(setting.Key, setting.Name);
                        secondLevel.Override.ReserveImageSpace = DefaultableBoolean.True;
                        secondLevel.LeftImagesAlignment = VAlign.Top;
                        secondLevel.Override.ReserveImageSpace = DefaultableBoolean.True;
                        // The group node's Key is overwritten for each child, so it ends up as the
                        // CampusContractKey of the group's last setting.
                        firstLevel.Key = setting.CampusContractKey;

                        // Select node if has been selected on new computer
                        if (setting.Name == _intitialOrganizationSettingNameOrId || setting.Key == _intitialOrganizationSettingNameOrId)
                        {
                            selectedNode = secondLevel;
                        }

                        // Check if settings results from an import and is a new version
                        var importInfo = Program.Engine.Settings.General.OrganizationSettings.FirstOrDefault(i => i.Key == setting.Key);

                        if (importInfo != null)
                        {
                            // Update is available
                            if (importInfo.UpdatedOn < setting.UpdatedOn)
                            {
                                secondLevel.LeftImages.Add(Properties.Resources.ThoughtTextOn);
                                secondLevel.Text += " " + ControlTexts.OrganizationSettingsImportDialog_UpdateAvailabled;
                            }
                            else
                            {
                                secondLevel.LeftImages.Add(Properties.Resources.Okay);
                                secondLevel.Text += " " + ControlTexts.OrganizationSettingsImportDialog_NoUpdateAvailabled;
                            }
                        }

                        // The Tag is what UpdateGui, nextButton_Click and AfterSelect read to tell
                        // setting nodes from group nodes.
                        secondLevel.Tag = setting;
                    }

                    // This runs after each group. Until a match turns up, the first setting of the
                    // first group is selected.
                    if (selectedNode != null)
                    {
                        selectedNode.Selected = true;
                        organizationSettingsTree.ActiveNode = selectedNode;
                    }
                    else
                    {
                        organizationSettingsTree.Nodes[0].Nodes[0].Selected = true;
                        organizationSettingsTree.ActiveNode = organizationSettingsTree.Nodes[0].Nodes[0];
                    }

                    organizationSettingsTree.ExpandAll();
                }

                helpBox.ShowHelp(HelpContext.OrganizationSettingsBrowser);
            }
            else
            {
                // No organization settings: the wizard opens directly on the file/URL page.
                _currentPage = 2;
                mainTabControl.SelectedTab = mainTabControl.Tabs[1];
                helpBox.ShowHelp(HelpContext.OrganizationSettingsImportFromFile);
            }
		}

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Marks the form as asynchronously loaded; LoadAsync fills the tree and reveals the tab
		/// control.
		/// </summary>
		protected override bool IsLoadedAsynchronously => true;

		#endregion

		#region Fields

		/// <summary>
		/// Runs from 1 to 3 and selects the tab shown: 1 is the organization list, 2 is the
		/// file/URL entry and 3 is the import selection.
		/// </summary>
		private int _currentPage = 1; // Slide 1 - 3
		private string _initialCampusContractKey = null;
		private string _intitialOrganizationSettingNameOrId = null;

		private bool _loaded = false;
		/// <summary>
		/// Set by the download on page 1 or by the file load on page 2, and read by
		/// UpdateImportOptionsTree and ImportAsync.
		/// </summary>
		private XmlDocument _settingsDoc = null;

		private IEnumerable<OrganizationSetting> _organizationSettings = null;
		/// <summary>
		/// Non-null only after the page 1 path; the file path clears it to null after building the
		/// tree.
		/// </summary>
		private OrganizationSetting _selectedOrganizationSetting = null;

		#endregion

		#region Event-handler

		#region private void backButton_Click(object sender, EventArgs e)

		/// <summary>
		/// After an organization download, Back always returns to the list. Otherwise it goes to
		/// the list from page 2 when there are settings, and to page 2 in every other case.
		/// BeginUpdate/EndUpdate bracket the page switch.
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.BeginUpdate();

				helpBox.ShowHelp(HelpContext.OrganizationSettingsBrowser);
				nextButton.Text = ControlTexts.NextButton;

				if (_selectedOrganizationSetting != null)
				{
					helpBox.ShowHelp(HelpContext.OrganizationSettingsBrowser);
					_currentPage = 1;
				}
				else if (_currentPage == 2 && _organizationSettings != null && _organizationSettings.Any())
				{
					helpBox.ShowHelp(HelpContext.OrganizationSettingsBrowser);
					_currentPage = 1;
				}
				else
				{
					helpBox.ShowHelp(HelpContext.OrganizationSettingsImportFromFile);
					_currentPage = 2;
				}

				mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
			}
			finally
			{
				this.EndUpdate();
			}
		}

		#endregion

		#region private void browseButton_Click(object sender, EventArgs e)

		private void browseButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Only a chosen file fills the editor; cancelling leaves the typed text untouched.
				using (OpenFileDialog fileDialog = new OpenFileDialog())
				{
					fileDialog.Filter = FileDialogFilters.CitaviSettings;
					fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

					if (fileDialog.ShowDialog(this) == DialogResult.OK)
					{
						fileNameEditor.Text = fileDialog.FileName;
					}
				}
			}
			finally
			{
				Refresh();
			}
		}

		#endregion

		#region private void control_Enter(object sender, EventArgs e)

		private void control_Enter(object sender, EventArgs e)
		{
			// The auto-update checkbox has its own help topic. Both radio buttons share the
			// general import topic.
			if (sender == organizationSettingsUpdateCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAutoUpdate);
			}
			else
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsImport);
			}
		}

		#endregion

		#region private void importTreeView_MouseEnterElement(object sender, UIElementEventArgs e)

		/// <summary>
		/// Maps the hovered node's key to a help topic. Elements that aren't tree nodes, and keys
		/// without a branch, leave the help box unchanged.
		/// </summary>
		private void importTreeView_MouseEnterElement(object sender, UIElementEventArgs e)
		{
			if (e.Element == null)
				return;

			if (e.Element.SelectableItem == null)
				return;

			var node = e.Element.SelectableItem as UltraTreeNode;

			if (node == null)
				return;

			if (node.Key == "AutoCheckForLiveUpdate")
				helpBox.ShowHelp(HelpContext.OptionsAutoCheckForLiveUpdate);
			else if (node.Key == "OpenUrl")
				helpBox.ShowHelp(HelpContext.OptionsOpenUrlBaseUrl);
			else if (node.Key == "RetrievalDefinitionFavorites")
				helpBox.ShowHelp(HelpContext.OptionsImportRetrievalDefinitions);
			else if (node.Key == "IsbnFavorites")
				helpBox.ShowHelp(HelpContext.OptionsTransformerIsbn);
			else if (node.Key == "TagDefinitionFavorites")
				helpBox.ShowHelp(HelpContext.OptionsImportTagDefinitions);
			else if (node.Key == "UserName")
				helpBox.ShowHelp(HelpContext.OptionsUserName);
			else if (node.Key == "ProxyConfiguration")
				helpBox.ShowHelp(HelpContext.OptionsProxyConfiguration);
			else if (node.Key == "TransformerLocation")
				helpBox.ShowHelp(HelpContext.OptionsTransformerLocation);
			else if (node.Key == "CitationStyle")
				helpBox.ShowHelp(HelpContext.OptionsImportCitationStyle);
			else if (node.Key == "RSSFeeds")
				helpBox.ShowHelp(HelpContext.OptionsRssFeeds);
		}

		#endregion

		#region private void importSelectOptionRadioButton_CheckedChanged(object sender, EventArgs e)

		private void importSelectOptionRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// The checkbox tree is visible only in "select options" mode and starts hidden in the
			// designer.
			importTreeView.Visible = importSelectOptionsRadioButton.Checked;
		}

		#endregion

		#region private void importFromUriLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)

		private void importFromUriLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Switches straight to the file/URL page without changing the selected organization
			// setting.
			_currentPage = 2;
			mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
		}

		#endregion

		#region private async void nextButton_Click(object sender, EventArgs e)

		/// <summary>
		/// Also handles double-clicks on the organization tree, so a double-click acts like Next on
		/// whatever page is current. The early returns skip the tab switch, but EndUpdate in
		/// finally still runs.
		/// </summary>
		private async void nextButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.BeginUpdate();

				switch (_currentPage)
				{
					case 1: //select organization option

						if (organizationSettingsTree.SelectedNodes.Count == 0)
							return;

						try
						{
							_selectedOrganizationSetting = (OrganizationSetting)organizationSettingsTree.SelectedNodes[0].Tag;
							// The download result replaces _settingsDoc before the option tree is
							// rebuilt from it.
							_settingsDoc = await _selectedOrganizationSetting.DownloadAsync();

							UpdateImportOptionsTree();
						}
						catch (Exception ignored)
						{
							Telemetry.TrackException(ignored);
							// A download failure keeps the wizard on the list page.
							_currentPage = 1;
							MessageBox.Show(Strings.CitaviSettingsNotOK, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}

						break;

					case 2: // import from uri
						Uri uriResult;
						// Local paths such as C:\settings.xml also parse as absolute file URIs. A
						// relative path makes Next do nothing.
						if (!Uri.TryCreate(fileNameEditor.Text, UriKind.Absolute, out uriResult))
						{
							return;
						}

						try
						{
							_settingsDoc = new XmlDocument();
							// With XmlResolver set to null, external resources referenced by the
							// document are not resolved while loading.
							_settingsDoc.XmlResolver = null;
							_settingsDoc.Load(fileNameEditor.Text); 

							UpdateImportOptionsTree();

							// A file import cannot auto-update, so the checkbox is cleared and
							// locked.
							organizationSettingsUpdateCheckBox.Checked = false;
							organizationSettingsUpdateCheckBox.Enabled = false;
							_selectedOrganizationSetting = null;

						}
						catch (Exception ignored)
						{
							Telemetry.TrackException(ignored);
							_currentPage = 2;
							MessageBox.Show(Strings.CitaviSettingsNotOK, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}

						break;

					case 3: // import

						await ImportAsync();

						break;
				}

				// UpdateImportOptionsTree or a catch block has already set _currentPage; this
				// shows the matching tab.
				mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
			}
			finally
			{
				this.EndUpdate();
			}
		}

		#endregion

		#region private void organizationSettingsTree_AfterSelect(object sender, SelectEventArgs e)

		private void organizationSettingsTree_AfterSelect(object sender, SelectEventArgs e)
		{
			// Group nodes carry no Tag, so selecting one, or clearing the selection, empties the
			// description box.
			if (e.NewSelections == null || e.NewSelections.Count == 0 || e.NewSelections[0].Tag == null)
				organizationSettingDescriptionTextEditor.Clear();
			else
			{
				organizationSettingDescriptionTextEditor.Text = ((OrganizationSetting)e.NewSelections[0].Tag).Description;
			}
		}

		#endregion

		#region private void organizationSettingsTree_BeforeSelect(object sender, BeforeSelectEventArgs e)

		private void organizationSettingsTree_BeforeSelect(object sender, BeforeSelectEventArgs e)
		{
			if (e.NewSelections == null || e.NewSelections.Count == 0)
				return;

			// Top-level account nodes cannot be selected, and the active node is kept on the
			// current selection.
			e.Cancel = e.NewSelections[0].IsRootLevelNode;

			if (e.Cancel)
			{
				organizationSettingsTree.ActiveNode = organizationSettingsTree.SelectedNodes[0];
			}
		}

		#endregion

		#endregion

        /// <summary>
        /// KeyPreview is on, so the form sees keys before its child controls do. Ctrl+F12 sends
        /// "Info" to the help box and Ctrl+Shift+F12 sends "Edit". Keys already handled elsewhere
        /// pass straight to the base class.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
            }
            else
            {
               switch (e.KeyCode)
                {
                    case Keys.F12:
                        {
                            if (e.Control && !e.Shift)
                            {
                                e.Handled = true;
                                helpBox?.PerformCommand("Info", null);
                            }
                            else if (e.Control && e.Shift)
                            {
                                e.Handled = true;
                                helpBox?.PerformCommand("Edit", null);
                            }
                            break;
                        }
                }

                base.OnKeyDown(e);
            }
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Docked on the right; the pages and handlers of this form show their context help through
		/// it.
		/// </summary>
		private CitaviHelpBox helpBox;
		private Panel paddingPanel;
		/// <summary>
		/// Wizard-style tab control whose tab index is _currentPage minus one: Campus list,
		/// file/URL entry and import selection.
		/// </summary>
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
		private ZenlaNia.Controls.Label importFromUriTitleLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private ZenlaNia.Controls.Label importTitleLabel;
		/// <summary>
		/// Checkbox tree whose node keys are read back by ImportAsync and matched to help topics on
		/// hover.
		/// </summary>
		private ZenlaNia.Controls.CheckBoxTreeView importTreeView;
		private ZenlaNia.Controls.Button browseButton;
		/// <summary>
		/// Holds the path or URL for page 2. Its length enables Next, and nextButton_Click parses
		/// its text as an absolute Uri.
		/// </summary>
		private ZenlaNia.Controls.TextEditor fileNameEditor;
		private Panel panel1;
		private ZenlaNia.Controls.Button cancelledButton;
		/// <summary>
		/// Serves as Next on pages 1 and 2 and becomes Finish once UpdateImportOptionsTree reaches
		/// page 3.
		/// </summary>
		private ZenlaNia.Controls.ImageButton nextButton;
		private ZenlaNia.Controls.ImageButton backButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private ZenlaNia.Controls.Label importFromUriLabel;
		private ZenlaNia.Controls.TextEditor organizationSettingDescriptionTextEditor;
		private ZenlaNia.Controls.Label organizationSettingsTitleLabel;
		/// <summary>
		/// Two-level tree of account groups and settings; BeforeSelect keeps the group nodes from
		/// being selected.
		/// </summary>
		private ZenlaNia.Controls.Tree organizationSettingsTree;
		private ZenlaNia.Controls.RadioButton importSelectOptionsRadioButton;
		private ZenlaNia.Controls.RadioButton importAllRadioButton;
		private ZenlaNia.Controls.CheckBox organizationSettingsUpdateCheckBox;
		private ZenlaNia.Controls.Label descriptionLabel;
		/// <summary>
		/// Moved and stretched by UpdateImportOptionsTree when the auto-update checkbox is hidden.
		/// </summary>
		private Panel importPanel;

		/// <summary>
		/// Builds the three tab pages and the button bar, and wires all event handlers, including
		/// tree double-click to nextButton_Click. The design-time tree nodes added here are removed
		/// by Nodes.Clear in UpdateOrganizationSettingsTree and UpdateImportOptionsTree.
		/// </summary>
		private void InitializeComponent()
		{
			UltraTreeNode organizationTreeNode1 = new UltraTreeNode();
			UltraTreeNode organizationTreeNode2 = new UltraTreeNode();
			UltraTreeNode organizationTreeNode3 = new UltraTreeNode();
			Infragistics.Win.UltraWinTree.Override organizationSettingsTreeOverride = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance importTreeViewAppearance = new Infragistics.Win.Appearance();
			UltraTreeNode importTreeNode1 = new UltraTreeNode();
			UltraTreeNode importTreeNode2 = new UltraTreeNode();
			UltraTreeNode importTreeNode3 = new UltraTreeNode();
			Infragistics.Win.UltraWinTree.Override importTreeViewOverride = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.Appearance mainTabControlAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance clientAreaAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance selectedTabAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance tabHeaderAreaAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab campusTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab startTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab importSelectionTab = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.descriptionLabel = new ZenlaNia.Controls.Label();
			this.organizationSettingDescriptionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.organizationSettingsTitleLabel = new ZenlaNia.Controls.Label();
			this.organizationSettingsTree = new ZenlaNia.Controls.Tree();
			this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.browseButton = new ZenlaNia.Controls.Button();
			this.fileNameEditor = new ZenlaNia.Controls.TextEditor();
			this.importFromUriTitleLabel = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.importPanel = new Panel();
			this.importAllRadioButton = new ZenlaNia.Controls.RadioButton();
			this.importSelectOptionsRadioButton = new ZenlaNia.Controls.RadioButton();
			this.importTreeView = new ZenlaNia.Controls.CheckBoxTreeView();
			this.organizationSettingsUpdateCheckBox = new ZenlaNia.Controls.CheckBox();
			this.importTitleLabel = new ZenlaNia.Controls.Label();
			this.paddingPanel = new Panel();
			this.panel1 = new Panel();
			this.importFromUriLabel = new ZenlaNia.Controls.Label();
			this.nextButton = new ZenlaNia.Controls.ImageButton();
			this.backButton = new ZenlaNia.Controls.ImageButton();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.helpBox = new CitaviHelpBox();
			this.ultraTabPageControl1.SuspendLayout();
			((ISupportInitialize)this.organizationSettingsTree).BeginInit();
			this.descriptionPageControl.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			this.importPanel.SuspendLayout();
			((ISupportInitialize)this.importTreeView).BeginInit();
			this.paddingPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			((ISupportInitialize)this.mainTabControl).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.descriptionLabel);
			this.ultraTabPageControl1.Controls.Add(this.organizationSettingDescriptionTextEditor);
			this.ultraTabPageControl1.Controls.Add(this.organizationSettingsTitleLabel);
			this.ultraTabPageControl1.Controls.Add(this.organizationSettingsTree);
			this.ultraTabPageControl1.Location = new Point(0, 0);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new Size(454, 380);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.descriptionLabel.Location = new Point(-3, 232);
			this.descriptionLabel.Margin = new Padding(0);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new Size(82, 15);
			this.descriptionLabel.TabIndex = 3;
			this.descriptionLabel.Text = "Beschreibung:";
			// 
			// organizationSettingDescriptionTextEditor
			// 
			this.organizationSettingDescriptionTextEditor.AllowCut = false;
			this.organizationSettingDescriptionTextEditor.AllowPaste = false;
			this.organizationSettingDescriptionTextEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.organizationSettingDescriptionTextEditor.Location = new Point(0, 257);
			this.organizationSettingDescriptionTextEditor.Margin = new Padding(0, 10, 0, 0);
			this.organizationSettingDescriptionTextEditor.Multiline = true;
			this.organizationSettingDescriptionTextEditor.Name = "organizationSettingDescriptionTextEditor";
			this.organizationSettingDescriptionTextEditor.ReadOnly = true;
			this.organizationSettingDescriptionTextEditor.Size = new Size(454, 123);
			this.organizationSettingDescriptionTextEditor.TabIndex = 2;
			// 
			// organizationSettingsTitleLabel
			// 
			this.organizationSettingsTitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.organizationSettingsTitleLabel.Location = new Point(-4, 0);
			this.organizationSettingsTitleLabel.Margin = new Padding(0);
			this.organizationSettingsTitleLabel.Name = "organizationSettingsTitleLabel";
			this.organizationSettingsTitleLabel.Size = new Size(290, 19);
			this.organizationSettingsTitleLabel.Style = LabelStyle.Title;
			this.organizationSettingsTitleLabel.TabIndex = 1;
			this.organizationSettingsTitleLabel.Text = "Sie haben Zugang zu folgenden Einstellungen:";
			// 
			// organizationSettingsTree
			// 
			this.organizationSettingsTree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.organizationSettingsTree.BorderStyle = UIElementBorderStyle.None;
			this.organizationSettingsTree.ColumnSettings.BorderStyleCell = UIElementBorderStyle.None;
			this.organizationSettingsTree.DrawsFocusRect = DefaultableBoolean.False;
			this.organizationSettingsTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.organizationSettingsTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.organizationSettingsTree.ExpansionIndicatorPadding = 0;
			this.organizationSettingsTree.ExpansionIndicatorSize = new Size(16, 16);
			this.organizationSettingsTree.FullRowSelect = true;
			this.organizationSettingsTree.HideSelection = false;
			this.organizationSettingsTree.ImageTransparentColor = Color.Transparent;
			this.organizationSettingsTree.Indent = 0;
			this.organizationSettingsTree.Location = new Point(-1, 39);
			this.organizationSettingsTree.Margin = new Padding(3, 20, 3, 3);
			this.organizationSettingsTree.Name = "organizationSettingsTree";
			this.organizationSettingsTree.NodeConnectorColor = SystemColors.ControlDark;
			this.organizationSettingsTree.NodeConnectorStyle = NodeConnectorStyle.None;
			organizationTreeNode2.LeftImages.Add(Properties.Resources.Okay);
			organizationTreeNode2.Text = "Node0";
			organizationTreeNode3.Text = "Node1";
			organizationTreeNode1.Nodes.AddRange(new UltraTreeNode[] { organizationTreeNode2, organizationTreeNode3 });
			organizationTreeNode1.Text = "Node0";
			this.organizationSettingsTree.Nodes.AddRange(new UltraTreeNode[] { organizationTreeNode1 });
			organizationSettingsTreeOverride.BorderStyleNode = UIElementBorderStyle.None;
			organizationSettingsTreeOverride.ImageSize = new Size(16, 16);
			organizationSettingsTreeOverride.NodeDoubleClickAction = NodeDoubleClickAction.ToggleExpansion;
			organizationSettingsTreeOverride.NodeSpacingBefore = 5;
			organizationSettingsTreeOverride.ReserveImageSpace = DefaultableBoolean.True;
			organizationSettingsTreeOverride.ShowExpansionIndicator = ShowExpansionIndicator.Never;
			organizationSettingsTreeOverride.Sort = SortType.None;
			this.organizationSettingsTree.Override = organizationSettingsTreeOverride;
			this.organizationSettingsTree.Scrollable = Scrollbar.ShowVertical;
			this.organizationSettingsTree.ScrollBounds = ScrollBounds.ScrollToLastItem;
			this.organizationSettingsTree.ShowLines = false;
			this.organizationSettingsTree.Size = new Size(454, 182);
			this.organizationSettingsTree.TabIndex = 0;
			this.organizationSettingsTree.AfterSelect += new AfterNodeSelectEventHandler(this.organizationSettingsTree_AfterSelect);
			this.organizationSettingsTree.BeforeSelect += new BeforeNodeSelectEventHandler(this.organizationSettingsTree_BeforeSelect);
			this.organizationSettingsTree.DoubleClick += new EventHandler(this.nextButton_Click);
			// 
			// descriptionPageControl
			// 
			this.descriptionPageControl.Controls.Add(this.browseButton);
			this.descriptionPageControl.Controls.Add(this.fileNameEditor);
			this.descriptionPageControl.Controls.Add(this.importFromUriTitleLabel);
			this.descriptionPageControl.Location = new Point(-10000, -10000);
			this.descriptionPageControl.Name = "descriptionPageControl";
			this.descriptionPageControl.Size = new Size(454, 380);
			// 
			// browseButton
			// 
			this.browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.browseButton.Location = new Point(339, 65);
			this.browseButton.Margin = new Padding(6, 5, 0, 0);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new Size(115, 23);
			this.browseButton.TabIndex = 5;
			this.browseButton.Tag = "";
			this.browseButton.Text = "Durchsuchen...";
			this.browseButton.Click += new EventHandler(this.browseButton_Click);
			// 
			// fileNameEditor
			// 
			this.fileNameEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.fileNameEditor.Location = new Point(0, 39);
			this.fileNameEditor.Margin = new Padding(0, 20, 0, 0);
			this.fileNameEditor.Name = "fileNameEditor";
			this.fileNameEditor.Size = new Size(454, 21);
			this.fileNameEditor.TabIndex = 4;
			// 
			// importFromUriTitleLabel
			// 
			this.importFromUriTitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.importFromUriTitleLabel.Location = new Point(-4, 0);
			this.importFromUriTitleLabel.Margin = new Padding(0);
			this.importFromUriTitleLabel.Name = "importFromUriTitleLabel";
			this.importFromUriTitleLabel.Size = new Size(385, 19);
			this.importFromUriTitleLabel.Style = LabelStyle.Title;
			this.importFromUriTitleLabel.TabIndex = 0;
			this.importFromUriTitleLabel.Text = "Aus welcher Datei möchten Sie die Einstellungen importieren?";
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.importPanel);
			this.ultraTabPageControl2.Controls.Add(this.organizationSettingsUpdateCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.importTitleLabel);
			this.ultraTabPageControl2.Location = new Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Padding = new Padding(0, 31, 0, 0);
			this.ultraTabPageControl2.Size = new Size(454, 380);
			// 
			// importPanel
			// 
			this.importPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.importPanel.Controls.Add(this.importAllRadioButton);
			this.importPanel.Controls.Add(this.importSelectOptionsRadioButton);
			this.importPanel.Controls.Add(this.importTreeView);
			this.importPanel.Location = new Point(-3, 69);
			this.importPanel.Margin = new Padding(0, 10, 0, 0);
			this.importPanel.Name = "importPanel";
			this.importPanel.Size = new Size(457, 308);
			this.importPanel.TabIndex = 5;
			// 
			// importAllRadioButton
			// 
			this.importAllRadioButton.AutoSize = true;
			this.importAllRadioButton.Checked = true;
			this.importAllRadioButton.Location = new Point(3, 0);
			this.importAllRadioButton.Margin = new Padding(0, 10, 0, 0);
			this.importAllRadioButton.Name = "importAllRadioButton";
			this.importAllRadioButton.Size = new Size(184, 19);
			this.importAllRadioButton.TabIndex = 3;
			this.importAllRadioButton.TabStop = true;
			this.importAllRadioButton.Text = "Alle Einstellungen importieren";
			this.importAllRadioButton.UseVisualStyleBackColor = true;
			this.importAllRadioButton.Enter += new EventHandler(this.control_Enter);
			this.importAllRadioButton.MouseEnter += new EventHandler(this.control_Enter);
			// 
			// importSelectOptionsRadioButton
			// 
			this.importSelectOptionsRadioButton.AutoSize = true;
			this.importSelectOptionsRadioButton.Location = new Point(3, 24);
			this.importSelectOptionsRadioButton.Margin = new Padding(0, 5, 0, 0);
			this.importSelectOptionsRadioButton.Name = "importSelectOptionsRadioButton";
			this.importSelectOptionsRadioButton.Size = new Size(155, 19);
			this.importSelectOptionsRadioButton.TabIndex = 4;
			this.importSelectOptionsRadioButton.Text = "Einstellungen auswählen";
			this.importSelectOptionsRadioButton.UseVisualStyleBackColor = true;
			this.importSelectOptionsRadioButton.CheckedChanged += new EventHandler(this.importSelectOptionRadioButton_CheckedChanged);
			this.importSelectOptionsRadioButton.Enter += new EventHandler(this.control_Enter);
			this.importSelectOptionsRadioButton.MouseEnter += new EventHandler(this.control_Enter);
			// 
			// importTreeView
			// 
			this.importTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			importTreeViewAppearance.BackColor = Color.Transparent;
			importTreeViewAppearance.BackColor2 = Color.Transparent;
			this.importTreeView.Appearance = importTreeViewAppearance;
			this.importTreeView.BorderStyle = UIElementBorderStyle.None;
			this.importTreeView.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.importTreeView.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.importTreeView.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.importTreeView.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.importTreeView.ExpansionIndicatorSize = new Size(16, 16);
			this.importTreeView.ImageTransparentColor = Color.Transparent;
			this.importTreeView.Indent = 5;
			this.importTreeView.Location = new Point(20, 50);
			this.importTreeView.Margin = new Padding(3, 10, 3, 3);
			this.importTreeView.Name = "importTreeView";
			this.importTreeView.NodeConnectorColor = SystemColors.ControlDark;
			importTreeNode1.Text = "Node0";
			importTreeNode2.Text = "Node1";
			importTreeNode3.Text = "Node2";
			this.importTreeView.Nodes.AddRange(new UltraTreeNode[] { importTreeNode1, importTreeNode2, importTreeNode3 });
			importTreeViewOverride.ImageSize = new Size(1, 1);
			importTreeViewOverride.ItemHeight = 21;
			importTreeViewOverride.NodeStyle = NodeStyle.CheckBox;
			importTreeViewOverride.ReserveImageSpace = DefaultableBoolean.True;
			this.importTreeView.Override = importTreeViewOverride;
			this.importTreeView.Size = new Size(434, 245);
			this.importTreeView.TabIndex = 1;
			this.importTreeView.Visible = false;
			this.importTreeView.MouseEnterElement += new UIElementEventHandler(this.importTreeView_MouseEnterElement);
			// 
			// organizationSettingsUpdateCheckBox
			// 
			this.organizationSettingsUpdateCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.organizationSettingsUpdateCheckBox.AutoSize = true;
			this.organizationSettingsUpdateCheckBox.Checked = true;
			this.organizationSettingsUpdateCheckBox.CheckState = CheckState.Checked;
			this.organizationSettingsUpdateCheckBox.Location = new Point(0, 39);
			this.organizationSettingsUpdateCheckBox.Margin = new Padding(0, 20, 0, 1);
			this.organizationSettingsUpdateCheckBox.Name = "organizationSettingsUpdateCheckBox";
			this.organizationSettingsUpdateCheckBox.Size = new Size(336, 19);
			this.organizationSettingsUpdateCheckBox.TabIndex = 2;
			this.organizationSettingsUpdateCheckBox.Text = "Änderungen durch die Hochschule automatisch einspielen";
			this.organizationSettingsUpdateCheckBox.UseVisualStyleBackColor = true;
			this.organizationSettingsUpdateCheckBox.Enter += new EventHandler(this.control_Enter);
			this.organizationSettingsUpdateCheckBox.MouseEnter += new EventHandler(this.control_Enter);
			// 
			// importTitleLabel
			// 
			this.importTitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.importTitleLabel.Location = new Point(-4, 0);
			this.importTitleLabel.Margin = new Padding(0);
			this.importTitleLabel.Name = "importTitleLabel";
			this.importTitleLabel.Size = new Size(297, 19);
			this.importTitleLabel.Style = LabelStyle.Title;
			this.importTitleLabel.TabIndex = 0;
			this.importTitleLabel.Text = "Welche Einstellungen möchten Sie importieren?";
			// 
			// paddingPanel
			// 
			this.paddingPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.paddingPanel.Controls.Add(this.panel1);
			this.paddingPanel.Location = new Point(0, 0);
			this.paddingPanel.Margin = new Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new Size(494, 450);
			this.paddingPanel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.importFromUriLabel);
			this.panel1.Controls.Add(this.nextButton);
			this.panel1.Controls.Add(this.backButton);
			this.panel1.Controls.Add(this.mainTabControl);
			this.panel1.Controls.Add(this.cancelledButton);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(20, 20);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(0, 0, 0, 40);
			this.panel1.Size = new Size(454, 420);
			this.panel1.TabIndex = 3;
			// 
			// importFromUriLabel
			// 
			this.importFromUriLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.importFromUriLabel.Location = new Point(-2, 400);
			this.importFromUriLabel.Name = "importFromUriLabel";
			this.importFromUriLabel.Size = new Size(180, 15);
			this.importFromUriLabel.Style = LabelStyle.Link;
			this.importFromUriLabel.TabIndex = 3;
			this.importFromUriLabel.TabStop = true;
			this.importFromUriLabel.Text = "Pfad oder URL manuell eingeben";
			this.importFromUriLabel.Visible = false;
			this.importFromUriLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.importFromUriLabel_LinkClicked);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.nextButton.Enabled = false;
			this.nextButton.Location = new Point(275, 395);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new Size(85, 23);
			this.nextButton.TabIndex = 1;
			this.nextButton.Text = "Next";
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.backButton.Enabled = false;
			this.backButton.Location = new Point(184, 395);
			this.backButton.Name = "backButton";
			this.backButton.Size = new Size(85, 23);
			this.backButton.TabIndex = 0;
			this.backButton.Text = "Zurück";
			this.backButton.Click += new EventHandler(this.backButton_Click);
			// 
			// mainTabControl
			// 
			mainTabControlAppearance.BackGradientStyle = GradientStyle.Vertical;
			mainTabControlAppearance.BorderColor = Color.FromArgb(176, 180, 176);
			mainTabControlAppearance.ForeColor = Color.FromArgb(75, 75, 75);
			this.mainTabControl.Appearance = mainTabControlAppearance;
			clientAreaAppearance.BackColor = Color.White;
			clientAreaAppearance.BackGradientStyle = GradientStyle.None;
			this.mainTabControl.ClientAreaAppearance = clientAreaAppearance;
			this.mainTabControl.Controls.Add(this.sharedControlsPage);
			this.mainTabControl.Controls.Add(this.descriptionPageControl);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.Dock = DockStyle.Fill;
			this.mainTabControl.InterRowSpacing = new DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new DefaultableInteger(0);
			this.mainTabControl.Location = new Point(0, 0);
			this.mainTabControl.Margin = new Padding(0);
			this.mainTabControl.Name = "mainTabControl";
			selectedTabAppearance.BackColor = Color.White;
			selectedTabAppearance.BackGradientStyle = GradientStyle.None;
			selectedTabAppearance.ForeColor = Color.Black;
			this.mainTabControl.SelectedTabAppearance = selectedTabAppearance;
			this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
			this.mainTabControl.ShowTabListButton = DefaultableBoolean.False;
			this.mainTabControl.Size = new Size(454, 380);
			this.mainTabControl.SpaceAfterTabs = new DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new DefaultableInteger(0);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			tabHeaderAreaAppearance.BackColor = Color.White;
			tabHeaderAreaAppearance.BackGradientStyle = GradientStyle.None;
			this.mainTabControl.TabHeaderAreaAppearance = tabHeaderAreaAppearance;
			this.mainTabControl.TabIndex = 0;
			campusTab.TabPage = this.ultraTabPageControl1;
			campusTab.Text = "Campus";
			startTab.Key = "StartTab";
			startTab.TabPage = this.descriptionPageControl;
			startTab.Text = "tab1";
			importSelectionTab.Key = "ImportSelection";
			importSelectionTab.TabPage = this.ultraTabPageControl2;
			importSelectionTab.Text = "tab3";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] { campusTab, startTab, importSelectionTab });
			this.mainTabControl.Visible = false;
			// 
			// sharedControlsPage
			// 
			this.sharedControlsPage.Location = new Point(-10000, -10000);
			this.sharedControlsPage.Name = "sharedControlsPage";
			this.sharedControlsPage.Size = new Size(454, 380);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelledButton.DialogResult = DialogResult.Cancel;
			this.cancelledButton.Location = new Point(369, 395);
			this.cancelledButton.Margin = new Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new Size(85, 23);
			this.cancelledButton.TabIndex = 2;
			this.cancelledButton.Text = "Cancel";
			// 
			// helpBox
			// 
			this.helpBox.Dock = DockStyle.Right;
			this.helpBox.Location = new Point(494, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new Size(200, 450);
			this.helpBox.TabIndex = 5;
			// 
			// OrganizationSettingsImportDialog
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new Size(694, 450);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(710, 489);
			this.Name = "OrganizationSettingsImportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((ISupportInitialize)this.organizationSettingsTree).EndInit();
			this.descriptionPageControl.ResumeLayout(false);
			this.descriptionPageControl.PerformLayout();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			this.importPanel.ResumeLayout(false);
			this.importPanel.PerformLayout();
			((ISupportInitialize)this.importTreeView).EndInit();
			this.paddingPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize)this.mainTabControl).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
