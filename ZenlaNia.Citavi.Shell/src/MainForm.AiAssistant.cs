using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Desktop.Services.AI;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Threading;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Drawing;
using Task = System.Threading.Tasks.Task;
using System.Diagnostics;
using System.Configuration;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm
	{
		#region Methods (26)

		private async System.Threading.Tasks.Task ProcessSingleReferenceForImportAsync(
			Reference reference,
			bool entryCopyFile,
			List<Reference> referencesNeedingSaveLocalCopy)
		{
			// The shared lookup list is reset first so that SearchMoreFieldsAsync only sees the
			// identifier found for this reference and never one left over from the previous
			// reference in the batch.
			_referenceIdentifierLookupItems.Clear();

			(string identifier, DataExchange.ReferenceIdentifierType identifierType) = GetReferenceIdentifier(reference);
			// A reference with no DOI, PubMed ID or arXiv ID is left as it is. Neither caching nor
			// metadata lookup runs for it.
			if (string.IsNullOrEmpty(identifier)) return;

			List<DataExchange.ReferenceIdentifier> referenceIdentifiers = _referenceIdentifierSupport
				.FindIdentifier(identifier, identifierType, false, true, false);

			// When the identifier support finds nothing, the reference also skips attachment
			// caching, because caching sits after this check.
			if (!referenceIdentifiers.Any()) return;

			if (entryCopyFile && !string.IsNullOrWhiteSpace(reference.OnlineAddress))
			{
				CacheRemoteAttachmentsForReference(reference, referencesNeedingSaveLocalCopy);
			}

			// Only the first identifier match is used. It must be added before the call below,
			// which reads item [0] of this list.
			_referenceIdentifierLookupItems.Add(referenceIdentifiers[0]);
			await SearchMoreFieldsAsync(Project, reference);
		}

		private void CacheRemoteAttachmentsForReference(
			Reference reference,
			List<Reference> referencesNeedingSaveLocalCopy)
		{
			// All locations that should be cached: matching the online URL or pending.
			IEnumerable<Location> locationsToCache = reference.Locations
				.Where(x =>
					x.Address.UriString == reference.OnlineAddress ||
					x.Address.CachingStatus == CachingStatus.Waiting);

			// The first location that ends the loop stops all further caching attempts for this
			// reference.
			TryCacheFirstAvailableLocation(reference, locationsToCache);

			// After the primary caching attempt, check if any locations still need local save.
			reference.Locations.ForEach(x => x.Address.RefreshCachingStatus());
			// Any location still pending after the attempt puts the reference on the list that
			// later gets PreviewControl.SaveLocalCopy.
			if (reference.Locations.Any(x => x.Address.CachingStatus == CachingStatus.Waiting))
			{
				referencesNeedingSaveLocalCopy.Add(reference);
			}
		}

		private void TryCacheFirstAvailableLocation(
			Reference reference,
			IEnumerable<Location> locations)
		{
			// Sequential caching: stop at the first location that needs no further caching.
			foreach (Location location in locations)
			{
				if (TryCacheLocation(reference, location))
				{
					return;
				}
			}
		}

		/// <summary>
		/// Returns true when caching can stop for this reference, and false after a download was
		/// tried.
		/// </summary>
		private bool TryCacheLocation(Reference reference, Location location)
		{
			// The handler is detached before the statuses are refreshed, so the refresh and the
			// coming download do not raise this form's location change handling.
			UnsubscribeLocationPropertyChanged(location);
			reference.Locations.ForEach(x => x.Address.RefreshCachingStatus());

			// Skip if already cached, or if any location in the reference already owns a cache file.
			bool hasCache = location.Address.CachingStatus == CachingStatus.Available ||
							reference.Locations.Any(x => !string.IsNullOrEmpty(x.Address.CacheFilePath));

			if (hasCache) return true;

			StartAndWaitForCacheTask(location);
			return false;
		}

		private void StartAndWaitForCacheTask(Location location)
		{
			// The same address serves as both the relayed and the overriding URI, and no
			// credentials or proxy authentication are sent.
			RemoteUriCacheInfo remoteUriCacheInfo = new RemoteUriCacheInfo
			{
				RelayedUri = new Uri(location.Address.UriString),
				IsAuthenticationRequired = false,
				Credentials = null,
				WebProxyCredentials = null,
				IsWebProxyAuthenticationRequired = false,
				OverridingUri = new Uri(location.Address.UriString)
			};

			CacheRemoteUriAttachmentTask backgroundTask = new CacheRemoteUriAttachmentTask(location.Address)
			{
				RemoteUriCacheInfo = remoteUriCacheInfo
			};

			backgroundTask.Start();
			// The download is started and then waited for on the calling thread. The caller
			// continues only after the wait ends.
			WaitForCacheTaskCompletion(backgroundTask, location);
		}

		private static void WaitForCacheTaskCompletion(
			CacheRemoteUriAttachmentTask backgroundTask,
			Location location)
		{
			// Polls every 500 ms for at most 10 rounds, so the wait is capped at about 5 seconds
			// (10 × 500 ms) plus the final check. The loop also ends as soon as the task leaves
			// the Busy state.
			int timeoutCounter = 0;
			while (backgroundTask.Status == BackgroundTaskStatus.Running)
			{
				// Success means a cache file path is set while the status reads Available. The task
				// is then cancelled, because the file is already there.
				bool succeeded = location.Address.CachingStatus == CachingStatus.Available &&
								 !string.IsNullOrEmpty(location.Address.CacheFilePath);
				bool timedOut = timeoutCounter >= 10;

				if (succeeded || timedOut)
				{
					backgroundTask.Cancel();
					break;
				}

				System.Threading.Thread.Sleep(500);   // short sleep between polls
				timeoutCounter++;
			}
		}

		private void StoreOriginalUrlsForReferences(List<Reference> references)
		{
			// Cache original URLs for file naming before local copies are saved.
			foreach (Reference reference in references)
			{
				// Only the first location is taken as the original URL, keyed by the reference
				// object, so that file naming can use it before local copies replace the address.
				Location onlineLocation = reference.Locations.FirstOrDefault();
				if (onlineLocation?.Address != null && !string.IsNullOrEmpty(onlineLocation.Address.UriString))
				{
					_aiReferenceOriginalUrls[reference] = onlineLocation.Address.UriString;
				}
			}
		}

		/// <summary>
		/// Expects a non-empty list, because selectedReferences[0] becomes the active reference.
		/// </summary>
		private void AddReferencesToProject(List<Reference> selectedReferences)
		{
			ImportGroup projectGroup = new ImportGroup(Project, ImportGroupType.AIAssistant);
			projectGroup.References.AddRange(selectedReferences);
			AISearchPaperFields searchPaperFields = new AISearchPaperFields();
			searchPaperFields.SearchText = findPapersTextEditorTemp;
			searchPaperFields.IncludePdfOnly = AiAssistant_FindSearchCheckBox.Checked;
			// The import group's notes keep the search text and the PDF-only flag as JSON, which
			// tags the batch with the query that produced it.
			projectGroup.Notes = JsonConvert.SerializeObject(searchPaperFields, ShellJsonConfig.Entities);
			Project.ImportGroups.Add(projectGroup);
			// The references are added both to the import group and to the project, and the group
			// is added to the project before the references.
			Project.References.AddRange(selectedReferences);
			ProjectShell.PrimaryMainForm.ActiveReference = selectedReferences[0];
			OldReference = ProjectShell.PrimaryMainForm.ActiveReference;
		}

		private void SaveLocalCopiesForReferences(List<Reference> references)
		{
			foreach (Reference reference in references)
			{
				PreviewControl.SaveLocalCopy(reference);
			}
		}

		private void SetDefaultLocationsForReferences(List<Reference> references)
		{
			foreach (Reference reference in references)
			{
				Location defaultLocation = reference.Locations.GetDefaultFileLocation();
				if (defaultLocation != null)
				{
					// An existing default location entry for the same reference Id is overwritten.
					Project.ProjectUserSettings.DefaultLocations[reference.Id] = defaultLocation.Id;
				}
			}
		}

		private void FinalizeImport(List<Reference> selectedReferences)
		{
			// The reference editor filter is replaced so that it shows only this import batch.
			ReferenceFilter lastImportFilter = new ReferenceFilter(selectedReferences, ReferenceFilterTypeInternal.LastImport);
			ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { lastImportFilter });
			// The success message appears only when something was actually selected.
			if (selectedReferences.Any())
			{
				MessageBox.Show(Strings.AiSaveReferenceSuccessMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// Re-evaluate the save button: saved rows are now disabled.
			AiAssistantSearchResultsGrid.Refresh();
			// The Value casts expect every checkbox cell to hold a bool.
			AiAssistant_SaveReferencesButton.Enabled = AiAssistantSearchResultsGrid.Rows.Any(row => row.Cells[INDEX_OF_CHECKBOX].Activation != Activation.Disabled && (bool)row.Cells[INDEX_OF_CHECKBOX].Value);
		}

		/// <summary>
		/// Clears the right-side preview and detail fields without touching the left search inputs.
		/// </summary>
		private void ClearAIAssistantPreviewAndDetails()
		{
			// Drop the cached reference.
			_activeAIReference = null;
			abstractTextBox.Text = "";
			summaryTextBox.Text = "";

			// Remove the visible preview.
			PreviewControl.ShowNoPreview();

			// Refresh the preview tools of the right pane.
			RefreshRightPanePreviewTools();
		}

		/// <summary>
		/// Clears the search input and resets every result-related widget.
		/// Call this when starting a new search or returning to a clean state.
		/// </summary>
		private void ClearAIAssistantFields()
		{
			// No useful message until the next search finishes.
			AiAssistant_NoResultsLabel.Text = "";
			AiAssistant_NoResultsLabel.Visible = false;

			// Hide the records-count banner because the previous result set is gone.
			AiAssistant_RecordsCountTextLabel.Text = "";
			AiAssistant_RecordsCountTextLabel.Visible = false;

			// Clear the user's query.
			AiAssistant_FindPapersTextEditor.Text = "";

			// Uncheck the "include PDF only" toggle.
			AiAssistant_FindSearchCheckBox.Checked = false;

			// Hide the save button, the grid, and the pagination button.
			AiAssistant_SaveReferencesButton.Visible = false;
			AiAssistantSearchResultsGrid.Visible = false;
			AiAssistant_MoreResultsButton.Visible = false;

			// Tear down the preview and detail panel while keeping the inputs above untouched.
			ClearAIAssistantPreviewAndDetails();
		}
		private void LocalizeAiAssistantTooltips()
		{
			if (AiAssistantSearchResultsGrid?.Rows != null && Project?.DesktopProjectConfiguration != null)
			{
				bool shouldRestrict = CitaviEngine.LicenseManager.ShouldRestrictTrialUserAccess(Project.DesktopProjectConfiguration);

				foreach (UltraGridRow row in AiAssistantSearchResultsGrid.Rows)
				{
					if (row.Cells[INDEX_OF_CHECKBOX].Activation == Activation.Disabled && shouldRestrict)
					{
						row.ToolTipText = ControlTexts.MainForm_AiAssistant_TrialUserRestrictionTooltip;
					}
				}
			}
		}

		/// <summary>
		/// Returns the best identifier found on the reference, preferring DOI, then PubMed ID, then arXiv ID.
		/// Returns (null, default) when none is populated.
		/// </summary>
		private (string identifier, DataExchange.ReferenceIdentifierType type) GetReferenceIdentifier(Reference reference)
		{
			// The order sets the priority. For example, a reference holding both a DOI and a
			// PubMed ID is looked up by its DOI.
			if (!string.IsNullOrEmpty(reference.Doi))
				return (reference.Doi, DataExchange.ReferenceIdentifierType.Doi);

			if (!string.IsNullOrEmpty(reference.PubMedId))
				return (reference.PubMedId, DataExchange.ReferenceIdentifierType.PubMedId);

			if (!string.IsNullOrEmpty(reference.ArxivId))
				return (reference.ArxivId, DataExchange.ReferenceIdentifierType.Arxiv);

			return (null, DataExchange.ReferenceIdentifierType.Unknown);
		}
		/// <summary>
		/// Looks up extra metadata for the reference's identifier and copies the fields onto the saved reference.
		/// Failures are logged and swallowed: the reference is still saved, just without the enrichment.
		/// </summary>
		private async System.Threading.Tasks.Task SearchMoreFieldsAsync(
			Project project,
			Reference reference)
		{
			try
			{
				// Nothing to enrich when the caller found no identifier.
				if (_referenceIdentifierLookupItems.Count == 0) return;

				LookupReferenceIdentifierItem item = (LookupReferenceIdentifierItem)_referenceIdentifierLookupItems[0];
				await GenericProgressDialog.RunTask(this, async () =>
				{
					item.Reference = await _referenceIdentifierSupport.FindReferenceAsync(
						project.Engine.TransformerManager,
						null,
						project,
						item.ReferenceIdentifier,
						CancellationToken.None);

					if (item.Reference != null)
					{
						// The fetched reference is copied only when the lookup returned one. A
						// null result leaves the saved reference unchanged.
						UpdateReferenceDetails(reference, item.Reference);
					}
				}, Strings.AiSearchPaperProgressMessage);
			}
			catch (Exception ignored)
			{
				// Any failure, including inside the progress dialog, is recorded and otherwise
				// ignored, so saving continues.
				Telemetry.TrackException(ignored);
			}
		}
		/// <summary>
		/// Copies the search-relevant fields from a freshly fetched reference into the saved reference.
		/// </summary>
		private void UpdateReferenceDetails(Reference existingReference, Reference newReference)
		{
			// Scalar fields are overwritten even when the fetched value is null, so existing
			// values can be cleared.
			existingReference.AccessDate = newReference?.AccessDate;
			existingReference.Additions = newReference?.Additions;
			existingReference.Affiliation = newReference?.Affiliation;
			existingReference.BibTeXKey = newReference?.BibTeXKey;
			existingReference.CitationKey = newReference?.CitationKey;
			// newReference is dereferenced directly here and in the other list blocks. The caller
			// passes it only when it is non-null.
			if (newReference.Collaborators.Count > 0)
			{
				foreach (Person collaborator in newReference.Collaborators)
				{
					// Persons, groups and publishers are appended, not replaced. Running this
					// twice on the same reference adds them again.
					existingReference.Collaborators.Add(collaborator.LastName, collaborator.FirstName, collaborator.MiddleName, string.Empty, string.Empty);
				}
			}
			existingReference.CreatedBy = newReference?.CreatedBy;
			existingReference.CustomField1 = newReference?.CustomField1;
			existingReference.CustomField2 = newReference?.CustomField2;
			existingReference.CustomField3 = newReference?.CustomField3;
			existingReference.CustomField4 = newReference?.CustomField4;
			existingReference.CustomField5 = newReference?.CustomField5;
			existingReference.CustomField6 = newReference?.CustomField6;
			existingReference.CustomField8 = newReference?.CustomField8;
			existingReference.CustomField9 = newReference?.CustomField9;
			existingReference.Edition = newReference?.Edition;
			if (newReference.Editors.Count > 0)
			{
				foreach (Person editor in newReference.Editors)
				{
					existingReference.Editors.Add(editor.LastName, editor.FirstName, editor.MiddleName, string.Empty, string.Empty);
				}
			}
			if (newReference.Groups.Count > 0)
			{
				foreach (Group group in newReference.Groups)
				{
					existingReference.Groups.Add(group.Name);
				}
			}
			existingReference.HasLabel1 = newReference.HasLabel1;
			existingReference.HasLabel2 = newReference.HasLabel2;
			existingReference.Isbn = newReference.Isbn;
			existingReference.Language = newReference?.Language;
			existingReference.LanguageCode = newReference?.LanguageCode;
			existingReference.Notes = newReference?.Notes;
			existingReference.Number = newReference?.Number;
			existingReference.NumberOfVolumes = newReference?.NumberOfVolumes;
			existingReference.OriginalPublication = newReference?.OriginalPublication;
			existingReference.OriginalCheckedBy = newReference?.OriginalCheckedBy;
			existingReference.ParallelTitle = newReference?.ParallelTitle;
			existingReference.Periodical = newReference?.Periodical;
			existingReference.PlaceOfPublication = newReference?.PlaceOfPublication;
			existingReference.PmcId = newReference?.PmcId;
			existingReference.PubMedId = newReference?.PubMedId;
			existingReference.Price = newReference?.Price;
			if (newReference.Publishers.Count > 0)
			{
				foreach (Publisher publisher in newReference.Publishers)
				{
					existingReference.Publishers.Add(publisher.FullName);
				}
			}
			existingReference.Rating = newReference.Rating;
			existingReference.ReferenceType = newReference?.ReferenceType;
			existingReference.SeriesTitle = newReference?.SeriesTitle;
			existingReference.ShortTitle = newReference?.ShortTitle;
			existingReference.ShortTitleUpdateType = newReference.ShortTitleUpdateType;
			existingReference.Subtitle = newReference?.Subtitle;
			existingReference.SubtitleTagged = newReference?.SubtitleTagged;
			existingReference.TranslatedTitle = newReference?.TranslatedTitle;
			existingReference.UniformTitle = newReference?.UniformTitle;
		}
		private void AiAssistant_FindPapersAttributionLabel_Click(object sender, EventArgs e)
		{
			// Nothing opens when the app setting is absent or empty.
			string semanticScholarUrl = ConfigurationManager.AppSettings["SemanticScholarUrl"];
			if (!string.IsNullOrEmpty(semanticScholarUrl))
			{
				Process.Start(new ProcessStartInfo { FileName = semanticScholarUrl, UseShellExecute = true });
				// The link is recoloured only after it was opened.
				this.AiAssistant_FindPapersAttributionLabel.LinkColor = System.Drawing.Color.OrangeRed;
			}
		}
		private async Task<string> SearchPapersAsync(string editorText)
		{
			string paperApiResponse = null;
			try
			{
				// The two requests differ only in IncludePapersWithPdfOnly.
				if (AiAssistant_FindSearchCheckBox.Checked)
				{
					await GenericProgressDialog.RunTask(this, async () =>
					{
						paperApiResponse = await AiApiService.Instance.GetSemanticPapersAsync(new SearchPaperRequest
						{
							QueryText = editorText,
							Fields = "paperId,title,authors,openAccessPdf,year,tldr,abstract,publicationTypes,publicationDate,journal,externalIds",
							Limit = 10,
							PublicationTypes = "JournalArticle",
							Year = "",
							Offset = this.offset,
							IncludePapersWithPdfOnly = true
						});
					}, Strings.AiSearchPaperProgressMessage);


				}
				else
				{
					await GenericProgressDialog.RunTask(this, async () =>
					{
						paperApiResponse = await AiApiService.Instance.GetSemanticPapersAsync(new SearchPaperRequest
						{
							QueryText = editorText,
							Fields = "paperId,title,authors,openAccessPdf,year,tldr,abstract,publicationTypes,publicationDate,journal,externalIds",
							Limit = 10,
							PublicationTypes = "JournalArticle",
							Year = "",
							Offset = this.offset
						});
					}, Strings.AiSearchPaperProgressMessage);
				}
				// The paging offset advances only after a request that did not throw, so a failed
				// page is requested again with the same offset next time.
				this.offset += limit;
			}
			catch (System.Net.Http.HttpRequestException ex)
			{
				HandleError(ex);
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
			// The result is null when the request failed or threw.
			return paperApiResponse;
		}
		private void AiAssistantSearchResultsGrid_ClickCell(object sender, ClickCellEventArgs e)
		{
			// Only checkbox cells get toggled.
			if (e.Cell == null || e.Cell.Column.Index != INDEX_OF_CHECKBOX) return;

			// Disabled rows are already saved to the project: nothing to toggle.
			if (e.Cell.Row.Cells[INDEX_OF_CHECKBOX].Activation == Activation.Disabled) return;

			// Flip the checkbox state.
			bool isChecked = (bool)e.Cell.Row.Cells[INDEX_OF_CHECKBOX].Value;
			// Disabled rows never reach this point, so saved or duplicate rows keep their value.
			bool newValue = !isChecked;
			e.Cell.Row.Cells[INDEX_OF_CHECKBOX].Value = newValue;

			// Save button is only useful when at least one enabled row is checked.
			AiAssistant_SaveReferencesButton.Enabled = AiAssistantSearchResultsGrid.Rows
				.Any(row => row.Cells[INDEX_OF_CHECKBOX].Activation != Activation.Disabled && (bool)row.Cells[INDEX_OF_CHECKBOX].Value);
		}

		private void AiAssistantSearchResultsGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Sync the row's visual state (checked/disabled/tooltip) with whether the project already holds
			// a matching record — recompute each row because edits or saves can change the answer.
			Reference reference = this.semantic_References[e.Row.Index];
			// Passing false means the disabled state comes only from duplicate detection or the
			// trial restriction.
			UpdateRowState(false, e.Row, reference);
		}

		/// <summary>
		/// Returns true if the references match on SS Id, PubMed ID, DOI, or arXiv ID.
		/// Used to flag search results that already exist in the project.
		/// </summary>
		private bool AiAssistant_IsSearchResultDuplicate(Reference existing, Reference candidate)
		{
			// Match on SS Id first (most specific).
			if (!string.IsNullOrEmpty(existing.SpecificField7) && existing.SpecificField7 == candidate.SpecificField7) return true;

			// Then PubMed ID.
			if (!string.IsNullOrEmpty(existing.PubMedId) && existing.PubMedId == candidate.PubMedId) return true;

			// Then DOI.
			if (!string.IsNullOrEmpty(existing.Doi) && existing.Doi == candidate.Doi) return true;

			// Then arXiv ID.
			if (!string.IsNullOrEmpty(existing.ArxivId) && existing.ArxivId == candidate.ArxivId) return true;

			// A match on any one identifier is enough. No field has to match all the others.
			return false;
		}
		/// <summary>
		/// Brings the grid row's checkbox state in line with the given reference
		/// (already saved, duplicate of an existing project reference, or available to save).
		/// </summary>
		private void UpdateRowState(bool IsSaved, UltraGridRow row, Reference reference)
		{
			// Each call scans all project references, so the cost grows with project size times
			// the number of rows.
			bool isDuplicate = Project.References.Any(projectReference => AiAssistant_IsSearchResultDuplicate(projectReference, reference));
			string existTooltipText = Strings.AiSaveReferenceExistMessage;
			bool isTrialRestricted = Project?.DesktopProjectConfiguration != null && CitaviEngine.LicenseManager.ShouldRestrictTrialUserAccess(Project.DesktopProjectConfiguration);

			if (IsSaved || isDuplicate || isTrialRestricted)
			{
				row.Cells[INDEX_OF_CHECKBOX].Activation = Activation.Disabled;
				if (isTrialRestricted)
				{
					row.ToolTipText = ControlTexts.MainForm_AiAssistant_TrialUserRestrictionTooltip;
				}
				else
				{
					row.ToolTipText = existTooltipText;
				}
				// Saved or duplicate rows show as checked. A row that is only trial-restricted is
				// disabled and unchecked.
				row.Cells[INDEX_OF_CHECKBOX].Value = (IsSaved || isDuplicate);
			}
			else
			{
				// Re-enables a row whose earlier restriction no longer applies, and clears its
				// tooltip.
				row.Cells[INDEX_OF_CHECKBOX].Activation = Activation.AllowEdit;
				row.ToolTipText = string.Empty;
			}
		}
		private void InitializeAiPaperSearch()
		{
			// Builds the layout once, so controls and event handlers are not created twice.
			if (_aiPaperSearchInitialized) return;
			_aiPaperSearchInitialized = true;
			BuildAiPaperSearchLayout();
		}

		private void EnsureAiPaperSearchContentVisible()
		{
			if (_aiPaperSearchContentPanel == null) return;

			// Adds the panel only when it is missing, so it is never added to the container twice.
			if (!explorerBarAiPaperSearchContainer.Controls.Contains(_aiPaperSearchContentPanel))
				explorerBarAiPaperSearchContainer.Controls.Add(_aiPaperSearchContentPanel);

			explorerBarAiPaperSearchContainer.Visible = true;
			_aiPaperSearchContentPanel.Visible = true;
			explorerBarAiPaperSearchContainer.PerformLayout();

			// Focus the query input right away so the user can type immediately.
			_aiPaperSearchQueryEditor?.Select();
		}

		private void BuildAiPaperSearchLayout()
		{
			// Parent (folder content) panel
			_aiPaperSearchContentPanel = new Panel
			{
				Dock = DockStyle.Fill,
				AutoScroll = false,
				Padding = new Padding(8),
			};

			// Bottom: Add Reference button (full width of left pane)
			_aiPaperSearchAddButton = new ZenlaNia.Controls.Button
			{
				Text = StringUtility.FormatSmart(ControlTexts.MainForm_AiPaperSearch_AddToProjectButton, 0),
				Enabled = false,
				Dock = DockStyle.Bottom,
				Height = Control2.ScaleY(CONNECTIVITY_DELAY_SECONDS),
			};
			_aiPaperSearchAddButton.Click += AiPaperSearch_AddButton_Click;

			// Fixed-height input band: label + query editor + char count + inline search button.
			int queryHeightPx = Control2.ScaleY(335);
			int spacingPx = Control2.ScaleY(4);
			// The container height is the editor height plus one spacing above and one below. At
			// 100 % scaling this is 335 + 2 × 4 = 343 px.
			int queryContainerHeightPx = queryHeightPx + (spacingPx * 2);

			Panel inputPanel = new Panel
			{
				Dock = DockStyle.Top,
				Padding = new Padding(0, 0, 0, Control2.ScaleY(6)),
			};

			ZenlaNia.Controls.Label queryLabel = new ZenlaNia.Controls.Label
			{
				Text = ControlTexts.MainForm_AiPaperSearch_QueryLabel,
				ForeColor = KnownColors.TitleBlue,
				Dock = DockStyle.Top,
				AutoSize = false,
				Height = Control2.ScaleY(26),
			};

			_aiPaperSearchQueryEditor = new ZenlaNia.Controls.TextEditor
			{
				Multiline = true,
				Dock = DockStyle.Top,
				Height = queryHeightPx,
				Margin = new Padding(0, spacingPx, 0, spacingPx),
				MaxLength = AiPaperSearchMaxQueryLength,
			};
			// Both the search button state and the character count follow every edit.
			_aiPaperSearchQueryEditor.TextChanged += (s, e) => { UpdateAiPaperSearchSearchButton(); UpdateAiPaperSearchCharCount(); };

			Panel queryContainer = new Panel
			{
				Dock = DockStyle.Top,
				Height = queryContainerHeightPx,
			};
			queryContainer.Controls.Add(_aiPaperSearchQueryEditor);

			// Character count label sits just under the editor, right-aligned.
			_aiPaperSearchCharCountLabel = new ZenlaNia.Controls.Label
			{
				Dock = DockStyle.Top,
				AutoSize = false,
				Height = Control2.ScaleY(16),
				TextAlign = ContentAlignment.MiddleRight,
				ForeColor = SystemColors.GrayText,
				Font = new Font(Font.FontFamily, Font.SizeInPoints - 0.5f),
			};

			// Small gap between editor and button row so they don't visually touch.
			Panel buttonSpacer = new Panel
			{
				Dock = DockStyle.Top,
				Height = Control2.ScaleY(6),
			};

			FlowLayoutPanel buttonRow = new FlowLayoutPanel
			{
				Dock = DockStyle.Top,
				Height = Control2.ScaleY(36),
				FlowDirection = FlowDirection.LeftToRight,
				WrapContents = false,
				Padding = new Padding(0),
			};

			_aiPaperSearchSearchButton = new ZenlaNia.Controls.Button
			{
				Text = ControlTexts.MainForm_AiPaperSearch_SearchButton,
				TextAlign = ContentAlignment.MiddleCenter,
				Width = Control2.ScaleX(88),
				Height = Control2.ScaleY(28),
				Margin = new Padding(0),
			};
			_aiPaperSearchSearchButton.Click += AiPaperSearch_SearchButton_Click;

			buttonRow.Controls.Add(_aiPaperSearchSearchButton);

			// Order matters with DockStyle.Top: the last control added renders at the top.
			// queryLabel -> queryContainer -> char count -> buttonSpacer -> buttonRow, so the button row sits below the editor.
			inputPanel.Controls.Add(buttonRow);
			inputPanel.Controls.Add(buttonSpacer);
			inputPanel.Controls.Add(_aiPaperSearchCharCountLabel);
			inputPanel.Controls.Add(queryContainer);
			inputPanel.Controls.Add(queryLabel);

			// Fills the count label before the first edit, so it is not blank.
			UpdateAiPaperSearchCharCount();

			// The input panel's base height is the sum of its parts plus its padding.
			_aiPaperSearchInputPanelBaseHeightPx = queryLabel.Height + queryContainer.Height + _aiPaperSearchCharCountLabel.Height + buttonSpacer.Height + buttonRow.Height + inputPanel.Padding.Vertical;
			inputPanel.Height = _aiPaperSearchInputPanelBaseHeightPx;

			// Scrollable results region
			_aiPaperSearchResultsPanel = new Panel
			{
				Dock = DockStyle.Fill,
				AutoScroll = true,
			};

			// Center panel in the paper search tab holds the results.
			_aiPaperSearchCenterPanel = new Panel
			{
				Dock = DockStyle.Fill,
				AutoScroll = false,
				Padding = new Padding(8),
			};
			_aiPaperSearchCenterPanel.Controls.Add(_aiPaperSearchResultsPanel);

			// The results live on the tab page, while only the query inputs and the add button go
			// into the explorer bar.
			mainTabControlAiPaperSearchPage.Controls.Add(_aiPaperSearchCenterPanel);

			// Add button docks at the bottom, the input panel at the top.
			_aiPaperSearchContentPanel.Controls.Add(_aiPaperSearchAddButton);
			_aiPaperSearchContentPanel.Controls.Add(inputPanel);

			// Embed the folder content inside the left explorer bar container.
			explorerBarAiPaperSearchContainer.Dock = DockStyle.None;
			explorerBarAiPaperSearchContainer.Controls.Add(_aiPaperSearchContentPanel);

			// Sets the search button state for the initial empty query.
			UpdateAiPaperSearchSearchButton();
		}

		#endregion Methods
	}
}
