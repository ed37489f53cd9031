/*
 * Drives a search-and-replace dialog over the references that the main form's current filter lets
 * through. The checked field rows in the grid and the search text become one OR query; QueryEngine
 * collects the matching references, and each reference's property hits and match positions are
 * copied into mutable helper objects. Find Next walks a three-level cursor (reference, property
 * hit, match within the hit), makes the reference active on the main form and highlights the match
 * in its editor. Replace splices the replacement in and steps on, while Replace All rewrites every
 * hit in one pass. _referenceMatches being null means no search is active, and Reset returns to
 * that state whenever the texts, options, checked fields, filter or project change;
 * _eventsSuspended is set around the form's own edits so the events they raise do not reset the
 * search midway.
 */
using Infragistics.Win.UltraWinGrid;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using ControlTexts = ZenlaNia.Resources.ControlTexts;
using Strings = ZenlaNia.Resources.Strings;

namespace ZenlaNia.Citavi.Shell
{
	public partial class SearchReplaceForm : ProjectShellForm
	{
		#region Fields (13)

		/// <summary>
		/// Index into _propertyHits of the hit being shown; together with _currentReferenceIndex
		/// and _currentRegexMatchIndex it forms the Find Next cursor.
		/// </summary>
		private int _currentPropertyHitIndex;
		/// <summary>
		/// Index into _referenceMatches of the reference being shown; Reset sets it to -1.
		/// </summary>
		private int _currentReferenceIndex;
		/// <summary>
		/// Set around the form's own changes; handlers that see it true skip their Reset or
		/// highlight removal. Every setter saves and restores the previous value, so nested
		/// sections leave it set.
		/// </summary>
		private bool _eventsSuspended;
		/// <summary>
		/// Reference index where the current pass began; Find Next reports the search finished when
		/// the cursor wraps back to it.
		/// </summary>
		private int _firstReferenceIndex;
		/// <summary>
		/// Additional-fields window that hosts the current match's control, tracked so it can be
		/// closed when the match moves elsewhere or this form is disposed.
		/// </summary>
		private AdditionalFieldsForm _additionalFieldsForm;
		/// <summary>
		/// Grid rows, one per searchable virtual field, built in OnLoad; an item's IsChecked
		/// decides whether its field is part of the query.
		/// </summary>
		private SearchReplaceDisplayCollection _displayCollection;
		private MainForm _mainForm;
		/// <summary>
		/// Position within the current hit's RegexMatches list.
		/// </summary>
		private int _currentRegexMatchIndex;
		/// <summary>
		/// Editor that last received the yellow highlight, so RemoveLastHighlight can clear it.
		/// </summary>
		private ZenlaNia.Controls.TextEditor _lastTextEditor;
		/// <summary>
		/// Choice made in the Replace All warning dialog: true skips properties that have formats.
		/// </summary>
		private bool _omitTaggedFieldsOnReplaceAll;
		/// <summary>
		/// Mutable copies of the current reference's property hits; ReplaceAsync shifts their match
		/// indices after each splice.
		/// </summary>
		private List<PropertyHitHelper> _propertyHits;
		/// <summary>
		/// Matches of the last search, or null when no search is active; FindNextAsync and
		/// ReplaceAllAsync run a new search only when it is null.
		/// </summary>
		private List<Reference> _referenceMatches;
		/// <summary>
		/// Query that produced _referenceMatches, reused to fetch property hits for each reference.
		/// </summary>
		private Query _query;

		#endregion Fields (13)

		#region Constructors (1)

		public SearchReplaceForm(MainForm mainForm) : base(mainForm)
		{
			// Kept so the form can reach the main form's filter, active reference and editor
			// controls.
			this._mainForm = mainForm;

			this.InitializeComponent();
		}

		#endregion Constructors (1)

		#region Methods (43)

