/*
 * Implements the main form's AI paper search: a search click clears old results and runs the query
 * under a progress dialog. It then builds one clickable card per returned paper that the project
 * does not already hold. Each card's checkbox goes into the shared _aiPaperSearchResultCheckBoxes
 * list, which drives the Add button's count and later supplies the references to import. The
 * counts and generated queries saved while populating feed the status bar text.
 * ConfigureAiPaperSearchStatusBar saves panel visibility once and
 * RestoreStatusBarAfterAiPaperSearch puts it back. The Add click caches attachments, adds the
 * checked references to the project under a new import group, filters the reference editor to them
 * and removes their cards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinStatusBar;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Desktop.Services;
using ZenlaNia.Desktop.Services.AI;
using ZenlaNia.Resources;
using CheckBox = ZenlaNia.Controls.CheckBox;
using Label = ZenlaNia.Controls.Label;
using Panel = System.Windows.Forms.Panel;

namespace ZenlaNia.Citavi.Shell
{
  public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
  {
      /// <summary>
      /// Papers whose mapped reference duplicates a project reference are only counted, not shown.
      /// The loop runs in reverse because a Top-docked control added later is placed above earlier
      /// ones, so the first paper ends up on top.
      /// </summary>
      private void PopulateAiPaperSearchResults(AiPaperSearchResult result)
      {
        if (_aiPaperSearchResultsPanel == null)
          return;

        // A null result yields no cards but still marks the search as having results, so the
        // status bar shows a counts line of zero.
        var papers = result?.Papers ?? new List<AiPaperSearchPaper>();

        int displayedCount = 0;
        int alreadyInProjectCount = 0;

        foreach (var paper in papers.Reverse())
        {
          Reference candidate = CreateReferenceFromPaper(paper);
          // When there is no project the candidate is null, so it is not counted as a duplicate.
          // It still gets a card, but that card has no click handlers and a checkbox that
          // selection ignores.
          if (IsReferenceInProject(candidate))
          {
            alreadyInProjectCount++;
            continue;
          }

          // RelevanceScore is read as a fraction and rounded to the nearest even integer at
          // midpoints: 0.625 gives 62.5, which becomes 62.
          var relevancePct = (int)Math.Round(paper.RelevanceScore * 100.0);
          var card = CreateResultCard(
              paper.Title,
              BuildAiPaperSearchAuthorLabel(paper),
              relevancePct,
              paper.RelevanceReason,
              hasPdf: !string.IsNullOrEmpty(paper.OpenAccessUrl),
              alreadyInProject: false,
              lowerConfidence: paper.LowerConfidence,
              backingReference: candidate);

          card.Dock = DockStyle.Top;
          _aiPaperSearchResultsPanel.Controls.Add(card);
          displayedCount++;
        }

        // These fields must be set before the status text is rebuilt, because
        // BuildAiPaperSearchStatusText reads them.
        _aiPaperSearchDisplayedCount = displayedCount;
        _aiPaperSearchAlreadyInProjectCount = alreadyInProjectCount;
        _aiPaperSearchGeneratedQueries = result?.GeneratedQueries;
        _aiPaperSearchHasResults = true;
        UpdateAiPaperSearchStatusBarText();
        UpdateAiPaperSearchAddButton();
      }

      /// <summary>
      /// Reformats each non-blank author as last name, comma, first name plus middle initials,
      /// joins them with "; " and appends the year. With Year 0 only the names are returned; with
      /// no usable names and a year, only the year is returned.
      /// </summary>
      private string BuildAiPaperSearchAuthorLabel(AiPaperSearchPaper paper)
      {
        var parserSettings = new PersonTextParserSettings { Sequence = PersonNameSequence.LastnameFirstnameWithComma };

        var rawAuthors = paper.Authors == null
            ? new List<string>()
            : paper.Authors.Where(a => !string.IsNullOrWhiteSpace(a)).ToList();

        string authorNames = string.Join("; ", rawAuthors
            .Select(displayName =>
            {
              if (string.IsNullOrWhiteSpace(displayName)) return string.Empty;
              var person = Person.Parse(displayName.Trim(), parserSettings, Project);
              // A name the parser cannot split, or one without a last name, is kept as the trimmed
              // raw text.
              if (person == null || string.IsNullOrEmpty(person.LastName))
                return displayName.Trim();
              var middleInitials = person.GetMiddleNameInitials(NameFormat.Initials);
              // First name and middle initials are joined by a space, skipping empty parts; if
              // both are empty only the last name remains.
              var first = string.Join(" ", new[] { person.FirstName, middleInitials }.Where(part => !string.IsNullOrEmpty(part)));
              return string.IsNullOrEmpty(first) ? person.LastName : person.LastName + ", " + first;
            })
            .Where(name => !string.IsNullOrEmpty(name)));

        if (paper.Year > 0)
        {
          return string.IsNullOrEmpty(authorNames)
              ? paper.Year.ToString()
              : string.Format("{0}, {1}", authorNames, paper.Year);
        }

        return authorNames;
      }

      /// <summary>
      /// Returns null without a project or paper; IsReferenceInProject treats a null candidate as
      /// not a duplicate.
      /// </summary>
      private Reference CreateReferenceFromPaper(AiPaperSearchPaper paper)
      {
        if (Project == null || paper == null)
          return null;

        return PaperToReference.MapToReference(paper, Project);
      }

      private bool IsReferenceInProject(Reference candidate)
      {
        if (candidate == null || Project == null)
          return false;

        // Scans every project reference for each candidate, so populating costs papers times
        // references comparisons.
        return Project.References.Any(existing => IsAiPaperSearchDuplicate(existing, candidate));
      }

      /// <summary>
      /// One matching identifier among the four is enough to call two references duplicates.
      /// </summary>
      private static bool IsAiPaperSearchDuplicate(Reference a, Reference b) =>
          IdentifiersMatch(a.SpecificField7, b.SpecificField7) ||
          IdentifiersMatch(a.PubMedId, b.PubMedId) ||
          IdentifiersMatch(a.Doi, b.Doi) ||
          IdentifiersMatch(a.ArxivId, b.ArxivId);

      /// <summary>
      /// Blank values never match, so two references lacking an identifier are not duplicates by
      /// that field. Comparison trims and ignores case: " 10.1000/ABC " matches "10.1000/abc".
      /// </summary>
      private static bool IdentifiersMatch(string x, string y) =>
          !string.IsNullOrWhiteSpace(x) &&
          !string.IsNullOrWhiteSpace(y) &&
          string.Equals(x.Trim(), y.Trim(), StringComparison.OrdinalIgnoreCase);

      /// <summary>
      /// The controls are copied to a list before the collection is cleared, so each one can be
      /// disposed after it has been removed.
      /// </summary>
      private void ClearAiPaperSearchResults()
      {
        if (_aiPaperSearchResultsPanel == null)
          return;

        // Emptying the checkbox list first makes UpdateAiPaperSearchAddButton below count zero and
        // disable the button.
        _aiPaperSearchResultCheckBoxes.Clear();

        var existing = _aiPaperSearchResultsPanel.Controls.Cast<Control>().ToList();
        _aiPaperSearchResultsPanel.Controls.Clear();
        foreach (var control in existing)
          control.Dispose();

        _aiPaperSearchSelectedCard = null;
        _aiPaperSearchActiveReference = null;
        _aiPaperSearchPreviewMode = AiPaperSearchPreviewMode.Abstract; // reset for next panel build (fresh view)
        ClearAiPaperSearchRightPane();
        RefreshRightPanePreviewTools();
        // The shared search state is reset to match the empty panel, so the status text built next
        // is empty.
        _aiPaperSearchHasResults = false;
        _aiPaperSearchDisplayedCount = 0;
        _aiPaperSearchAlreadyInProjectCount = 0;
        _aiPaperSearchGeneratedQueries = null;
        UpdateAiPaperSearchStatusBarText();
        UpdateAiPaperSearchAddButton();
      }

      private void SelectAiPaperSearchResult(Panel card, Reference reference)
      {
        if (reference == null)
          return;

        // Highlight the clicked card and restore the previously selected one.
        if (_aiPaperSearchSelectedCard != null && !_aiPaperSearchSelectedCard.IsDisposed)
          _aiPaperSearchSelectedCard.BackColor = _aiPaperSearchSelectedCardOriginalColor;

        // The card's own color is saved before highlighting so the next selection can restore it
        // exactly.
        _aiPaperSearchSelectedCard = card;
        _aiPaperSearchSelectedCardOriginalColor = card.BackColor;
        card.BackColor = Color.FromArgb(230, 240, 250);

        // ISupportReferenceSelection: the preview drives off the active reference.
        _aiPaperSearchActiveReference = reference;
        // Default view: Abstract when present, else Location.
        bool hasAbstract = !string.IsNullOrEmpty(reference.Abstract?.Text);
        // Leaving this assignment in place makes every new selection start in the default view,
        // even if the previous card was showing Location.
        _aiPaperSearchPreviewMode = hasAbstract ? AiPaperSearchPreviewMode.Abstract : AiPaperSearchPreviewMode.Location;

        // Leave the collapsed state and show the Preview tab, so the pane is actually
        // visible and the header toggle reflects an expanded pane the first time.
        IsRightPaneCollapsed = false;
        // The pane must be expanded and on the Preview tab before RefreshPreview, otherwise the
        // preview renders into a hidden pane.
        ActiveRightPaneTab = RightPaneTab.Preview;
        RefreshPreview(false, false);
        RefreshRightPanePreviewTools();
      }

      private void PreviewAiPaperSearchPdfLocation(Panel card, Reference reference)
      {
        if (reference == null)
          return;

        SelectAiPaperSearchResult(card, reference); // also sets Preview tab, which may reset the mode
        // Location is forced after the selection has chosen its default, and the preview is
        // refreshed a second time to apply it.
        _aiPaperSearchPreviewMode = AiPaperSearchPreviewMode.Location;
        RefreshPreview(false, false);
        RefreshRightPanePreviewTools();
      }

      #region AI Paper Search status bar

      /// <summary>
      /// Hides every status bar panel except the AI search panel and fills it with the current
      /// status text. Visibility is recorded only on the first call after a restore, so repeated
      /// calls do not save the already-hidden state. Panels without a key are not recorded.
      /// </summary>
      private void ConfigureAiPaperSearchStatusBar()
      {
        try
        {
          statusBar.BeginUpdate();

          if (_aiPaperSearchSavedStatusPanelVisibility == null)
          {
            // Save visibility before hiding
            _aiPaperSearchSavedStatusPanelVisibility = new Dictionary<string, bool>();
            foreach (var panel in statusBar.Panels)
            {
              if (panel.Key == null)
                continue;
              _aiPaperSearchSavedStatusPanelVisibility[panel.Key] = panel.Visible;
            }
          }

          // Hide all panels except the one we use
          foreach (var panel in statusBar.Panels)
            panel.Visible = panel.Key == AiPaperSearchStatusPanelKey;

          // If the AI search panel is absent the other panels stay hidden without text.
          var targetPanel = statusBar.Panels[AiPaperSearchStatusPanelKey];
          if (targetPanel != null)
          {
            var statusText = BuildAiPaperSearchStatusText();
            targetPanel.Text = statusText;
            targetPanel.ToolTipText = statusText;
            targetPanel.Visible = true;
          }
        }
        finally
        {
          statusBar.EndUpdate();
        }
      }

      /// <summary>
      /// Worked example: 8 shown plus 2 already in the project gives 10 fetched. Queries "a" and "
      /// b " become "a", "b" in quotes. Blank queries are dropped, and with none left only the
      /// counts line is returned.
      /// </summary>
      private string BuildAiPaperSearchStatusText()
      {
        if (!_aiPaperSearchHasResults)
          return string.Empty;

        int totalFetched = _aiPaperSearchDisplayedCount + _aiPaperSearchAlreadyInProjectCount;
        string countsLine = StringUtility.FormatSmart(ControlTexts.MainForm_AiPaperSearch_CountsLine, totalFetched, _aiPaperSearchAlreadyInProjectCount);

        var queryEntries = (_aiPaperSearchGeneratedQueries ?? new List<string>())
            .Where(q => !string.IsNullOrWhiteSpace(q))
            .Select(q => "\"" + q.Trim() + "\"");
        string joinedQueries = string.Join(", ", queryEntries);

        return string.IsNullOrEmpty(joinedQueries)
            ? countsLine
            : string.Format(ControlTexts.MainForm_AiPaperSearch_SearchedUsingFormat, joinedQueries, countsLine);
      }

      /// <summary>
      /// Only text and tooltip are rewritten; visibility is left to
      /// ConfigureAiPaperSearchStatusBar. The method returns early when the status bar or the
      /// target panel is missing.
      /// </summary>
      private void UpdateAiPaperSearchStatusBarText()
      {
        if (statusBar == null)
          return;

        var targetPanel = statusBar.Panels[AiPaperSearchStatusPanelKey];
        if (targetPanel == null)
          return;

        statusBar.BeginUpdate();
        try
        {
          var statusText = BuildAiPaperSearchStatusText();
          targetPanel.Text = statusText;
          targetPanel.ToolTipText = statusText;
        }
        finally
        {
          statusBar.EndUpdate();
        }
      }

      /// <summary>
      /// Does nothing unless ConfigureAiPaperSearchStatusBar saved visibility, and clearing the
      /// dictionary at the end makes a second call a no-op. Panels whose key was not saved keep
      /// their current visibility, and the AI panel's text is left as it is.
      /// </summary>
      private void RestoreStatusBarAfterAiPaperSearch()
      {
        if (_aiPaperSearchSavedStatusPanelVisibility == null)
          return;

        try
        {
          statusBar.BeginUpdate();
          var targetPanel = statusBar.Panels[AiPaperSearchStatusPanelKey];
          if (targetPanel != null)
            targetPanel.ToolTipText = string.Empty;
          foreach (var panel in statusBar.Panels)
          {
            if (panel.Key != null && _aiPaperSearchSavedStatusPanelVisibility.TryGetValue(panel.Key, out bool wasVisible))
              panel.Visible = wasVisible;
          }
        }
        finally
        {
          statusBar.EndUpdate();
        }

        _aiPaperSearchSavedStatusPanelVisibility = null;
      }

      #endregion

      #region Result card / button state

      /// <summary>
      /// Lays out a card at fixed DPI-scaled offsets. The checkbox's Tag carries the backing
      /// reference that GetSelectedAiPaperSearchReferences later reads. With alreadyInProject the
      /// card is grey and hidden; PopulateAiPaperSearchResults passes false.
      /// </summary>
      private Panel CreateResultCard(string title, string authors, int? relevancePct, string reason,
          bool hasPdf, bool alreadyInProject, bool lowerConfidence,
          Reference backingReference = null)
      {
        var card = new Panel
        {
          Height = Control2.ScaleY(78),
          Margin = new Padding(0, 0, 0, Control2.ScaleY(4)),
          Padding = new Padding(Control2.ScaleX(8), Control2.ScaleY(6), Control2.ScaleX(8), Control2.ScaleY(6)),
          BackColor = alreadyInProject ? SystemColors.ControlLight : SystemColors.Window,
          Visible = !alreadyInProject
        };

        var checkbox = new CheckBox
        {
          Checked = false,
          Tag = backingReference,
          Left = Control2.ScaleX(4),
          Top = Control2.ScaleY(6),
          Width = Control2.ScaleX(18),
          Height = Control2.ScaleY(18)
        };
        card.Controls.Add(checkbox);
        // Registering the checkbox in the shared list is what makes it count toward the Add button
        // and the import selection.
        _aiPaperSearchResultCheckBoxes.Add(checkbox);
        checkbox.CheckedChanged += (s, e) => UpdateAiPaperSearchAddButton();

        // Label widths come from the card's width at creation, and the right anchor then keeps
        // that margin as docking resizes the card.
        var titleLabel = new Label
        {
          Text = title,
          Left = Control2.ScaleX(28),
          Top = Control2.ScaleY(4),
          Width = card.Width - Control2.ScaleX(36),
          Height = Control2.ScaleY(18),
          AutoSize = false,
          Font = new Font(Font.FontFamily, Font.SizeInPoints, FontStyle.Bold)
        };
        titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        if (alreadyInProject) titleLabel.ForeColor = SystemColors.GrayText;
        card.Controls.Add(titleLabel);

        var authorsLabel = new Label
        {
          Text = authors,
          Left = Control2.ScaleX(28),
          Top = Control2.ScaleY(22),
          Width = card.Width - Control2.ScaleX(36),
          Height = Control2.ScaleY(16),
          AutoSize = false,
          ForeColor = alreadyInProject ? SystemColors.GrayText : SystemColors.ControlDarkDark
        };
        authorsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        card.Controls.Add(authorsLabel);

        // This is the vertical position of the lower-confidence badge. It moves up to 38 when a
        // relevance label is present, so the badge sits on the same row at left 145, just past the
        // relevance label's right edge at 138.
        int contentBottom = Control2.ScaleY(40);

        if (!alreadyInProject && relevancePct.HasValue)
        {
          var relevanceLabel = new Label
          {
            Text = string.Format(ControlTexts.MainForm_AiPaperSearch_RelevanceLabel, relevancePct.Value),
            Left = Control2.ScaleX(28),
            Top = Control2.ScaleY(38),
            Width = Control2.ScaleX(110),
            Height = Control2.ScaleY(16),
            AutoSize = false
          };
          card.Controls.Add(relevanceLabel);
          contentBottom = Control2.ScaleY(38);
        }

        if (!alreadyInProject && !string.IsNullOrEmpty(reason))
        {
          var reasonLabel = new Label
          {
            Text = reason,
            Left = Control2.ScaleX(28),
            Top = Control2.ScaleY(56),
            Width = card.Width - Control2.ScaleX(36),
            Height = Control2.ScaleY(16),
            AutoSize = false,
            ForeColor = SystemColors.GrayText,
            Font = new Font(Font.FontFamily, Font.SizeInPoints - 0.5f)
          };
          reasonLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
          card.Controls.Add(reasonLabel);
        }

        if (alreadyInProject)
        {
          var inProjectLabel = new Label
          {
            Text = ControlTexts.MainForm_AiPaperSearch_AlreadyInProjectCardLabel,
            Left = Control2.ScaleX(28),
            Top = Control2.ScaleY(38),
            Width = Control2.ScaleX(180),
            Height = Control2.ScaleY(16),
            AutoSize = false,
            ForeColor = SystemColors.GrayText,
            Font = new Font(Font.FontFamily, Font.SizeInPoints - 0.5f)
          };
          card.Controls.Add(inProjectLabel);
        }

        PictureBox pdfIcon = null;
        if (hasPdf)
        {
          // The attachment icon is sized from the resource image, scaled proportionally, and
          // placed below the checkbox in the left column.
          int pdfWidth = Control2.ScaleProportional(Properties.Resources.Attachment.Width);
          int pdfHeight = Control2.ScaleProportional(Properties.Resources.Attachment.Height);
          pdfIcon = new PictureBox
          {
            Image = Properties.Resources.Attachment,
            SizeMode = PictureBoxSizeMode.Zoom,
            Left = Control2.ScaleX(4),
            Top = Control2.ScaleY(26),
            Width = pdfWidth,
            Height = pdfHeight,
            BackColor = Color.Transparent
          };
          card.Controls.Add(pdfIcon);
        }

        if (lowerConfidence)
        {
          var badge = new Label
          {
            Text = ControlTexts.MainForm_AiPaperSearch_LowerConfidenceBadge,
            Left = Control2.ScaleX(145),
            Top = contentBottom,
            Width = Control2.ScaleX(110),
            Height = Control2.ScaleY(16),
            AutoSize = false,
            ForeColor = SystemColors.GrayText
          };
          card.Controls.Add(badge);
        }

        WireAiPaperSearchCardClickHandlers(card, pdfIcon, backingReference);

        return card;
      }

      /// <summary>
      /// Must run after all children are added, since only controls already in card.Controls get
      /// handlers. The checkbox is skipped so toggling it does not select the card, and the PDF
      /// icon opens the Location preview instead. A null reference leaves the card inert.
      /// </summary>
      private void WireAiPaperSearchCardClickHandlers(Panel card, PictureBox pdfIcon, Reference backingReference)
      {
        if (backingReference == null)
          return;

        card.Cursor = Cursors.Hand;
        card.Click += (s, e) => SelectAiPaperSearchResult(card, backingReference);

        foreach (Control child in card.Controls)
        {
          if (child is CheckBox)
            continue;
          if (child == pdfIcon)
            continue;

          child.Cursor = Cursors.Hand;
          child.Click += (s, e) => SelectAiPaperSearchResult(card, backingReference);
        }

        if (pdfIcon != null)
        {
          pdfIcon.Cursor = Cursors.Hand;
          pdfIcon.Click += (s, e) => PreviewAiPaperSearchPdfLocation(card, backingReference);
        }
      }

      private void UpdateAiPaperSearchAddButton()
      {
        if (_aiPaperSearchAddButton == null)
          return;

        // Three checked boxes, for example, put 3 into the button text and enable it; zero
        // disables it.
        int checkedCount = _aiPaperSearchResultCheckBoxes.Count(checkBox => checkBox.Checked);
        _aiPaperSearchAddButton.Text = StringUtility.FormatSmart(
            ControlTexts.MainForm_AiPaperSearch_AddToProjectButton, checkedCount);
        _aiPaperSearchAddButton.Enabled = checkedCount > 0;
      }

      private void UpdateAiPaperSearchSearchButton()
      {
        if (_aiPaperSearchSearchButton == null || _aiPaperSearchQueryEditor == null)
          return;

        _aiPaperSearchSearchButton.Enabled = !string.IsNullOrWhiteSpace(_aiPaperSearchQueryEditor.Text);
      }

      private void UpdateAiPaperSearchCharCount()
      {
        if (_aiPaperSearchCharCountLabel == null)
          return;

        // A missing editor or text counts as length 0, shown as "0/" followed by the maximum
        // length.
        int length = _aiPaperSearchQueryEditor?.Text?.Length ?? 0;
        _aiPaperSearchCharCountLabel.Text = $"{length}/{AiPaperSearchMaxQueryLength}";
      }

      #endregion

      #region AI Paper Search button handlers

      /// <summary>
      /// Terms, an empty topic and the token's email claim are checked before anything changes. Old
      /// results are then cleared before the search, so they are gone even when the search fails or
      /// is cancelled.
      /// </summary>
      private async void AiPaperSearch_SearchButton_Click(object sender, EventArgs e)
      {
        if (!TryValidateAndAcceptTerms())
          return;

        var topic = _aiPaperSearchQueryEditor?.Text?.Trim();
        if (string.IsNullOrEmpty(topic))
        {
          return;
        }

        if (CitaviAccount.IsLoggedIn && (await CitaviAccount.CoreAccessTokenHasEmailClaim() == false))
        {
          MessageBox.Show(this, Strings.AiAuthenticationRefreshRequiredMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }

        ClearAiPaperSearchResults();

        using (var cancellationTokenSource = new CancellationTokenSource())
        {
          try
          {
            AiPaperSearchResult searchResult = null;

            // searchResult is assigned inside the task lambda and read only after RunTask has
            // completed.
            await GenericProgressDialog.RunTask(this, async cancellationToken =>
            {
              searchResult = await CydavioApiService.Instance.SearchPapersAsync(topic, 100, cancellationToken);
            }, Strings.AiSearchPaperProgressMessage, cancellationTokenSource: cancellationTokenSource);

            PopulateAiPaperSearchResults(searchResult);
          }
          catch (Exception) when (cancellationTokenSource.IsCancellationRequested)
          {
            // User canceled the progress dialog; nothing to do.
            return;
          }
          catch (Exception ex)
          {
            AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
          }
        }
      }

      /// <summary>
      /// The order matters: original URLs are stored before the references join the project. Local
      /// copies are saved only after they are in it, then default locations are set and the import
      /// is finalized. An exception stops the sequence, keeps whatever steps already ran and is
      /// shown to the user.
      /// </summary>
      private async void AiPaperSearch_AddButton_Click(object sender, EventArgs e)
      {
        try {
          var selectedReferences = GetSelectedAiPaperSearchReferences();
          if (selectedReferences.Count == 0)
            return;

          bool entryCopyFile = ShouldCopyFilesLocally(selectedReferences);

          var referencesNeedingSaveLocalCopy = new List<Reference>();
          if (entryCopyFile)
          {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
              // The references returned here are the ones that later get their local copy saved
              // through SaveLocalCopiesForReferences.
              referencesNeedingSaveLocalCopy = await GenericProgressDialog.RunFunc(this, cancellationToken =>
              {
                return CacheAiPaperSearchAttachments(selectedReferences, entryCopyFile, cancellationToken);
              }, Strings.LookupFullText_Downloading, null, cancellationTokenSource);
            }
          }

          StoreOriginalUrlsForReferences(selectedReferences);

          AddAiPaperSearchReferencesToProject(selectedReferences);

          SaveLocalCopiesForReferences(referencesNeedingSaveLocalCopy);

          SetDefaultLocationsForReferences(selectedReferences);

          FinalizeAiPaperSearchImport(selectedReferences);
        }
        catch (Exception ex)
        {
          AiErrorMessageDisplayHelper.ShowErrorMessage(ex, this);
        }
      }

      /// <summary>
      /// Only checked boxes whose Tag is a Reference count, so cards without a backing reference
      /// are never imported. The order follows card creation, which is the reverse of the paper
      /// order.
      /// </summary>
      private List<Reference> GetSelectedAiPaperSearchReferences()
      {
        return _aiPaperSearchResultCheckBoxes
            .Where(checkBox => checkBox.Checked && checkBox.Tag is Reference)
            .Select(checkBox => (Reference)checkBox.Tag)
            .ToList();
      }

      /// <summary>
      /// Returns an empty list when copying is off. References without an online address are
      /// skipped, and cancellation stops the loop, returning only what was collected so far.
      /// </summary>
      private List<Reference> CacheAiPaperSearchAttachments(List<Reference> selectedReferences, bool entryCopyFile, CancellationToken cancellationToken)
      {
        var referencesNeedingSaveLocalCopy = new List<Reference>();
        if (!entryCopyFile)
          return referencesNeedingSaveLocalCopy;

        foreach (var reference in selectedReferences)
        {
          if (cancellationToken.IsCancellationRequested)
            break;
          if (string.IsNullOrWhiteSpace(reference.OnlineAddress))
            continue;
          CacheRemoteAttachmentsForReference(reference, referencesNeedingSaveLocalCopy);
        }
        return referencesNeedingSaveLocalCopy;
      }

      /// <summary>
      /// The caller guarantees a non-empty list, which selectedReferences[0] below relies on. The
      /// import group's notes record the editor's text at add time as JSON, so a query edited after
      /// searching is recorded as edited.
      /// </summary>
      private void AddAiPaperSearchReferencesToProject(List<Reference> selectedReferences)
      {
        var importGroup = new ImportGroup(this.Project, ImportGroupType.AIAssistant);
        importGroup.References.AddRange(selectedReferences);

        var searchFields = new AISearchPaperFields
        {
          SearchText = _aiPaperSearchQueryEditor?.Text?.Trim() ?? string.Empty,
          IncludePdfOnly = false
        };
        importGroup.Notes = Newtonsoft.Json.JsonConvert.SerializeObject(searchFields, ShellJsonConfig.Entities);

        this.Project.ImportGroups.Add(importGroup);
        this.Project.References.AddRange(selectedReferences);

        foreach (var reference in selectedReferences)
        {
          var selectedReferencePeriodical = reference.Periodical;
          if (selectedReferencePeriodical == null)
            continue;
          // A periodical the project does not contain is added, and the reference is pointed at
          // the instance returned by Add.
          if (!Project.Periodicals.Contains(selectedReferencePeriodical))
            reference.Periodical = Project.Periodicals.Add(selectedReferencePeriodical);
        }

        this.ProjectShell.PrimaryMainForm.ActiveReference = selectedReferences[0];
        OldReference = ProjectShell.PrimaryMainForm.ActiveReference;
      }

      /// <summary>
      /// The reference editor is filtered to exactly the imported references and the success
      /// message is shown. Only after that are their cards removed from the results panel.
      /// </summary>
      private void FinalizeAiPaperSearchImport(List<Reference> selectedReferences)
      {
        var filter = new ReferenceFilter(selectedReferences, ReferenceFilterTypeInternal.LastImport);
        this.ProjectShell.PrimaryMainForm.ReferenceEditorFilterSet.Filters.ReplaceBy(new List<ReferenceFilter> { filter });

        MessageBox.Show(Strings.AiSaveReferenceSuccessMessage, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);

        RemoveImportedAiPaperSearchCards(selectedReferences);
      }
      #endregion
  }
}
