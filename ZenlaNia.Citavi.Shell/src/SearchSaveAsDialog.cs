/*
 * Saves the current search query and its three match options under a name in the project's saved
 * searches. The constructor stores the query and options and pre-fills the name with the query. On
 * load, the grid is bound to the existing saved searches, and picking a row copies its name into
 * the editor. OK or a row double-click calls Accept, which either overwrites a same-named entry
 * after a Yes confirmation or appends a new one. Accept then saves the project settings and closes
 * the dialog with OK.
 */
using ZenlaNia.Controls;
using System;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Settings;
using Infragistics.Win.UltraWinGrid;


namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchSaveAsDialog : ProjectShellForm
	{
		/// <summary>
		/// These are fixed at construction and copied into the saved search on Accept.
		/// </summary>
		private bool _matchCase;
		private bool _matchWholeWord;
		private bool _matchEquivalentCharacters;
		private string _query;

		protected override void OnLoad(EventArgs e)
		{
			// The designer's type-only binding source is replaced here by a collection built from
			// the project's saved searches.
			var savedSearches = new SavedSearchDisplayCollection(savedSearchesUltraGrid, Project.ProjectSettings.SavedSearches);
			savedSearchesUltraGrid.DataSource = savedSearches;
			savedSearchesUltraGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
			savedSearchesUltraGrid.DisplayLayout.Appearance.BorderColor = ZenlaNia.Drawing.KnownColors.LineGray;

			// Selecting the pre-filled query lets typing replace it at once.
			nameTextEditor.SelectAll();

			base.OnLoad(e);
		}

		public SearchSaveAsDialog(ProjectShell projectShell, string query, bool matchCase, bool matchWholeWord, bool matchEquivalentCharacters) : base(projectShell)
		{
			InitializeComponent();

			_matchCase = matchCase;
			_matchWholeWord = matchWholeWord;
			_matchEquivalentCharacters = matchEquivalentCharacters;
			_query = query;

			// The TextChanged handler is already attached by InitializeComponent, so when this
			// assignment changes the text it also updates the OK button.
			nameTextEditor.Text = _query;
		}

		private void Accept()
		{
			var savedSearch = new SavedSearch
			{
				Name = nameTextEditor.Text,
				Query = _query,
				MatchCase = _matchCase,
				MatchWholeWord = _matchWholeWord,
				MatchEquivalentCharacters = _matchEquivalentCharacters
			};

			// The name match is ordinal and case-sensitive, so "Notes" and "notes" are kept as
			// separate saved searches.
			var existingSavedSearch = Project.ProjectSettings.SavedSearches.FirstOrDefault((item) => string.CompareOrdinal(item.Name, nameTextEditor.Text) == 0);

			if (existingSavedSearch != null)
			{
				var result = MessageBox.Show(this, string.Format(Resources.Strings.SavedSearchAlreadyExists, existingSavedSearch.Name), "Citavi", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

				// On No, nothing is changed and the dialog stays open so another name can be
				// entered.
				if (result == DialogResult.No)
				{
					return;
				}

				existingSavedSearch.Name = nameTextEditor.Text;
				existingSavedSearch.Query = _query;
				existingSavedSearch.MatchCase = _matchCase;
				existingSavedSearch.MatchWholeWord = _matchWholeWord;
				existingSavedSearch.MatchEquivalentCharacters = _matchEquivalentCharacters;
			}
			else
			{
				Project.ProjectSettings.SavedSearches.Add(savedSearch);
			}

			// The save is not awaited, and the dialog closes as soon as DialogResult is set.
			Project.ProjectSettings.SaveAsync();

			DialogResult = DialogResult.OK;
		}

		protected override void ChangeColorScheme(Drawing.ColorScheme colorScheme)
		{
			savedSearchesUltraGrid.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, okButton, cancelledButton, titleLabel, nameLabel);
			base.Localize();
		}

		private void nameTextEditor_TextChanged(object sender, EventArgs e)
		{
			// An empty name disables OK.
			okButton.Enabled = nameTextEditor.Text.Length > 0;
		}
		private void okButton_Click(object sender, EventArgs e)
		{
			Accept();
		}

		private void savedSearchesUltraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			var savedSearch = savedSearchesUltraGrid.ActiveRow.GetSourceItem<SavedSearch, SavedSearchDisplayItem>();
			nameTextEditor.Text = savedSearch.Name;
		}
		private void savedSearchesUltraGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			// The name comes from an existing row, so the Accept call always finds a match and
			// asks before overwriting that entry.
			var savedSearch = savedSearchesUltraGrid.ActiveRow.GetSourceItem<SavedSearch, SavedSearchDisplayItem>();
			nameTextEditor.Text = savedSearch.Name;
			Accept();
		}
	}
}