		/// <summary>
		/// Clears the highlight when focus leaves the dialog, except while the form's own steps
		/// run, so steps that move focus themselves keep the highlight they just placed.
		/// </summary>
		protected override void OnDeactivate(EventArgs e)
		{
			if (!this._eventsSuspended)
				this.RemoveLastHighlight();

			base.OnDeactivate(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			this.fieldsGrid.CreationFilter = new TreeViewCreationFilter();
			this.fieldsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;

			var displayItems = new List<SearchReplaceDisplayItem>();
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Authors)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Categories)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.CollaboratorsAndRemarks)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DataSource)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DateOfCitation)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DayMonthYearOrSeason)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DayOrMonth)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DOIOrISSNOrArxIDOrKeywords)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.DOIOrISSNOrArxIDOrLibraryCatalogNumberOrPubMedIDOrPatentNumberOrCPCClassificationNumberOrGoogleBooksIDOrOpenLibraryID)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.EditorOrTranslatorOrSeriesEditor)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.FinalSubscriptionDate)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Group)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.InstallationDate)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.IntellectualOriginators)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Keywords)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemAbstract)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemCategories)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemQuotations)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.KnowledgeItemRemarks)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.LanguageandUserDefinedField5)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Locations)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.NumberingIdentification)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.NumberOfPagesOrVolumes)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.OriginalPublication)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.PeriodicalOrSeriesTitle)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.PersonalCommunicationSenderOrRecipient)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.PlaceOfPublication)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Publisher)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.PublishersCatalogNumber)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.QuotationPage)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Series)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.ShortTitle)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Text)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.TimeOfCitation)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Title)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.TitleSupplement)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.Type)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField1)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField10)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField2)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField3)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField4)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField5)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField6)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField7)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField8)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.UserDefinedField9)));
			displayItems.Add(new SearchReplaceDisplayItem(this.Project, VirtualSearchField.GetVirtualSearchField(VirtualSearchFieldType.VolumeOrPage)));
			// Rows are ordered by display name under the current culture, so the order of the Add
			// calls above has no effect on the grid.
			displayItems.Sort((x, y) => StringComparer.CurrentCulture.Compare(x.Name, y.Name));

			// The collection must exist before ObserveDisplayCollection and Reset, which both read
			// it.
			this._displayCollection = new SearchReplaceDisplayCollection(displayItems);
			this.ObserveDisplayCollection(start: true);

			this.searchReplaceDisplayCollectionBindingSource.DataSource = this._displayCollection;

			this.ObserveMainForm(start: true);
			this.ObserveProjectReferences(start: true);
			this.ObserveProjectShell(start: true);

			this.UpdateSearchReplaceStatusBar();
			// Reset sets the starting button states from the initial checked fields and editor
			// texts.
			this.Reset();
			// The timer moves focus into the search box on its first tick, after the form has been
			// shown.
			this.focusTimer.Start();

			base.OnLoad(e);
		}

		/// <summary>
		/// Returns null when no field is checked, which callers treat as no search. Each checked
		/// field adds an OR term with the search text in quotes, or the bare ! form when the text
		/// is empty or exactly "!". For two checked fields whose string forms are A and B and the
		/// text foo, the builder holds ` OR ("A": "foo") OR ("B": "foo")`, and ToString(4, …) drops
		/// the leading " OR ". Text the parser rejects surfaces as a ParserException, which the
		/// button handlers catch.
		/// </summary>
		private Query BuildQuery(IList<SearchReplaceDisplayItem> searchReplaceDisplayItems)
		{
			var checkedSearchReplaceDisplayItems = searchReplaceDisplayItems
				.Where(item => item.IsChecked)
				.ToList();

			if (checkedSearchReplaceDisplayItems.Count == 0)
				return null;

			var stringBuilder = new StringBuilder();

			foreach (var searchReplaceDisplayItem in checkedSearchReplaceDisplayItems)
			{
				if (string.IsNullOrEmpty(searchEditor.Text) || searchEditor.Text.Equals("!", StringComparison.Ordinal))
				{
					stringBuilder.AppendFormat(" OR (\"{0}\": !)", searchReplaceDisplayItem.VirtualSearchField.ToString());
				}
				else
				{
					stringBuilder.AppendFormat(" OR (\"{0}\": \"{1}\")", searchReplaceDisplayItem.VirtualSearchField.ToString(), searchEditor.Text);
				}
			}

			string queryText = stringBuilder.ToString(4, stringBuilder.Length - 4);
			var query = QueryParser.Parse("full", queryText, false);

			return query;
		}

        /// <summary>
        /// Keeps the status bar in the scheme's dark color.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
		    this.statusBar.Appearance.BackColor = colorScheme.Dark;
            base.ChangeColorScheme(colorScheme);
        }

		/// <summary>
		/// Detaches from the display collection, project shell, main form and project references so
		/// they stop calling into the disposed form, and closes any additional-fields window it was
		/// tracking.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components is not null)
					this.components.Dispose();

				this.ObserveDisplayCollection(start: false);

				this.ObserveProjectShell(start: false);

				this.ObserveMainForm(start: false);
				this.ObserveProjectReferences(start: false);

				if (this._additionalFieldsForm is not null)
					this._additionalFieldsForm.Close();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Starts from the engine defaults and limits the search to references. MatchCase is the
		/// inverse of the checkbox because that box is captioned A = a in the designer, so ticking
		/// it means upper and lower case count as equal.
		/// </summary>
		private QuerySettings GetQuerySettings()
		{
			var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
			querySettings.MatchCase = !this.matchCaseCheckBox.Checked;
			querySettings.MatchEquivalentCharacters = this.matchEquivalentCharactersCheckBox.Checked;
			querySettings.MatchWholeWord = this.matchWholeWordCheckBox.Checked;
			querySettings.QueryAnnotations = false;
			querySettings.QueryCategories = false;
			querySettings.QueryEntityLinks = false;
			querySettings.QueryGroups = false;
			querySettings.QueryKeywords = false;
			querySettings.QueryKnowledgeItems = false;
			querySettings.QueryLibraries = false;
			querySettings.QueryLocations = false;
			querySettings.QueryPeriodicals = false;
			querySettings.QueryPersons = false;
			querySettings.QueryPublishers = false;
			querySettings.QueryReferences = true;
			querySettings.QuerySeriesTitles = false;
			querySettings.QueryTaskItems = false;

			return querySettings;
		}

		/// <summary>
		/// Moves the cursor to the next match and shows it. The first call after Reset runs the
		/// search, starts at the main form's active reference when it is among the matches
		/// (otherwise at the first match) and loads that reference's hits. Later calls step through
		/// the matches of the current hit, then through the hits, then on to the next reference,
		/// wrapping to 0 past the end.
		/// </summary>
		private async Task FindNextAsync()
		{
			// The previous highlight is cleared before the cursor moves.
			this.RemoveLastHighlight();

			if (this._referenceMatches is null)
			{
				await this.RefreshMatchesAsync();

				this.UpdateSearchReplaceStatusBar();

				if (this._referenceMatches is null || this._referenceMatches.Count == 0)
				{
					MessageBox.Show(this, Strings.SearchForm_NoResults_ProjectShell, this.DialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					// With nothing found, Reset makes the next click start a fresh search.
					Reset();
					return;
				}

				var activeReference = this._mainForm.ActiveReference;

				if (this._referenceMatches.Contains(activeReference))
					this._firstReferenceIndex = this._referenceMatches.IndexOf(activeReference);
				else
					this._firstReferenceIndex = 0;

				this._currentReferenceIndex = this._firstReferenceIndex;

				await this.UpdatePropertyHits();

				this._currentPropertyHitIndex = 0;
				this._currentRegexMatchIndex = 0;
			}
			else
			{
				if (this._currentPropertyHitIndex == this._propertyHits.Count - 1) // Last hit in current reference.
				{
					if (this._currentRegexMatchIndex == this._propertyHits[this._currentPropertyHitIndex].RegexMatches.Count - 1) // Last match in last hit of current reference.
					{
						this._currentReferenceIndex++;
						this._currentPropertyHitIndex = 0;
						this._currentRegexMatchIndex = 0;

						// With three matching references and a start at index 1, the order is 1,
						// 2, 0; stepping on from 0 gives 1 again, which ends the pass.
						if (this._currentReferenceIndex == this._referenceMatches.Count)
							this._currentReferenceIndex = 0;

						if (this._currentReferenceIndex == this._firstReferenceIndex) // Search from start complete.
						{
							MessageBox.Show(this, Strings.SearchFinished, ((Form) this).ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
							Reset();
							return;
						}

						// Hits of the new reference are fetched only when it is reached.
						await this.UpdatePropertyHits();
					}
					else
					{
						this._currentRegexMatchIndex++;
					}
				}
				else
				{
					if (this._currentRegexMatchIndex == this._propertyHits[this._currentPropertyHitIndex].RegexMatches.Count - 1) // Last match in hit but not last hit.
					{
						this._currentPropertyHitIndex++;
						this._currentRegexMatchIndex = 0;
					}
					else
					{
						this._currentRegexMatchIndex++;
					}
				}
			}

			this.ShowCurrentMatch();
			// Replace becomes available only once a match is on screen; Reset turns it off again.
			this.replaceButton.Enabled = true;
		}
		public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this,
                this.titleLabel,
                this.searchLabel,
                this.replaceLabel,
                this.fieldsLabel,
                this.replaceAllButton,
                this.replaceButton,
                this.findNextButton,
                this.cancelledButton);

            this.matchCaseCheckBox.Text = ZenlaNia.Resources.ControlTexts.SearchForm_quickSearchMatchCaseCheckBox;
            this.matchEquivalentCharactersCheckBox.Text = ZenlaNia.Resources.ControlTexts.SearchForm_quickSearchMatchEquivalentCharactersCheckBox;
            this.matchWholeWordCheckBox.Text = ZenlaNia.Resources.ControlTexts.SearchForm_quickSearchMatchWholeWordCheckBox;
            this.editEquivalentCharactersLabel.Text = ZenlaNia.Resources.ControlTexts.SearchForm_quickSearchEditEquivalentCharactersLabel;
            // The link names the layout it switches to, so its text depends on whether the grid is
            // showing.
            this.minMaxLabel.Text = this.fieldsGrid.Visible ? ControlTexts.SearchReplaceForm_Compact : ControlTexts.SearchReplaceForm_Full;

            this.fieldsGrid.Refresh();
            this.fieldsGrid.Invalidate();

            this.UpdateSearchReplaceStatusBar();

            base.Localize();
        }

		/// <summary>
		/// Each Observe method attaches its handlers when start is true and detaches the same ones
		/// otherwise; OnLoad and Dispose call them in pairs.
		/// </summary>
		private void ObserveDisplayCollection(bool start)
		{
			if (start)
				this._displayCollection.ListChanged += this.displayCollection_ListChanged;
			else
				this._displayCollection.ListChanged -= this.displayCollection_ListChanged;
		}

		private void ObserveMainForm(bool start)
		{
			if (start)
			{
				this._mainForm.ReferenceEditorFilterSet.Filters.CollectionChanged += this.mainForm_ReferenceEditorFilters_CollectionChanged;
				this._mainForm.ActiveReferenceChanged += this.mainForm_ActiveReferenceChanged;
			}
			else
			{
				this._mainForm.ReferenceEditorFilterSet.Filters.CollectionChanged -= this.mainForm_ReferenceEditorFilters_CollectionChanged;
				this._mainForm.ActiveReferenceChanged -= this.mainForm_ActiveReferenceChanged;
			}
		}

		private void ObserveProjectReferences(bool start)
		{
			if (start)
				this.Project.References.CollectionChanged += this.ProjectReferences_CollectionChanged;
			else
				this.Project.References.CollectionChanged -= this.ProjectReferences_CollectionChanged;
		}

		private void ObserveProjectShell(bool start)
		{
			if (start)
				this.ProjectShell.PrimaryMainFormChanged += this.ProjectShell_PrimaryMainFormChanged;
			else
				this.ProjectShell.PrimaryMainFormChanged -= this.ProjectShell_PrimaryMainFormChanged;
		}

		/// <summary>
		/// Decides whether Replace All must warn about formatted text. Only the checked
		/// Collaborators-and-remarks, Text and Title fields count: references matching a query on
		/// just those fields are collected with the user's options, and each is checked for a hit,
		/// looked up with engine defaults, on a field's property where the reference has formats
		/// for that property. Returns true at the first such hit and false when none of these
		/// fields is checked.
		/// </summary>
		private async Task<bool> ReferenceMatchesContainTaggedFieldsAsync()
		{
            var taggedFields = this._displayCollection

                .Where(item => item.IsChecked &&
                              (item.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.CollaboratorsAndRemarks ||
                               item.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.Text ||
                               item.VirtualSearchField.VirtualSearchFieldType == VirtualSearchFieldType.Title))
                .ToList();

            if (taggedFields.Count == 0)
                return false;

            var query = this.BuildQuery(taggedFields);
            var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
            var references = await GenericProgressDialog.RunTask(this, QueryEngine.CollectAsync, this._mainForm.GetFilteredReferences(), query, this.GetQuerySettings());

            foreach (var reference in references)
            {
                var propertyHits = await GenericProgressDialog.RunTask(this, QueryEngine.GetPropertyHitsAsync, reference, query, querySettings);

                foreach (var taggedField in taggedFields)
                {
                    // Only the first property of each virtual field is compared; a field whose
                    // first property is not a reference property is skipped.
                    if (taggedField.VirtualSearchField.TextNumberDateProperties[0] is not ReferencePropertyDescriptor property)
                        continue;

                    if (propertyHits.Any(item => item.Property == property && reference.HasFormatsForProperty(property)))
                        return true;
                }
            }

            return false;
		}

		/// <summary>
		/// Rebuilds the query from the checked rows and collects matches among the main form's
		/// filtered references behind a progress dialog. _referenceMatches stays null when no field
		/// is checked or the filter leaves no references, which callers treat the same as an empty
		/// result.
		/// </summary>
		private async Task RefreshMatchesAsync()
		{
			this._query = this.BuildQuery(this._displayCollection);

			if (this._query is null)
			{
				this._referenceMatches = null;
				return;
			}

			var references = this._mainForm.GetFilteredReferences();

			if (!references.Any())
			{
				this._referenceMatches = null;
				return;
			}

			this._referenceMatches = await GenericProgressDialog
				.RunTask(this, QueryEngine.CollectAsync, references, this._query, this.GetQuerySettings());
		}

		/// <summary>
		/// Resets the last highlighted editor's text to a white background while keeping the user's
		/// selection. The back color is set on a selection here, as in UpdateMatchTextEditor, so
		/// the whole text is selected first and the old selection restored afterwards.
		/// </summary>
		private void RemoveLastHighlight()
		{
			try
			{
				if (this._lastTextEditor is null)
					return;

				int selectionStart = this._lastTextEditor.SelectionStart;
				int selectionLength = this._lastTextEditor.SelectionLength;
				this._lastTextEditor.SelectAll();
				this._lastTextEditor.SelectionBackColor = Color.White;
				this._lastTextEditor.Select(selectionStart, selectionLength);
			}
			catch (Exception exception)
			{
				// A failure is only recorded, so clearing a highlight never stops a search step.
				Telemetry.TrackException(exception);
			}
		}

		/// <summary>
		/// Replaces the match under the cursor and advances with FindNextAsync. _eventsSuspended is
		/// held so that change events raised by SetValue do not Reset the search between the
		/// replacement and the next step.
		/// </summary>
		private async Task ReplaceAsync()
		{
			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;

				var propertyHit = this._propertyHits[this._currentPropertyHitIndex];
				var property = propertyHit.Property;

				// A hit whose property was not a ReferencePropertyDescriptor carries null here and
				// is not replaced.
				if (property is null)
					return;

				var match = propertyHit.RegexMatches[this._currentRegexMatchIndex];
				var reference = this._referenceMatches[this._currentReferenceIndex];

				// Abstract, Evaluation and TableOfContents may hold formats; when this reference
				// has formats for the property, the user chooses between skipping to the next
				// match (the preselected option) and replacing anyway.
				switch (property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
					case ReferencePropertyId.Evaluation:
					case ReferencePropertyId.TableOfContents:
						{
							if (!reference.HasFormatsForProperty(property))
								break;

							using (var messageBox = new CitaviMessageBox(this))
							{
								messageBox.DescriptionTagged = Strings.SearchReplace_FormatsWarning;
								messageBox.AddRadioButton(Strings.SearchReplace_FormatsWarning_FindNext, true);
								messageBox.AddRadioButton(Strings.SearchReplace_FormatsWarning_Replace);
								messageBox.CancelledButton.Visible = false;
								messageBox.Icon = MessageBoxIcon.Exclamation;

								// Closing the dialog with anything but OK abandons the search.
								if (messageBox.ShowDialog(this) != DialogResult.OK)
								{
									Reset();
									return;
								}

								// Result 0 is the first radio button, so the match is skipped.
								if (messageBox.Result == 0)
								{
									await this.FindNextAsync();
									return;
								}
							}
						}
						break;
				}

				var value = property.GetValueAsString(reference);

				// A search text that starts with RX_ and is longer than that prefix is a regular
				// expression: the rest is the pattern, and Regex.Replace rewrites every match in
				// the whole property value at once, not just the one shown. Stored match positions
				// are not adjusted in this branch.
				if (this.searchEditor.Text.Length > 3 && this.searchEditor.Text.StartsWith("RX_", StringComparison.Ordinal))
				{
					value = Regex.Replace(value, this.searchEditor.Text.Substring(3), this.replaceEditor.Text);
					property.SetValue(reference, value);
				}
				else
				{
					// Plain text: the value is split around the current match and the replacement
					// placed between the two parts.
					value = StringUtility.FormatString("{0}{1}{2}",
						value.Substring(0, match.Index),
						this.replaceEditor.Text,
						value.Substring(match.Index + match.Length));
					property.SetValue(reference, value);

					// Later matches in the same hit move by the length difference. Replacing a
					// 3-character match at index 2 with 5 characters gives an offset of -2, so a
					// following match at 10 moves to 12.
					var offset = match.Length - this.replaceEditor.TextLength;

					for (var i = this._currentRegexMatchIndex + 1; i < propertyHit.RegexMatches.Count; i++)
						propertyHit.RegexMatches[i].Index -= offset;
				}

				// The cursor indices are not changed here; FindNextAsync advances past the
				// replaced match.
				await this.FindNextAsync();
			}
			finally
			{
				this._eventsSuspended = eventsSuspended;
			}
		}

		/// <summary>
		/// Replaces every hit in every matched reference and reports how many properties were
		/// changed. When checked formatted fields contain hits, the user first chooses between
		/// omitting formatted properties (the preselected option) and replacing them too;
		/// cancelling abandons the run.
		/// </summary>
		private async Task ReplaceAllAsync()
		{
			if (await ReferenceMatchesContainTaggedFieldsAsync())
			{
				using (var messageBox = new CitaviMessageBox(this))
				{
					messageBox.DescriptionTagged = Strings.SearchReplace_FormatsWarning_ReplaceAll;
					messageBox.AddRadioButton(Strings.SearchReplace_FormatsWarning_ReplaceAll_Omit, true);
					messageBox.AddRadioButton(Strings.SearchReplace_FormatsWarning_ReplaceAll_Replace);
					messageBox.Icon = MessageBoxIcon.Exclamation;

					if (messageBox.ShowDialog(this) != DialogResult.OK)
					{
						Reset();
						return;
					}

					this._omitTaggedFieldsOnReplaceAll = messageBox.Result == 0;
				}
			}
			else
			{
				this._omitTaggedFieldsOnReplaceAll = false;
			}

			var eventsSuspended = this._eventsSuspended;

			try
			{
				this._eventsSuspended = true;

				// A search already run by Find Next is reused; otherwise one is run now, and no
				// checked field or no filtered reference ends the method.
				if (this._referenceMatches is null)
				{
					await this.RefreshMatchesAsync();
					this.UpdateSearchReplaceStatusBar();

					if (this._referenceMatches is null)
						return;
				}

				var count = 0;
				// Hits are read with the engine defaults, as in UpdatePropertyHits, not with the
				// checkbox options.
				var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);

				foreach (var reference in this._referenceMatches)
				{
					var propertyHits = await QueryEngine.GetPropertyHitsAsync(reference, this._query, querySettings);

					foreach (var propertyHit in propertyHits)
					{
                        if (propertyHit.Property is not ReferencePropertyDescriptor property)
                            continue;

						// With omit chosen, any property that has formats is left unchanged,
						// whatever its field.
						if (this._omitTaggedFieldsOnReplaceAll && reference.HasFormatsForProperty(property))
						{
							continue;
						}

						var value = property.GetValueAsString(reference);
						// Regex mode works as in ReplaceAsync; the property is counted even when
						// the pattern left it unchanged.
						if (this.searchEditor.Text.Length > 3 && this.searchEditor.Text.StartsWith("RX_", StringComparison.Ordinal))
						{
							value = Regex.Replace(value, this.searchEditor.Text.Substring(3), this.replaceEditor.Text);
							property.SetValue(reference, value);
							count++;
						}
						else
						{
							// For a negated query, only empty values are filled with the
							// replacement; non-empty values, and an empty replacement, leave the
							// property as it is.
							if (this._query.QueryType == QueryType.NegatedString)
							{
								if (string.IsNullOrEmpty(value))
								{
									if (string.IsNullOrEmpty(this.replaceEditor.Text))
										continue;

									property.SetValue(reference, this.replaceEditor.Text);
									count++;
								}
							}
							else
							{
								var replacedValue = value;

								// Matches are spliced from last to first so each splice keeps the
								// indices of earlier matches valid. For "a-b-a" with matches at 0
								// and 4 and the replacement "xy", index 4 gives "a-b-xy", then
								// index 0 gives "xy-b-xy".
								for (var i = propertyHit.RegexMatches.Count - 1; i >= 0; i--)
								{
									var match = propertyHit.RegexMatches[i];

									// Zero-length matches are skipped.
									if (string.IsNullOrEmpty(match.Value))
										continue;

									replacedValue = StringUtility.FormatString("{0}{1}{2}",
										replacedValue.Substring(0, match.Index),
										this.replaceEditor.Text,
										replacedValue.Substring(match.Index + match.Length));
								}

								// Unchanged values are neither written nor counted.
								if (value.Equals(replacedValue, StringComparison.Ordinal))
									continue;

								property.SetValue(reference, replacedValue);
								count++;
							}
						}
					}
				}

				var message = StringUtility.FormatSmart(Strings.ReplaceAllFinished, count);
				MessageBox.Show(this, message, this._mainForm.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				this._eventsSuspended = eventsSuspended;
				// Reset runs on every exit, including the early returns, so the next action starts
				// a new search.
				Reset();
			}
		}

		/// <summary>
		/// Drops the search so the next Find Next or Replace All runs a new one. Both start buttons
		/// need at least one checked field and a search text that differs ordinally from the
		/// replace text; Replace stays off until Find Next shows a match.
		/// </summary>
		private void Reset()
		{
			this._referenceMatches = null;
			this._currentReferenceIndex = -1;

			var canProcess = this._displayCollection.Any(item => item.IsChecked) &&
							!this.searchEditor.Text.Equals(this.replaceEditor.Text, StringComparison.Ordinal);

			this.replaceAllButton.Enabled = canProcess;
			this.findNextButton.Enabled = canProcess;
			this.replaceButton.Enabled = false;

			this.UpdateSearchReplaceStatusBar();
		}

		/// <summary>
		/// Makes the current reference active on the main form under _eventsSuspended, so
		/// mainForm_ActiveReferenceChanged does not Reset the search, then finds the editor control
		/// for the hit's property and highlights the match in it. A hit with a null property is
		/// shown only as the active reference.
		/// </summary>
		private void ShowCurrentMatch()
		{
			var reference = this._referenceMatches[this._currentReferenceIndex];

			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;
				this._mainForm.ActiveReference = reference;

				var currentHits = this._propertyHits[this._currentPropertyHitIndex];
				var currentMatch = currentHits.RegexMatches[this._currentRegexMatchIndex];

                if (currentHits.Property is not ReferencePropertyDescriptor property)
                    return;

                var control = this._mainForm.GetControlForProperty(property);
                this.UpdateAdditionalFieldsForm(control);
                this.UpdateMatchTextEditor(currentMatch, control);
            }
			finally
			{
				this._eventsSuspended = eventsSuspended;
			}
		}

		/// <summary>
		/// Tracks the AdditionalFieldsForm that hosts the match's control, if any. A previously
		/// tracked window is closed when the match is not in it, with _eventsSuspended set so its
		/// FormClosed handler does not Reset; a new window gets a FormClosed handler and this form
		/// takes focus back.
		/// </summary>
		private void UpdateAdditionalFieldsForm(Control control)
		{
			var form = control is not null &&
					control.TopLevelControl is AdditionalFieldsForm ? control.TopLevelControl as AdditionalFieldsForm : null;

			if (this._additionalFieldsForm is not null &&
				(form is null || form != this._additionalFieldsForm))
			{
				var eventsSuspended = this._eventsSuspended;
				try
				{
					this._eventsSuspended = true;
					this._additionalFieldsForm.Close();
				}
				finally
				{
					this._eventsSuspended = eventsSuspended;
				}
			}

			if (form is not null)
			{
				this._additionalFieldsForm = form;
				this._additionalFieldsForm.FormClosed += this.additionalFieldsForm_FormClosed;
				this.Activate();
			}
		}

		/// <summary>
		/// Only TextEditor controls are highlighted: the match is selected, painted yellow and
		/// scrolled into view, and the editor is remembered for RemoveLastHighlight. Match
		/// positions are used directly as indices into the editor's text.
		/// </summary>
		private void UpdateMatchTextEditor(RegexMatchHelper match, Control control)
		{
			if (control is not ZenlaNia.Controls.TextEditor textEditor)
				return;

			textEditor.Select(match.Index, match.Length);
			textEditor.SelectionBackColor = KnownColors.HighlightYellow;
			textEditor.ScrollToCaret();

			this._lastTextEditor = textEditor;
		}

		/// <summary>
		/// Fetches the current reference's property hits for _query and copies them into
		/// PropertyHitHelper and RegexMatchHelper objects whose indices ReplaceAsync can shift. A
		/// property that is not a ReferencePropertyDescriptor becomes null.
		/// </summary>
		private async Task UpdatePropertyHits()
		{
			var querySettings = QueryEngine.GetDefaultSettings(Program.Engine);
			var propertyHits = await QueryEngine.GetPropertyHitsAsync(this._referenceMatches[this._currentReferenceIndex], this._query, querySettings);

			this._propertyHits = propertyHits
				.ToList()
				.ConvertAll(propertyHit => new PropertyHitHelper(
					propertyHit.Property as ReferencePropertyDescriptor,
					propertyHit.RegexMatches.ToList().ConvertAll(regexMatch => new RegexMatchHelper(regexMatch.Index, regexMatch.Length))));
		}

		/// <summary>
		/// Shows how many references are searched (all of the project's when the main form's filter
		/// is empty, otherwise the filtered count), plus the match count while a search is active.
		/// </summary>
		private void UpdateSearchReplaceStatusBar()
		{
			string text;

			if (this._referenceMatches is null)
			{
				if (this._mainForm.ReferenceEditorFilterSet.IsEmpty)
					text = StringUtility.FormatSmart(ControlTexts.SearchReplaceForm_StatusBarAll, this.Project.References.Count);
				else
					text = StringUtility.FormatSmart(ControlTexts.SearchReplaceForm_StatusBarFilter, this._mainForm.GetFilteredReferences().Count());
			}
			else
			{
				if (this._mainForm.ReferenceEditorFilterSet.IsEmpty)
					text = StringUtility.FormatSmart(ControlTexts.SearchReplaceForm_StatusBarAll_Matches, this.Project.References.Count, this._referenceMatches.Count);
				else
					text = StringUtility.FormatSmart(ControlTexts.SearchReplaceForm_StatusBarFilter_Matches, this._mainForm.GetFilteredReferences().Count(), this._referenceMatches.Count);
			}

			this.statusBar.Text = text;
		}

		/// <summary>
		/// Detaches from the closed window and forgets it if it is the tracked one; a close outside
		/// a suspended section also resets the search.
		/// </summary>
		private void additionalFieldsForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			var form = (AdditionalFieldsForm) sender;
			form.FormClosed -= this.additionalFieldsForm_FormClosed;

			if (form != this._additionalFieldsForm)
				return;

			this._additionalFieldsForm = null;

			if (!this._eventsSuspended)
				this.Reset();
		}

		/// <summary>
		/// Applies the header checkbox to every row. A click on a three-state box can land on
		/// Indeterminate, which is turned into Unchecked so the box only toggles between all and
		/// none; the nested CheckStateChanged that this raises is ignored through _eventsSuspended.
		/// Item changes are made with list change events off and announced by one ResetBindings
		/// call.
		/// </summary>
		private void allCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			if (this._eventsSuspended)
				return;

			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;
				this._displayCollection.RaiseListChangedEvents = false;

				switch (this.allCheckBox.CheckState)
				{
					case CheckState.Checked:
						foreach (var item in this._displayCollection)
							item.IsChecked = true;
						break;

					case CheckState.Indeterminate:
						this.allCheckBox.CheckState = CheckState.Unchecked;
						foreach (var item in this._displayCollection)
							item.IsChecked = false;
						break;

					case CheckState.Unchecked:
						foreach (var item in this._displayCollection)
							item.IsChecked = false;
						break;

				}
			}
			finally
			{
				this._displayCollection.RaiseListChangedEvents = true;
				// ResetBindings runs after events are back on, so the reset notice reaches the
				// grid and displayCollection_ListChanged.
				this._displayCollection.ResetBindings();
				this._eventsSuspended = eventsSuspended;
			}
		}

		private void cancelledButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Any change to the rows restarts the search and derives the header checkbox from them:
		/// all checked, none checked, or Indeterminate for a mix. _eventsSuspended keeps
		/// allCheckBox_CheckStateChanged from acting on this, which would otherwise turn
		/// Indeterminate into Unchecked and clear every row.
		/// </summary>
		private void displayCollection_ListChanged(object sender, ListChangedEventArgs e)
		{
			this.Reset();

			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;

				if (this._displayCollection.All(item => item.IsChecked))
					this.allCheckBox.CheckState = CheckState.Checked;
				else if (this._displayCollection.All(item => !item.IsChecked))
					this.allCheckBox.CheckState = CheckState.Unchecked;
				else
					this.allCheckBox.CheckState = CheckState.Indeterminate;
			}
			finally
			{
				this._eventsSuspended = eventsSuspended;
			}
		}

		private void editEquivalentCharactersLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The equivalent-character list changes what matches, so the search restarts after the
			// dialog closes.
			this.ProjectShell.ShowEquivalentCharactersListDialog(this);
			this.Reset();
		}

		private void fieldsGrid_CellChange(object sender, CellEventArgs e)
		{
			// Commits the edited cell at once so a checkbox change reaches the bound item without
			// leaving the cell.
			this.fieldsGrid.UpdateData();
		}

		/// <summary>
		/// A click on any cell of a row, including the disabled name cell, toggles that row's item;
		/// the guards ignore other grids, rows without an item and clicks made during the form's
		/// own changes.
		/// </summary>
		private void fieldsGrid_ClickCell(object sender, ClickCellEventArgs e)
		{
			if (sender is not ZenlaNia.Controls.UltraGrid grid || grid != this.fieldsGrid)
				return;

			if (e.Cell is not UltraGridCell cell)
				return;

			if (cell.Row is not UltraGridRow row)
				return;

			if (row.ListObject is not SearchReplaceDisplayItem item)
				return;

			if (this._eventsSuspended)
				return;

			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;
				this._displayCollection.RaiseListChangedEvents = false;
				item.IsChecked = !item.IsChecked;
			}
			finally
			{
				this._displayCollection.RaiseListChangedEvents = true;
				this._displayCollection.ResetBindings();
				this._eventsSuspended = eventsSuspended;
			}
		}

		/// <summary>
		/// Space toggles the active row's item, the same way a click does.
		/// </summary>
		private void fieldsGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != ' ')
				return;

			if (sender is not ZenlaNia.Controls.UltraGrid grid || grid != this.fieldsGrid)
				return;

			if (grid.ActiveRow is not UltraGridRow row)
				return;

			if (row.ListObject is not SearchReplaceDisplayItem item)
				return;

			if (this._eventsSuspended)
				return;

			var eventsSuspended = this._eventsSuspended;
			try
			{
				this._eventsSuspended = true;
				this._displayCollection.RaiseListChangedEvents = false;
				item.IsChecked = !item.IsChecked;
			}
			finally
			{
				this._displayCollection.RaiseListChangedEvents = true;
				this._displayCollection.ResetBindings();
				this._eventsSuspended = eventsSuspended;
			}
		}

		/// <summary>
		/// Parser errors from the typed search text are shown as a warning; other exceptions are
		/// not caught here.
		/// </summary>
		private async void findNextButton_Click(object sender, EventArgs e)
		{
			try
			{
				await this.FindNextAsync();
			}
			catch (ParserException exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(this, SearchForm.GetParserExceptionText(exception), ((Form) this).ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void focusTimer_Tick(object sender, EventArgs e)
		{
			// Stopping on the first tick makes the timer fire once.
			focusTimer.Stop();
			this.searchEditor.Select();
		}

		/// <summary>
		/// Only active-reference changes made outside the form's own steps restart the search;
		/// ShowCurrentMatch sets the flag when it moves the selection.
		/// </summary>
		private void mainForm_ActiveReferenceChanged(object sender, EventArgs e)
		{
			if (this._eventsSuspended)
				return;

			this.Reset();
		}

		private void mainForm_ReferenceEditorFilters_CollectionChanged(object sender, ZenlaNia.Collections.CollectionChangedEventArgs<ReferenceFilter> e)
		{
			// A filter change alters which references are searched, so the search restarts
			// whatever the flag.
			this.Reset();
		}

		private void matchOptionsCheckBoxes_CheckedChanged(object sender, EventArgs e)
		{
			// Case, whole-word and equivalent-character options change the matches, so the search
			// restarts.
			this.Reset();
		}

		/// <summary>
		/// Switches between the full layout and a compact one that keeps only the title, this link
		/// and the button row, then moves the button row and resizes the form to fit.
		/// </summary>
		private void minMaxLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (this.fieldsGrid.Visible)
			{
				this.replaceAllButton.Top = this.searchEditor.Top;
				this.searchLabel.Visible = false;
				this.searchEditor.Visible = false;
				this.replaceLabel.Visible = false;
				this.replaceEditor.Visible = false;
				this.matchCaseCheckBox.Visible = false;
				this.matchWholeWordCheckBox.Visible = false;
				this.matchEquivalentCharactersCheckBox.Visible = false;
				this.editEquivalentCharactersLabel.Visible = false;
				this.fieldsLabel.Visible = false;
				this.allCheckBox.Visible = false;
				this.fieldsGrid.Visible = false;
				this.minMaxLabel.Text = ControlTexts.SearchReplaceForm_Full;
			}
			else
			{
				// If ScaleY(20) is 20, the designer sizes put the button row at 224 + 233 + 20 =
				// 477.
				this.replaceAllButton.Top = this.fieldsGrid.Top + this.fieldsGrid.Height + Control2.ScaleY(20);
				this.searchLabel.Visible = true;
				this.searchEditor.Visible = true;
				this.replaceLabel.Visible = true;
				this.replaceEditor.Visible = true;
				this.matchCaseCheckBox.Visible = true;
				this.matchWholeWordCheckBox.Visible = true;
				this.matchEquivalentCharactersCheckBox.Visible = true;
				this.editEquivalentCharactersLabel.Visible = true;
				this.fieldsLabel.Visible = true;
				this.allCheckBox.Visible = true;
				this.fieldsGrid.Visible = true;
				this.minMaxLabel.Text = ControlTexts.SearchReplaceForm_Compact;
			}

			this.replaceButton.Top = this.replaceAllButton.Top;
			this.findNextButton.Top = this.replaceAllButton.Top;
			this.cancelledButton.Top = this.replaceAllButton.Top;
			// The form height is the bottom of the button row plus a scaled margin of 70.
			this.Height = this.replaceAllButton.Top + this.replaceAllButton.Height + Control2.ScaleY(70);
		}

		/// <summary>
		/// References added or removed by the form's own replacements are ignored; other changes
		/// restart the search.
		/// </summary>
		private void ProjectReferences_CollectionChanged(object sender, CollectionChangedEventArgs<Reference> e)
		{
			if (this._eventsSuspended)
				return;

			this.Reset();
		}

		/// <summary>
		/// Handlers are taken off _mainForm first. The dialog closes when the shell no longer has a
		/// primary main form; otherwise the handlers are attached again and the search restarts.
		/// </summary>
		private void ProjectShell_PrimaryMainFormChanged(object sender, EventArgs e)
		{
			this.ObserveMainForm(start: false);

			if (this.ProjectShell.PrimaryMainForm is null)
			{
				this.Close();
			}
			else
			{
				this.ObserveMainForm(start: true);
				this.Reset();
			}
		}

		/// <summary>
		/// Parser errors are shown as a warning, as for Find Next.
		/// </summary>
		private async void replaceButton_Click(object sender, EventArgs e)
		{
			try
			{
				await this.ReplaceAsync();
			}
			catch (ParserException exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(this, SearchForm.GetParserExceptionText(exception), ((Form) this).ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Parser errors are shown as a warning, as for Find Next.
		/// </summary>
		private async void replaceAllButton_Click(object sender, EventArgs e)
		{
			try
			{
				await this.ReplaceAllAsync();
			}
			catch (ParserException exception)
			{
				Telemetry.TrackException(exception);
				MessageBox.Show(this, SearchForm.GetParserExceptionText(exception), ((Form) this).ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Changing either text restarts the search and rechecks whether the two texts differ.
		/// </summary>
		private void replaceEditor_TextChanged(object sender, EventArgs e)
		{
			this.Reset();
		}

		private void searchEditor_TextChanged(object sender, EventArgs e)
		{
			this.Reset();
		}

		#endregion Methods (43)

		#region Classes (2)

		/// <summary>
		/// Mutable copy of one property hit; Property is null when the hit's property was not a
		/// ReferencePropertyDescriptor.
		/// </summary>
		private class PropertyHitHelper
		{
			#region Constructors (1)

			public PropertyHitHelper(ReferencePropertyDescriptor property, List<RegexMatchHelper> regexMatches)
			{
				this.Property = property;
				this.RegexMatches = regexMatches;
			}

			#endregion Constructors (1)

			#region Properties (2)

			public ReferencePropertyDescriptor Property { get; private set; }

			public List<RegexMatchHelper> RegexMatches { get; private set; }

			#endregion Properties (2)
		}

		/// <summary>
		/// Position of one match in a property value; Index has a setter so ReplaceAsync can shift
		/// later matches after a splice.
		/// </summary>
		private class RegexMatchHelper
		{
			#region Constructors (1)

			public RegexMatchHelper(int index, int length)
			{
				this.Index = index;
				this.Length = length;
			}

			#endregion Constructors (1)

			#region Properties (2)

			public int Index { get; set; }

			public int Length { get; set; }

			#endregion Properties (2)
		}

		#endregion Classes (2)
	}
}
