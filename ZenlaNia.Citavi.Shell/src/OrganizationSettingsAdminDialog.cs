/*
 * A wizard-style dialog that lets campus-contract administrators list, create, edit and delete
 * organization settings held online. LoadAsync fetches every setting once and groups them per
 * administered contract in the combo box. The chosen contract's group fills the tree on page 1.
 * Its display-item list also serves as the local cache that saves and deletes update before the
 * tree is rebuilt. Page 2 edits a setting's metadata, and page 3 picks which local settings to
 * export. The export and metadata are saved together when Next is pressed on page 3, and the
 * wizard then returns to page 1.
 */
using Infragistics.Win.UltraWinTree;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public class OrganizationSettingsAdminDialog : FormBase
	{
		#region Overrides

		/// <summary>
		/// Tells FormBase to load this dialog through LoadAsync rather than synchronously.
		/// </summary>
		protected override bool IsLoadedAsynchronously => true;

		#endregion

		#region Variables

		/// <summary>
		/// Every setting returned by the service for the current account, fetched once in LoadAsync
		/// and only read afterwards to build per-contract groups.
		/// </summary>
		IEnumerable<OrganizationSetting> _organizationSettings;
		/// <summary>
		/// One-based wizard page (1 = contract and setting list, 2 = metadata, 3 = export
		/// selection), used as Tabs[_currentPage - 1]; it only becomes 4 briefly inside
		/// nextButton_Click while saving.
		/// </summary>
		int _currentPage = 1;
		/// <summary>
		/// The setting being created or edited on pages 2 and 3, set by editButton_Click or
		/// newButton_Click before the wizard advances.
		/// </summary>
		OrganizationSetting _editOrganizationSetting;
		/// <summary>
		/// Contract group chosen in the combo box; its Items list is changed in place by saves and
		/// deletes so RefreshOrganizationSettingsTree shows the change without refetching.
		/// </summary>
		CampusContractDisplayItem _selectedCampusContractDisplayItem;

		#endregion

		#region (De-)Constructor

		internal OrganizationSettingsAdminDialog(Form owner) : base(owner)
		{
			InitializeComponent();
		}

		#endregion

		#region Overrides

		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			// The ID editor is read-only, so it takes the scheme's read-only background.
			metadataIdTextEditor.BackColor = colorScheme.ReadOnly;

			helpBox.ChangeColorScheme(colorScheme);

			base.ChangeColorScheme(colorScheme);
		}

		#endregion

		private async Task DeleteSelectedOrganizationSettingAsync( OrganizationSetting setting, System.Threading.CancellationToken token)
		{
			// The setting key travels as a query string appended as the last URL segment.
			var url = UrlBuilder.Combine(UrlConstants.Authority, "api", "DeleteOrganizationSetting", $"?settingsKey={setting.Key}");
			var msg = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, new Uri(url));

			var response = await ZenlaNia.Azure.CitaviWebApiClient.SendToCitaviApiAsync(CitaviAccount.WebApiClient, msg, token);
		}

		private async Task<IEnumerable<OrganizationSetting>> GetOrganizationSettingsAsync()
		{
			// Waits for the license tasks first, because RefreshContractLicensesComboBox reads
			// LicenseManager.Licenses right after this result arrives.
			await CitaviEngine.LicenseManager.WhenAllLicenseTasks;
			var organizationSettings = await CitaviAccount.GetOrganizationSettingsAsync(System.Threading.CancellationToken.None);
			return organizationSettings;
		}

		protected override async Task LoadAsync()
		{
			try
			{
				ChangeColorScheme(ColorScheme);
				RefreshHelpContext();

				// Runs the fetch behind a progress dialog; if it throws, the catch below shows the
				// message and the combo box stays empty.
				_organizationSettings = await GenericProgressDialog.RunTask(this, GetOrganizationSettingsAsync);

				RefreshContractLicensesComboBox();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		#region Methods

		/// <summary>
		/// Copies the owner's color scheme when opened from a ProjectShellForm and otherwise falls
		/// back to blue; this is set before base.Localize runs.
		/// </summary>
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, backButton, cancelledButton, 
				editButton, deleteButton,

				exportTitleLabel, newButton, nextButton, title1Label, title2Label, 
				manualLinkLabel, metadataTitleLabel, metadataPublicRadioButton, 
				metadataTestOnlyRadioButton, metadataDescriptionLabel, metadataNameTextEditor,
				metadataNameLabel, exportRSSFeedsCheckBox);

			exportOpenUrlCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportOpenUrlCheckBox;
			exportOnlineTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionCheckBox;
			exportIsbnTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportRetrievalDefinitionIsbnCheckBox;
			exportFileTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportTagDefinitionCheckBox;
			exportExportTransfromerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportExportFilterCheckBox;
			exportLocationTransformerCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportTransformerLocationCheckBox;
			exportCitationStyleCheckBox.Text = ControlTexts.OptionsImportExportDialog_exportCitationStyleCheckBox;

			if(Owner is ProjectShellForm)
				ColorScheme = ((ProjectShellForm)Owner).ColorScheme;
			else
				ColorScheme = ColorSchemes.Blue;

			base.Localize();
		}

		protected override void UpdateGui()
		{
			// Back and Next exist only on pages 2 and 3, and Edit and Delete only on page 1.
			backButton.Visible = _currentPage > 1;
			nextButton.Visible = _currentPage > 1;
			editButton.Visible = _currentPage == 1;
			deleteButton.Visible = _currentPage == 1;
			// New is hidden on page 3; on page 2 it is turned into a metadata-only Save button
			// further down.
			newButton.Visible = _currentPage != 3;
			nextButton.Text = _currentPage == 3 ? ControlTexts.FullTextForm_saveButton : ControlTexts.NextButton;

			if(_currentPage == 1)
			{
				// A selected node needs a Tag before it can be edited or deleted, because both
				// handlers read the OrganizationSetting from it.
				editButton.Enabled = organizationSettingsTree.SelectedNodes.Count > 0 && organizationSettingsTree.SelectedNodes[0].Tag != null;
				deleteButton.Enabled = organizationSettingsTree.SelectedNodes.Count > 0 && organizationSettingsTree.SelectedNodes[0].Tag != null;

				newButton.Text = ControlTexts.OrganizationSettingsAdminDialog_newButton;
				newButton.Enabled = true;
			}
			else if(_currentPage == 2)
			{
				newButton.Text = ControlTexts.FullTextForm_saveButton;
				// Saving stays enabled while either the stored name or the typed name is
				// non-empty, for example stored "" and typed "Library" enables it.
				newButton.Enabled = !(String.IsNullOrEmpty(_editOrganizationSetting.Name) && String.IsNullOrEmpty(metadataNameTextEditor.Text));
				nextButton.Enabled = newButton.Enabled;
				copyToClipboardIdImageButton.Enabled = metadataIdTextEditor.Text.Length > 0;
				// The metadata-only Save is shown only when an ID is displayed, which
				// RefreshMetadata does only for a setting that has a BlobContainerUrl.
				newButton.Visible = metadataIdTextEditor.Text.Length > 0;
			}

			base.UpdateGui();
		}

		/// <summary>
		/// Performs the full save from page 3: it exports the checked settings to text, copies the
		/// metadata into _editOrganizationSetting, uploads both, and updates the cached list and
		/// tree. Its result is signalled through _currentPage, 1 on success and 3 on failure, which
		/// nextButton_Click then turns into the tab to show.
		/// </summary>
		async Task SaveAsync()
		{
			try
			{
				// Each export area follows its check box, except online transformer credentials,
				// which are always included.
				var options = new SettingsImportExportOptions
				{
					IsbnTransformerFavorites = exportIsbnTransformerCheckBox.Checked,
					OpenUrl = exportOpenUrlCheckBox.Checked,
					OnlineTransformerFavorites = exportOnlineTransformerCheckBox.Checked,
					OnlineTransformerCredentials = true,
					ImportTransformerFavorites = exportFileTransformerCheckBox.Checked,
					ExportTransformerFavorites = exportExportTransfromerCheckBox.Checked,
					LocationTransformerFavorites = exportLocationTransformerCheckBox.Checked,
					CitationStyles = exportCitationStyleCheckBox.Checked,
					RSSFeeds = exportRSSFeedsCheckBox.Checked
				};

				string exportedSettings;
				using (var memoryStream = new MemoryStream())
				using (var streamReader = new StreamReader(memoryStream))
				{
					Program.Engine.Settings.Export(options, memoryStream);

					// Export leaves the stream position at the end, so it is rewound before
					// ReadToEnd or the result would be empty.
					memoryStream.Seek(0, SeekOrigin.Begin);
					exportedSettings = streamReader.ReadToEnd();
				}

				// Consent is reset to None on every save, including edits of existing settings.
				_editOrganizationSetting.Consent = OrganizationSettingConsent.None;
				_editOrganizationSetting.IsPublic = metadataPublicRadioButton.Checked;
				_editOrganizationSetting.Name = metadataNameTextEditor.Text;
				_editOrganizationSetting.Description = metadataDescriptionTextEditor.Text;

				await GenericProgressDialog.RunTask(this, _editOrganizationSetting.SaveAsync, exportedSettings);

				// The setting is matched by Key after the save, so a newly created setting is
				// added to the cached group once and an edited one is not added a second time.
				if(!_selectedCampusContractDisplayItem.Items.Any(i => i.Source.Key == _editOrganizationSetting.Key))
				{
					_selectedCampusContractDisplayItem.Items.Add(new OrganizationSettingsDisplayItem()
					{
						Source = _editOrganizationSetting
					});
				}

				MessageBox.Show(this, ZenlaNia.Resources.Strings.OrganizationSettingSavedSuccessfully, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				RefreshOrganizationSettingsTree();

				// Resetting to page 1 makes nextButton_Click show the first tab again, because it
				// runs with 4 - 1 replaced by 1 - 1 = 0.
				_currentPage = 1;
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);

				MessageBox.Show(ZenlaNia.Resources.Strings.ExportFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Page 3 keeps the user on the export tab, so they can retry the save.
				_currentPage = 3;
			}
		}

		/// <summary>
		/// Saves only the metadata fields with an empty export payload, then adds the setting to
		/// the cached group if its key is not there yet. The caller refreshes the fields and the
		/// tree afterwards.
		/// </summary>
		async Task SaveMetadataAsync()
		{
			// save dialog data into metadata object
			_editOrganizationSetting.Consent = OrganizationSettingConsent.None;
			_editOrganizationSetting.IsPublic = metadataPublicRadioButton.Checked;
			_editOrganizationSetting.Name = metadataNameTextEditor.Text;
			_editOrganizationSetting.Description = metadataDescriptionTextEditor.Text;

			// save the settings data
			await GenericProgressDialog.RunTask(this, _editOrganizationSetting.SaveAsync, String.Empty);

			// add the setting to the list of all settings
			if(!_selectedCampusContractDisplayItem.Items.Any(i => i.Source.Key == _editOrganizationSetting.Key))
			{
				_selectedCampusContractDisplayItem.Items.Add(new OrganizationSettingsDisplayItem()
				{
					Source = _editOrganizationSetting
				});
			}
		}

		#endregion

		#region Event Handlers

		private void backButton_Click(object sender, EventArgs e)
		{
			try
			{

				// Painting is suspended while the page and tab change and is resumed in finally
				// even if something throws.
				ControlUtility.BeginUpdate(this);
				_currentPage--;
				RefreshHelpContext();

				// For example, Back from page 3 gives _currentPage 2 and selects Tabs[1], the
				// metadata page.
				mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];

			}
			finally
			{
				ControlUtility.EndUpdate(this);
			}
		}

		/// <summary>
		/// Wired to the combo box's TextChanged event; a non-contract selection gives null, which
		/// leaves the tree empty.
		/// </summary>
		private void campusContractLicensesComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_selectedCampusContractDisplayItem = campusContractLicensesComboBox.SelectedItem as CampusContractDisplayItem;
			RefreshOrganizationSettingsTree();
		}

		private void copyToClipboardImageButton_Click(object sender, EventArgs e)
		{
			var control = metadataIdTextEditor;
			string toolTipMessage = ZenlaNia.Resources.Strings.OrganizationSettingIdCopyToClipboadSuccessfully;

			Clipboard.SetText(control.Text);

			var controlToolTip = new Infragistics.Win.ToolTip(control)
			{
				ToolTipText = toolTipMessage,
				DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Standard,
				AutoPopDelay = 1500
			};

			// Places the confirmation tooltip 20 DPI-scaled pixels right of the ID editor's
			// location; it hides after 1500 ms.
			var point = new Point(control.Location.X + Control2.ScaleX(20), control.Location.Y);
			controlToolTip.Show(PointToScreen(point));
		}

		/// <summary>
		/// Shared Enter, MouseEnter and MouseHover handler that shows help for the control under
		/// focus or pointer. Senders not listed, such as the copy button or the metadata page
		/// itself, get the general metadata help while on page 2.
		/// </summary>
		private void Control_Enter(object sender, System.EventArgs e)
		{
			if(sender == exportOpenUrlCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportOpenUrlCheckBox);
			}
			else if(sender == exportOnlineTransformerCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportOnlineTransformerCheckBox);
			}
			else if(sender == exportIsbnTransformerCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportIsbnTransformerCheckBox);
			}
			else if(sender == exportFileTransformerCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportFileTransformerCheckBox);
			}
			else if(sender == exportExportTransfromerCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportExportTransfromerCheckBox);
			}
			else if(sender == exportCitationStyleCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportCitationStyleCheckBox);
			}
			else if(sender == exportLocationTransformerCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportLocationTransformerCheckBox);
			}
			else if(sender == exportRSSFeedsCheckBox)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminDialog_exportRSSFeedsCheckBox);
			}

			else if(sender == metadataNameTextEditor)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsName);
			}

			else if(sender == metadataDescriptionTextEditor)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsDescription);
			}

			else if(sender == metadataPublicRadioButton)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAccessPublic);
			}

			else if(sender == metadataTestOnlyRadioButton)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAccessTest);
			}

			else if(sender == metadataIdTextEditor)
			{
				helpBox.ShowHelp(HelpContext.OrganizationSettingsDescription);
			}

			else if(_currentPage == 2)
				helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminMetadata);
		}

		/// <summary>
		/// Also wired to the tree's DoubleClick event. It acts only with exactly one selected node
		/// and then reuses nextButton_Click to move to page 2 and load that setting into the
		/// fields.
		/// </summary>
		private void editButton_Click(object sender, EventArgs e)
		{
			if(organizationSettingsTree.SelectedNodes.Count != 1)
				return;

			_editOrganizationSetting = organizationSettingsTree.SelectedNodes[0].Tag as OrganizationSetting;

			nextButton_Click(sender, e);
		}

		/// <summary>
		/// Asks for confirmation and deletes the first selected setting through the progress
		/// dialog. It then drops every cached item with that key so the rebuilt tree no longer
		/// shows it, and errors are logged and shown without closing the dialog.
		/// </summary>
		private async void deleteButton_Click(object sender, EventArgs e)
		{
			if(MessageBox.Show(this, ZenlaNia.Resources.Strings.DeleteOrganizationSetting, ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					var selected = organizationSettingsTree.SelectedNodes[0].Tag as OrganizationSetting;
					await GenericProgressDialog.RunTask(this, selected.DeleteAsync);
					// Remove the key from refresh buffer
					_selectedCampusContractDisplayItem.Items.RemoveAll(i => i.Source.Key == selected.Key);
					RefreshOrganizationSettingsTree();
				}
				catch(Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);

					MessageBox.Show(this, ex.Message);
				}
			}
		}

		/// <summary>
		/// Does one of two jobs depending on the page. On page 1 it starts a new, non-public
		/// setting for the selected contract and advances to page 2. On page 2 it saves only the
		/// metadata and stays on that page.
		/// </summary>
		private async void newButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Without a selected contract there is no CampusContractKey to assign, so nothing
				// happens.
				if(campusContractLicensesComboBox.SelectedItem != null)
				{
					if(_currentPage == 1)
					{
						_selectedCampusContractDisplayItem = campusContractLicensesComboBox.SelectedItem as CampusContractDisplayItem;
						_editOrganizationSetting = new OrganizationSetting()
						{
							CampusContractKey = _selectedCampusContractDisplayItem.License.CampusContractKey,
							IsPublic = false
						};
						nextButton_Click(sender, e);
					}
					else
					{
						// The fields are reloaded after the save, so values set by the save, such
						// as the modification time, become visible.
						await SaveMetadataAsync();
						RefreshMetadata();
						RefreshOrganizationSettingsTree();
						MessageBox.Show(this, ZenlaNia.Resources.Strings.OrganizationSettingSavedSuccessfully, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);

				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Advances the wizard: entering page 2 loads the edited setting into the fields, and going
		/// past page 3 performs the save.
		/// </summary>
		private async void nextButton_Click(object sender, EventArgs e)
		{
			try
			{
				ControlUtility.BeginUpdate(this);
				_currentPage++;
				switch(_currentPage)
				{
					case 2:
						RefreshMetadata();
						break;
					// SaveAsync resets _currentPage to 1 or 3, so the tab selected below is always
					// a valid index.
					case 4:
						await SaveAsync();
						break;
				}
				RefreshHelpContext();
				// For example, Next on page 1 gives _currentPage 2 and selects Tabs[1].
				mainTabControl.SelectedTab = mainTabControl.Tabs[_currentPage - 1];
			}
			finally
			{
				ControlUtility.EndUpdate(this);
			}
		}

		private void manualLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			OnlineLinks.OpenWithoutLanguageSpecificURL(this, "deploy-settings");
		}

		#region Key-Down

		/// <summary>
		/// With KeyPreview on, the form sees keys first. Ctrl+F12 sends "Info" and Ctrl+Shift+F12
		/// sends "Edit" to the help box, and the key is then always passed to the base handler.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.Handled)
				base.OnKeyDown(e);

			else
			{
				switch (e.KeyCode)
				{
					case Keys.F12:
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
				base.OnKeyDown(e);
			}
		}

		#endregion

		#endregion

		#region helper methods

		/// <summary>
		/// Builds one combo entry for each valid license with organization-settings admin rights,
		/// each holding the fetched settings whose CampusContractKey matches. It does nothing until
		/// LoadAsync has filled _organizationSettings.
		/// </summary>
		void RefreshContractLicensesComboBox()
		{
			if(_organizationSettings != null)
			{
				var items = new List<CampusContractDisplayItem>();

				foreach(var license in CitaviEngine.LicenseManager.Licenses.OfType<AccountLicense>().Where(i => i.IsOrganizationSettingsAdmin && i.IsValid))
				{
					var item = new CampusContractDisplayItem()
					{
						License = license
					};
					item.Items = _organizationSettings
						.Where(i => i.CampusContractKey == license.CampusContractKey)
						.Select(i => new OrganizationSettingsDisplayItem() { Source = i })
						.ToList();

					item.Text = license.Organization;

					// Licenses without an organization name are left out of the combo box,
					// together with their settings.
					if(!String.IsNullOrEmpty(item.Text))
						items.Add(item);
				}

				campusContractLicensesComboBox.ListItems = items;

				// Preselects the first contract when at least one exists.
				if(campusContractLicensesComboBox.ListItems.Count() > 0)
					campusContractLicensesComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Page 4 has no case because SaveAsync always moves the page back to 1 or 3 before this
		/// runs.
		/// </summary>
		void RefreshHelpContext()
		{
			switch(_currentPage)
			{
				case 1:
					helpBox.ShowHelp(HelpContext.OrganizationSettingsAdmin);
					break;
				case 2:
					helpBox.ShowHelp(HelpContext.OrganizationSettingsAdminMetadata);
					break;
				case 3:
					helpBox.ShowHelp(HelpContext.OrganizationSettingsExport);
					break;
			}
		}

		/// <summary>
		/// Updates the organization settings tree
		/// </summary>
		void RefreshOrganizationSettingsTree()
		{
			organizationSettingsTree.Nodes.Clear();
			// Settings form a flat list, so expansion indicators get no space.
			organizationSettingsTree.ExpansionIndicatorSize = new Size(0, 0);

			if(_selectedCampusContractDisplayItem == null)
				return;

			foreach (var item in _selectedCampusContractDisplayItem.Items)
			{
				// Node key is the setting key and node text its name; the Tag carries the setting
				// for the edit and delete handlers.
				var node = organizationSettingsTree.Nodes.Add(item.Source.Key, item.Source.Name);
				node.Tag = item.Source;

				if (item.Source.IsPublic)
					node.LeftImages.Add(Properties.Resources.EntityLinkRelationTypePositive);
				else
					node.LeftImages.Add(Properties.Resources.EntityLinkRelationTypeNeutral2);
			}
			// Applies the ascending sort set on the tree's override in InitializeComponent.
			organizationSettingsTree.RefreshSort();
		}

		void RefreshMetadata()
		{
			metadataIdTextEditor.Text = string.Empty;
			// The ID is only shown for a setting that already has a BlobContainerUrl; otherwise
			// the field stays empty, which also hides the page-2 Save button and disables copying.
			if (!String.IsNullOrEmpty(_editOrganizationSetting.BlobContainerUrl))
			{
				metadataIdTextEditor.Text = _editOrganizationSetting.Key;
			}
			metadataNameTextEditor.Text = _editOrganizationSetting.Name;
			metadataDescriptionTextEditor.Text = _editOrganizationSetting.Description;
			
			// A setting that was never modified (ModifiedOn is DateTime.MinValue) shows as public
			// in the form even though newButton_Click creates it with IsPublic false.
			if (_editOrganizationSetting.IsPublic || _editOrganizationSetting.ModifiedOn == DateTime.MinValue) 
			{
				metadataPublicRadioButton.Checked = true;
            }
            else
            {
                metadataTestOnlyRadioButton.Checked = true;
            }

			// The update time is converted to local time and printed in the "G" pattern (short
			// date, long time) only for settings that were saved before.
			if(_editOrganizationSetting.ModifiedOn != DateTime.MinValue)
				metadataUpdatedOnLabel.Text = String.Format(ControlTexts.OrganizationSettingsAdminDialog_metadataUpdatedOnLabel, _editOrganizationSetting.ModifiedOn.ToLocalTime().ToString("G"));
			else
				metadataUpdatedOnLabel.Text = String.Empty;
		}

		#endregion

		#region Windows Form Designer generated code

		private CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel paddingPanel;
		private ZenlaNia.Controls.TabControl mainTabControl;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage sharedControlsPage;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl descriptionPageControl;
		private ZenlaNia.Controls.Label metadataTitleLabel;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private ZenlaNia.Controls.Label exportTitleLabel;
		private System.Windows.Forms.Panel panel1;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.ImageButton nextButton;
		private ZenlaNia.Controls.ImageButton backButton;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private ZenlaNia.Controls.Tree organizationSettingsTree;
		private ZenlaNia.Controls.Label title2Label;
		private ZenlaNia.Controls.Label title1Label;
		private ZenlaNia.Controls.ImageButton deleteButton;
		private ZenlaNia.Controls.ImageButton editButton;
		private ZenlaNia.Controls.ImageButton newButton;
		private ZenlaNia.Controls.TextEditor metadataDescriptionTextEditor;
		private ZenlaNia.Controls.Label metadataDescriptionLabel;
		private ZenlaNia.Controls.TextEditor metadataNameTextEditor;
		private ZenlaNia.Controls.Label metadataNameLabel;
		private System.Windows.Forms.RadioButton metadataPublicRadioButton;
		private System.Windows.Forms.RadioButton metadataTestOnlyRadioButton;
		private ZenlaNia.Controls.CheckBox exportRSSFeedsCheckBox;
		private ZenlaNia.Controls.CheckBox exportExportTransfromerCheckBox;
		private ZenlaNia.Controls.CheckBox exportCitationStyleCheckBox;
		private ZenlaNia.Controls.CheckBox exportLocationTransformerCheckBox;
		private ZenlaNia.Controls.CheckBox exportOnlineTransformerCheckBox;
		private ZenlaNia.Controls.CheckBox exportIsbnTransformerCheckBox;
		private ZenlaNia.Controls.CheckBox exportFileTransformerCheckBox;
		private ZenlaNia.Controls.CheckBox exportOpenUrlCheckBox;
		private ZenlaNia.Controls.Label manualLinkLabel;
		private ZenlaNia.Controls.TextEditor campusContractLicensesComboBox;
		private ZenlaNia.Controls.Label metadataUpdatedOnLabel;
		private ZenlaNia.Controls.Label metadataIdLabel;
		private System.Windows.Forms.Button copyToClipboardIdImageButton;
		private ZenlaNia.Controls.TextEditor metadataIdTextEditor;

		/// <summary>
		/// Lays out three wizard tabs whose order fixes the page mapping: index 0 is the contract
		/// and tree page, index 1 the metadata page and index 2 the export page. The combo box's
		/// TextChanged and the tree's DoubleClick are routed to the selection and edit handlers.
		/// </summary>
		private void InitializeComponent()
		{
			var _override1 = new Infragistics.Win.UltraWinTree.Override();
			var appearance1 = new Infragistics.Win.Appearance();
			var appearance2 = new Infragistics.Win.Appearance();
			var appearance3 = new Infragistics.Win.Appearance();
			var appearance4 = new Infragistics.Win.Appearance();
			var ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			var ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			var ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.campusContractLicensesComboBox = new ZenlaNia.Controls.TextEditor();
			this.title2Label = new ZenlaNia.Controls.Label();
			this.title1Label = new ZenlaNia.Controls.Label();
			this.organizationSettingsTree = new ZenlaNia.Controls.Tree();
			this.descriptionPageControl = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.metadataIdLabel = new ZenlaNia.Controls.Label();
			this.metadataUpdatedOnLabel = new ZenlaNia.Controls.Label();
			this.copyToClipboardIdImageButton = new System.Windows.Forms.Button();
			this.metadataPublicRadioButton = new System.Windows.Forms.RadioButton();
			this.metadataTestOnlyRadioButton = new System.Windows.Forms.RadioButton();
			this.metadataDescriptionTextEditor = new ZenlaNia.Controls.TextEditor();
			this.metadataDescriptionLabel = new ZenlaNia.Controls.Label();
			this.metadataNameTextEditor = new ZenlaNia.Controls.TextEditor();
			this.metadataNameLabel = new ZenlaNia.Controls.Label();
			this.metadataIdTextEditor = new ZenlaNia.Controls.TextEditor();
			this.metadataTitleLabel = new ZenlaNia.Controls.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.manualLinkLabel = new ZenlaNia.Controls.Label();
			this.exportRSSFeedsCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportExportTransfromerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportCitationStyleCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportLocationTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportOnlineTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportIsbnTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportFileTransformerCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportOpenUrlCheckBox = new ZenlaNia.Controls.CheckBox();
			this.exportTitleLabel = new ZenlaNia.Controls.Label();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.deleteButton = new ZenlaNia.Controls.ImageButton();
			this.editButton = new ZenlaNia.Controls.ImageButton();
			this.newButton = new ZenlaNia.Controls.ImageButton();
			this.nextButton = new ZenlaNia.Controls.ImageButton();
			this.backButton = new ZenlaNia.Controls.ImageButton();
			this.mainTabControl = new ZenlaNia.Controls.TabControl();
			this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.helpBox = new CitaviHelpBox();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.organizationSettingsTree)).BeginInit();
			this.descriptionPageControl.SuspendLayout();
			this.ultraTabPageControl2.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
			this.mainTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.campusContractLicensesComboBox);
			this.ultraTabPageControl1.Controls.Add(this.title2Label);
			this.ultraTabPageControl1.Controls.Add(this.title1Label);
			this.ultraTabPageControl1.Controls.Add(this.organizationSettingsTree);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(464, 382);
			// 
			// campusContractLicensesComboBox
			// 
			this.campusContractLicensesComboBox.AllowCut = false;
			this.campusContractLicensesComboBox.AllowPaste = false;
			this.campusContractLicensesComboBox.AllowUndo = false;
			this.campusContractLicensesComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.campusContractLicensesComboBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.campusContractLicensesComboBox.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
			this.campusContractLicensesComboBox.Location = new System.Drawing.Point(0, 39);
			this.campusContractLicensesComboBox.Margin = new System.Windows.Forms.Padding(0, 20, 0, 0);
			this.campusContractLicensesComboBox.Name = "campusContractLicensesComboBox";
			this.campusContractLicensesComboBox.ReadOnly = true;
			this.campusContractLicensesComboBox.SelectionMode = ZenlaNia.Controls.SelectionMode.Single;
			this.campusContractLicensesComboBox.Size = new System.Drawing.Size(464, 21);
			this.campusContractLicensesComboBox.TabIndex = 1;
			this.campusContractLicensesComboBox.TextChanged += new System.EventHandler(this.campusContractLicensesComboBox_SelectedIndexChanged);
			// 
			// title2Label
			// 
			this.title2Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.title2Label.Location = new System.Drawing.Point(-3, 100);
			this.title2Label.Margin = new System.Windows.Forms.Padding(0, 30, 5, 0);
			this.title2Label.Name = "title2Label";
			this.title2Label.Size = new System.Drawing.Size(376, 15);
			this.title2Label.TabIndex = 2;
			this.title2Label.Text = "Für welchen Campusvertrag möchten Sie die Einstellungen verwalten?";
			// 
			// title1Label
			// 
			this.title1Label.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.title1Label.AutoSize = false;
			this.title1Label.Location = new System.Drawing.Point(-4, 0);
			this.title1Label.Margin = new System.Windows.Forms.Padding(0);
			this.title1Label.Name = "title1Label";
			this.title1Label.Size = new System.Drawing.Size(468, 19);
			this.title1Label.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.title1Label.TabIndex = 0;
			this.title1Label.Text = "Für welchen Campusvertrag möchten Sie die Einstellungen verwalten?";
			// 
			// organizationSettingsTree
			// 
			this.organizationSettingsTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.organizationSettingsTree.ColumnSettings.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			this.organizationSettingsTree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
			this.organizationSettingsTree.ExpansionIndicatorImageCollapsed = Properties.Resources.TriangleClosed;
			this.organizationSettingsTree.ExpansionIndicatorImageCollapsedHotTracked = Properties.Resources.TriangleClosedHover;
			this.organizationSettingsTree.ExpansionIndicatorImageExpanded = Properties.Resources.TriangleOpen;
			this.organizationSettingsTree.ExpansionIndicatorImageExpandedHotTracked = Properties.Resources.TriangleOpenHover;
			this.organizationSettingsTree.ExpansionIndicatorPadding = 0;
			this.organizationSettingsTree.ExpansionIndicatorSize = new System.Drawing.Size(16, 16);
			this.organizationSettingsTree.FullRowSelect = true;
			this.organizationSettingsTree.HideSelection = false;
			this.organizationSettingsTree.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.organizationSettingsTree.Indent = 5;
			this.organizationSettingsTree.Location = new System.Drawing.Point(0, 125);
			this.organizationSettingsTree.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
			this.organizationSettingsTree.Name = "organizationSettingsTree";
			this.organizationSettingsTree.NodeConnectorColor = System.Drawing.SystemColors.ControlDark;
			this.organizationSettingsTree.NodeConnectorStyle = Infragistics.Win.UltraWinTree.NodeConnectorStyle.None;
			_override1.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.None;
			_override1.NodeSpacingAfter = 0;
			_override1.NodeSpacingBefore = 5;
			_override1.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.False;
			_override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
			_override1.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
			this.organizationSettingsTree.Override = _override1;
			this.organizationSettingsTree.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
			this.organizationSettingsTree.ShowLines = false;
			this.organizationSettingsTree.Size = new System.Drawing.Size(464, 254);
			this.organizationSettingsTree.TabIndex = 3;
			this.organizationSettingsTree.DoubleClick += new System.EventHandler(this.editButton_Click);
			// 
			// descriptionPageControl
			// 
			this.descriptionPageControl.Controls.Add(this.metadataIdLabel);
			this.descriptionPageControl.Controls.Add(this.metadataUpdatedOnLabel);
			this.descriptionPageControl.Controls.Add(this.copyToClipboardIdImageButton);
			this.descriptionPageControl.Controls.Add(this.metadataPublicRadioButton);
			this.descriptionPageControl.Controls.Add(this.metadataTestOnlyRadioButton);
			this.descriptionPageControl.Controls.Add(this.metadataDescriptionTextEditor);
			this.descriptionPageControl.Controls.Add(this.metadataDescriptionLabel);
			this.descriptionPageControl.Controls.Add(this.metadataNameTextEditor);
			this.descriptionPageControl.Controls.Add(this.metadataNameLabel);
			this.descriptionPageControl.Controls.Add(this.metadataIdTextEditor);
			this.descriptionPageControl.Controls.Add(this.metadataTitleLabel);
			this.descriptionPageControl.Location = new System.Drawing.Point(-10000, -10000);
			this.descriptionPageControl.Name = "descriptionPageControl";
			this.descriptionPageControl.Size = new System.Drawing.Size(464, 382);
			this.descriptionPageControl.Enter += new System.EventHandler(this.Control_Enter);
			this.descriptionPageControl.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataIdLabel
			// 
			this.metadataIdLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataIdLabel.Location = new System.Drawing.Point(-3, 40);
			this.metadataIdLabel.Margin = new System.Windows.Forms.Padding(0, 20, 5, 0);
			this.metadataIdLabel.Name = "metadataIdLabel";
			this.metadataIdLabel.Size = new System.Drawing.Size(21, 15);
			this.metadataIdLabel.TabIndex = 3;
			this.metadataIdLabel.Text = "ID:";
			// 
			// metadataUpdatedOnLabel
			// 
			this.metadataUpdatedOnLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataUpdatedOnLabel.Location = new System.Drawing.Point(107, 62);
			this.metadataUpdatedOnLabel.Margin = new System.Windows.Forms.Padding(0, 5, 5, 0);
			this.metadataUpdatedOnLabel.Name = "metadataUpdatedOnLabel";
			this.metadataUpdatedOnLabel.Size = new System.Drawing.Size(204, 15);
			this.metadataUpdatedOnLabel.TabIndex = 5;
			this.metadataUpdatedOnLabel.Text = "Zuletzt aktualisiert am 26.10.2016 9:25";
			// 
			// copyToClipboardIdImageButton
			// 
			this.copyToClipboardIdImageButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.copyToClipboardIdImageButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.copyToClipboardIdImageButton.FlatAppearance.BorderSize = 0;
			this.copyToClipboardIdImageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
			this.copyToClipboardIdImageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
			this.copyToClipboardIdImageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.copyToClipboardIdImageButton.Image = Properties.Resources.Copy;
			this.copyToClipboardIdImageButton.Location = new System.Drawing.Point(442, 38);
			this.copyToClipboardIdImageButton.Name = "copyToClipboardIdImageButton";
			this.copyToClipboardIdImageButton.Size = new System.Drawing.Size(19, 19);
			this.copyToClipboardIdImageButton.TabIndex = 3;
			this.copyToClipboardIdImageButton.UseVisualStyleBackColor = true;
			this.copyToClipboardIdImageButton.Click += new System.EventHandler(this.copyToClipboardImageButton_Click);
			this.copyToClipboardIdImageButton.Enter += new System.EventHandler(this.Control_Enter);
			this.copyToClipboardIdImageButton.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataPublicRadioButton
			// 
			this.metadataPublicRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataPublicRadioButton.Location = new System.Drawing.Point(110, 332);
			this.metadataPublicRadioButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 20);
			this.metadataPublicRadioButton.Name = "metadataPublicRadioButton";
			this.metadataPublicRadioButton.Size = new System.Drawing.Size(351, 40);
			this.metadataPublicRadioButton.TabIndex = 11;
			this.metadataPublicRadioButton.TabStop = true;
			this.metadataPublicRadioButton.Text = "Zugriff für alle Lizenzinhaber Ihrer Organisation";
			this.metadataPublicRadioButton.UseVisualStyleBackColor = true;
			this.metadataPublicRadioButton.Enter += new System.EventHandler(this.Control_Enter);
			this.metadataPublicRadioButton.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataTestOnlyRadioButton
			// 
			this.metadataTestOnlyRadioButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataTestOnlyRadioButton.Location = new System.Drawing.Point(110, 313);
			this.metadataTestOnlyRadioButton.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
			this.metadataTestOnlyRadioButton.Name = "metadataTestOnlyRadioButton";
			this.metadataTestOnlyRadioButton.Size = new System.Drawing.Size(351, 24);
			this.metadataTestOnlyRadioButton.TabIndex = 10;
			this.metadataTestOnlyRadioButton.TabStop = true;
			this.metadataTestOnlyRadioButton.Text = "Zugriff nur über die obenstehende URL (Test)";
			this.metadataTestOnlyRadioButton.UseVisualStyleBackColor = true;
			this.metadataTestOnlyRadioButton.Enter += new System.EventHandler(this.Control_Enter);
			this.metadataTestOnlyRadioButton.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataDescriptionTextEditor
			// 
			this.metadataDescriptionTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataDescriptionTextEditor.Location = new System.Drawing.Point(110, 114);
			this.metadataDescriptionTextEditor.Multiline = true;
			this.metadataDescriptionTextEditor.Name = "metadataDescriptionTextEditor";
			this.metadataDescriptionTextEditor.Size = new System.Drawing.Size(354, 180);
			this.metadataDescriptionTextEditor.TabIndex = 9;
			this.metadataDescriptionTextEditor.Enter += new System.EventHandler(this.Control_Enter);
			this.metadataDescriptionTextEditor.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataDescriptionLabel
			// 
			this.metadataDescriptionLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataDescriptionLabel.Location = new System.Drawing.Point(-3, 116);
			this.metadataDescriptionLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
			this.metadataDescriptionLabel.Name = "metadataDescriptionLabel";
			this.metadataDescriptionLabel.Size = new System.Drawing.Size(82, 15);
			this.metadataDescriptionLabel.TabIndex = 8;
			this.metadataDescriptionLabel.Text = "Beschreibung:";
			// 
			// metadataNameTextEditor
			// 
			this.metadataNameTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataNameTextEditor.Location = new System.Drawing.Point(110, 94);
			this.metadataNameTextEditor.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.metadataNameTextEditor.Name = "metadataNameTextEditor";
			this.metadataNameTextEditor.Size = new System.Drawing.Size(354, 21);
			this.metadataNameTextEditor.TabIndex = 7;
			this.metadataNameTextEditor.Enter += new System.EventHandler(this.Control_Enter);
			this.metadataNameTextEditor.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataNameLabel
			// 
			this.metadataNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataNameLabel.Location = new System.Drawing.Point(-3, 96);
			this.metadataNameLabel.Margin = new System.Windows.Forms.Padding(0, 10, 5, 0);
			this.metadataNameLabel.Name = "metadataNameLabel";
			this.metadataNameLabel.Size = new System.Drawing.Size(42, 15);
			this.metadataNameLabel.TabIndex = 6;
			this.metadataNameLabel.Text = "Name:";
			// 
			// metadataIdTextEditor
			// 
			this.metadataIdTextEditor.AllowContextMenu = false;
			this.metadataIdTextEditor.AllowCut = false;
			this.metadataIdTextEditor.AllowPaste = false;
			this.metadataIdTextEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataIdTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.metadataIdTextEditor.Enabled = false;
			this.metadataIdTextEditor.Location = new System.Drawing.Point(110, 36);
			this.metadataIdTextEditor.Name = "metadataIdTextEditor";
			this.metadataIdTextEditor.ReadOnly = true;
			this.metadataIdTextEditor.ShowDisabledStateAsGreyText = true;
			this.metadataIdTextEditor.ShowFocusBorder = false;
			this.metadataIdTextEditor.Size = new System.Drawing.Size(329, 21);
			this.metadataIdTextEditor.TabIndex = 4;
			this.metadataIdTextEditor.Enter += new System.EventHandler(this.Control_Enter);
			this.metadataIdTextEditor.MouseEnter += new System.EventHandler(this.Control_Enter);
			// 
			// metadataTitleLabel
			// 
			this.metadataTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.metadataTitleLabel.Location = new System.Drawing.Point(-4, 0);
			this.metadataTitleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.metadataTitleLabel.Name = "metadataTitleLabel";
			this.metadataTitleLabel.Size = new System.Drawing.Size(76, 19);
			this.metadataTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.metadataTitleLabel.TabIndex = 0;
			this.metadataTitleLabel.Text = "Metadaten";
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.manualLinkLabel);
			this.ultraTabPageControl2.Controls.Add(this.exportRSSFeedsCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportExportTransfromerCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportCitationStyleCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportLocationTransformerCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportOnlineTransformerCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportIsbnTransformerCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportFileTransformerCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportOpenUrlCheckBox);
			this.ultraTabPageControl2.Controls.Add(this.exportTitleLabel);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(0, 0);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Padding = new System.Windows.Forms.Padding(0, 31, 0, 0);
			this.ultraTabPageControl2.Size = new System.Drawing.Size(464, 382);
			// 
			// manualLinkLabel
			// 
			this.manualLinkLabel.Location = new System.Drawing.Point(-3, 225);
			this.manualLinkLabel.Margin = new System.Windows.Forms.Padding(0, 20, 5, 0);
			this.manualLinkLabel.Name = "manualLinkLabel";
			this.manualLinkLabel.Size = new System.Drawing.Size(106, 15);
			this.manualLinkLabel.Style = ZenlaNia.Controls.LabelStyle.Link;
			this.manualLinkLabel.TabIndex = 30;
			this.manualLinkLabel.TabStop = true;
			this.manualLinkLabel.Text = "Link ins Handbuch";
			this.manualLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.manualLinkLabel_LinkClicked);
			// 
			// exportRSSFeedsCheckBox
			// 
			this.exportRSSFeedsCheckBox.AutoSize = true;
			this.exportRSSFeedsCheckBox.Checked = true;
			this.exportRSSFeedsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportRSSFeedsCheckBox.Location = new System.Drawing.Point(0, 164);
			this.exportRSSFeedsCheckBox.Name = "exportRSSFeedsCheckBox";
			this.exportRSSFeedsCheckBox.Size = new System.Drawing.Size(80, 19);
			this.exportRSSFeedsCheckBox.TabIndex = 28;
			this.exportRSSFeedsCheckBox.Text = "RSS-Feeds";
			this.exportRSSFeedsCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportRSSFeedsCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportExportTransfromerCheckBox
			// 
			this.exportExportTransfromerCheckBox.AutoSize = true;
			this.exportExportTransfromerCheckBox.Checked = true;
			this.exportExportTransfromerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportExportTransfromerCheckBox.Location = new System.Drawing.Point(0, 122);
			this.exportExportTransfromerCheckBox.Name = "exportExportTransfromerCheckBox";
			this.exportExportTransfromerCheckBox.Size = new System.Drawing.Size(83, 19);
			this.exportExportTransfromerCheckBox.TabIndex = 27;
			this.exportExportTransfromerCheckBox.Text = "Exportfilter";
			this.exportExportTransfromerCheckBox.UseVisualStyleBackColor = true;
			this.exportExportTransfromerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportExportTransfromerCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportCitationStyleCheckBox
			// 
			this.exportCitationStyleCheckBox.AutoSize = true;
			this.exportCitationStyleCheckBox.Checked = true;
			this.exportCitationStyleCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportCitationStyleCheckBox.Location = new System.Drawing.Point(0, 185);
			this.exportCitationStyleCheckBox.Name = "exportCitationStyleCheckBox";
			this.exportCitationStyleCheckBox.Size = new System.Drawing.Size(93, 19);
			this.exportCitationStyleCheckBox.TabIndex = 26;
			this.exportCitationStyleCheckBox.Text = "Zitationsstile";
			this.exportCitationStyleCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportCitationStyleCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportLocationTransformerCheckBox
			// 
			this.exportLocationTransformerCheckBox.AutoSize = true;
			this.exportLocationTransformerCheckBox.Checked = true;
			this.exportLocationTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportLocationTransformerCheckBox.Location = new System.Drawing.Point(0, 81);
			this.exportLocationTransformerCheckBox.Name = "exportLocationTransformerCheckBox";
			this.exportLocationTransformerCheckBox.Size = new System.Drawing.Size(212, 19);
			this.exportLocationTransformerCheckBox.TabIndex = 25;
			this.exportLocationTransformerCheckBox.Text = "Datenbanken für die Standortsuche";
			this.exportLocationTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportLocationTransformerCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportOnlineTransformerCheckBox
			// 
			this.exportOnlineTransformerCheckBox.AutoSize = true;
			this.exportOnlineTransformerCheckBox.Checked = true;
			this.exportOnlineTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportOnlineTransformerCheckBox.Location = new System.Drawing.Point(0, 39);
			this.exportOnlineTransformerCheckBox.Margin = new System.Windows.Forms.Padding(0, 20, 0, 1);
			this.exportOnlineTransformerCheckBox.Name = "exportOnlineTransformerCheckBox";
			this.exportOnlineTransformerCheckBox.Size = new System.Drawing.Size(231, 19);
			this.exportOnlineTransformerCheckBox.TabIndex = 18;
			this.exportOnlineTransformerCheckBox.Text = "Datenbanken für die Online-Recherche";
			this.exportOnlineTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportOnlineTransformerCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportIsbnTransformerCheckBox
			// 
			this.exportIsbnTransformerCheckBox.AutoSize = true;
			this.exportIsbnTransformerCheckBox.Checked = true;
			this.exportIsbnTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportIsbnTransformerCheckBox.Location = new System.Drawing.Point(0, 60);
			this.exportIsbnTransformerCheckBox.Name = "exportIsbnTransformerCheckBox";
			this.exportIsbnTransformerCheckBox.Size = new System.Drawing.Size(224, 19);
			this.exportIsbnTransformerCheckBox.TabIndex = 19;
			this.exportIsbnTransformerCheckBox.Text = "Datenbanken für den ISBN-Download";
			this.exportIsbnTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportIsbnTransformerCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportFileTransformerCheckBox
			// 
			this.exportFileTransformerCheckBox.AutoSize = true;
			this.exportFileTransformerCheckBox.Checked = true;
			this.exportFileTransformerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportFileTransformerCheckBox.Location = new System.Drawing.Point(0, 101);
			this.exportFileTransformerCheckBox.Name = "exportFileTransformerCheckBox";
			this.exportFileTransformerCheckBox.Size = new System.Drawing.Size(86, 19);
			this.exportFileTransformerCheckBox.TabIndex = 20;
			this.exportFileTransformerCheckBox.Text = "Importfilter";
			this.exportFileTransformerCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportFileTransformerCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportOpenUrlCheckBox
			// 
			this.exportOpenUrlCheckBox.AutoSize = true;
			this.exportOpenUrlCheckBox.Checked = true;
			this.exportOpenUrlCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.exportOpenUrlCheckBox.Location = new System.Drawing.Point(0, 143);
			this.exportOpenUrlCheckBox.Name = "exportOpenUrlCheckBox";
			this.exportOpenUrlCheckBox.Size = new System.Drawing.Size(246, 19);
			this.exportOpenUrlCheckBox.TabIndex = 21;
			this.exportOpenUrlCheckBox.Text = "Einstellungen für Verfügbarkeitsrecherche";
			this.exportOpenUrlCheckBox.Enter += new System.EventHandler(this.Control_Enter);
			this.exportOpenUrlCheckBox.MouseHover += new System.EventHandler(this.Control_Enter);
			// 
			// exportTitleLabel
			// 
			this.exportTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.exportTitleLabel.Location = new System.Drawing.Point(-4, 0);
			this.exportTitleLabel.Margin = new System.Windows.Forms.Padding(0);
			this.exportTitleLabel.Name = "exportTitleLabel";
			this.exportTitleLabel.Size = new System.Drawing.Size(296, 19);
			this.exportTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.exportTitleLabel.TabIndex = 0;
			this.exportTitleLabel.Text = "Welche Einstellungen möchten Sie exportieren?";
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.panel1);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(504, 452);
			this.paddingPanel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.deleteButton);
			this.panel1.Controls.Add(this.editButton);
			this.panel1.Controls.Add(this.newButton);
			this.panel1.Controls.Add(this.nextButton);
			this.panel1.Controls.Add(this.backButton);
			this.panel1.Controls.Add(this.mainTabControl);
			this.panel1.Controls.Add(this.cancelledButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(20, 20);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 40);
			this.panel1.Size = new System.Drawing.Size(464, 422);
			this.panel1.TabIndex = 3;
			// 
			// deleteButton
			// 
			this.deleteButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.deleteButton.Location = new System.Drawing.Point(185, 397);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(85, 23);
			this.deleteButton.TabIndex = 2;
			this.deleteButton.Text = "Löschen...";
			this.deleteButton.Visible = false;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// editButton
			// 
			this.editButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.editButton.Location = new System.Drawing.Point(94, 397);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(85, 23);
			this.editButton.TabIndex = 1;
			this.editButton.Text = "Edit";
			this.editButton.Visible = false;
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// newButton
			// 
			this.newButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.newButton.Location = new System.Drawing.Point(3, 397);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(85, 23);
			this.newButton.TabIndex = 0;
			this.newButton.Text = "New";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.nextButton.Location = new System.Drawing.Point(275, 397);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(85, 23);
			this.nextButton.TabIndex = 4;
			this.nextButton.Text = "Next";
			this.nextButton.Visible = false;
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// backButton
			// 
			this.backButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.backButton.Location = new System.Drawing.Point(184, 397);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(85, 23);
			this.backButton.TabIndex = 3;
			this.backButton.Text = "Zurück";
			this.backButton.Visible = false;
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// mainTabControl
			// 
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			appearance1.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
			this.mainTabControl.Appearance = appearance1;
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.mainTabControl.ClientAreaAppearance = appearance2;
			this.mainTabControl.Controls.Add(this.sharedControlsPage);
			this.mainTabControl.Controls.Add(this.descriptionPageControl);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Location = new System.Drawing.Point(0, 0);
			this.mainTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.mainTabControl.Name = "mainTabControl";
			appearance3.BackColor = System.Drawing.Color.White;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			appearance3.ForeColor = System.Drawing.Color.Black;
			this.mainTabControl.SelectedTabAppearance = appearance3;
			this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
			this.mainTabControl.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.mainTabControl.Size = new System.Drawing.Size(464, 382);
			this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
			appearance4.BackColor = System.Drawing.Color.White;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.mainTabControl.TabHeaderAreaAppearance = appearance4;
			this.mainTabControl.TabIndex = 0;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Campus";
			ultraTab2.Key = "StartTab";
			ultraTab2.TabPage = this.descriptionPageControl;
			ultraTab2.Text = "tab1";
			ultraTab3.Key = "ImportSelection";
			ultraTab3.TabPage = this.ultraTabPageControl2;
			ultraTab3.Text = "tab3";
			this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
			ultraTab1,
			ultraTab2,
			ultraTab3});
			// 
			// sharedControlsPage
			// 
			this.sharedControlsPage.Location = new System.Drawing.Point(-10000, -10000);
			this.sharedControlsPage.Name = "sharedControlsPage";
			this.sharedControlsPage.Size = new System.Drawing.Size(464, 382);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(379, 397);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(6, 10, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 5;
			this.cancelledButton.Text = "Cancel";
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(504, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 452);
			this.helpBox.TabIndex = 5;
			// 
			// OrganizationSettingsAdminDialog
			// 
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(704, 452);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(720, 491);
			this.Name = "OrganizationSettingsAdminDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.organizationSettingsTree)).EndInit();
			this.descriptionPageControl.ResumeLayout(false);
			this.descriptionPageControl.PerformLayout();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
			this.mainTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
