/*
 * Displays one Reference as a row in a smart repeater list. The row has a header block with
 * markers, reference type, cover, short title and formatted preview, and below it one panel per
 * visible composition row. Refresh wraps RefreshRow between StartLayout and EndLayout. RefreshRow
 * walks the composition rows in order, and each Refresh helper places its panel at the shared
 * cursor _x/_y, then moves _y past the panel and any separator line. Editor contents are reloaded
 * only for ReloadData; other actions just reposition and resize. GetControlContext and
 * GetSubCollectionContext map a control back to its property or sub-collection item; the controls
 * themselves are created lazily by getters in the partial class's other part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Aspose.Words;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using static ZenlaNia.Controls.Control2;
using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
  [DesignerCategory("code")]
  public partial class ReferenceSmartRepeaterRow : SmartRepeaterRowWithControls<Reference>
  {
    private enum FontSizeSetting
    {
      Small,
      Middle,
      Large,
      Unknown
    }

    #region Constructors

    /// <summary>
    /// Outside design time, sets the scaled left edge for header editors and the vertical gap. The
    /// label and editor factories use _lineDistance as the top of each control when they create it,
    /// so it must be set before any lazy getter runs. In design time both values stay zero.
    /// </summary>
    internal ReferenceSmartRepeaterRow(ReferenceSmartRepeater smartRepeater) : base(smartRepeater)
    {
      if (!Environment.DesignTime)
      {
        _editorLeft = ScaleX(133);
        _lineDistance = ScaleY(5);
      }
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Hides the base property with a typed view. The constructor accepts only a
    /// ReferenceSmartRepeater, so the cast is expected to succeed.
    /// </summary>
    public new ReferenceSmartRepeater SmartRepeater => (ReferenceSmartRepeater)base.SmartRepeater;

    #endregion

    #region Protected Methods

    /// <summary>
    /// Checks the backing fields rather than the properties, because reading a property would
    /// create the control just to dispose or unsubscribe it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        _coverBox?.Dispose();

        _categoriesEditor?.Dispose();

        // Each Observe method dereferences its field directly, so it may be called only for
        // controls that were actually created.
        if (_label1PictureBox != null) ObserveLabel1(false);
        if (_label2PictureBox != null) ObserveLabel2(false);
        if (_ratingEditor != null) ObserveRatingEditor(false);
        if (_referenceTypeLabel != null) ObserveReferenceTypeLabel(false);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Compares the control against the backing fields, so no control is created during the lookup.
    /// A field that is still null never equals the non-null control. The editor, label and panel of
    /// a field all resolve to the same property.
    /// </summary>
    public override ISmartRepeaterRowControlContext<Reference> GetControlContext(Control control)
    {
      if (control is null)
        return null;

      if (control == _abstractEditor || control == _abstractLabel || control == _abstractPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Abstract);
      if (control == _additionsEditor || control == _additionsLabel || control == _additionsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Additions);
      if (control == _affiliationEditor || control == _affiliationLabel || control == _affiliationPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Affiliation);
      if (control == _arxivIDEditor || control == _arxivIDLabel || control == _arxivIDPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.ArxivId);
      if (control == _bibTeXKeyEditor || control == _bibTeXKeyLabel || control == _bibTeXKeyPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.BibTeXKey);
      if (control == _categoriesEditor || control == _categoriesLabel || control == _categoriesPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Categories);
      if (control == _citationKeyEditor || control == _citationKeyLabel || control == _citationKeyPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CitationKey);
      // The cover box is the only header control that maps to CoverPath; the reference type label
      // and short title editor are not listed and reach the base fallback.
      if (control == _coverBox)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CoverPath);
      if (control == _createdByEditor || control == _createdByLabel || control == _createdByPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CreatedBy);
      if (control == _customField1Editor || control == _customField1Label || control == _customField1Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField1);
      if (control == _customField2Editor || control == _customField2Label || control == _customField2Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField2);
      if (control == _customField3Editor || control == _customField3Label || control == _customField3Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField3);
      if (control == _customField4Editor || control == _customField4Label || control == _customField4Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField4);
      if (control == _customField5Editor || control == _customField5Label || control == _customField5Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField5);
      if (control == _customField6Editor || control == _customField6Label || control == _customField6Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField6);
      if (control == _customField7Editor || control == _customField7Label || control == _customField7Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField7);
      if (control == _customField8Editor || control == _customField8Label || control == _customField8Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField8);
      if (control == _customField9Editor || control == _customField9Label || control == _customField9Panel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CustomField9);
      if (control == _doiEditor || control == _doiLabel || control == _doiPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Doi);
      if (control == _evaluationEditor || control == _evaluationLabel || control == _evaluationPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Evaluation);
      // The formatted reference panel is the container for the whole header. Clicks on its empty
      // area therefore resolve to FormattedReference.
      if (control == _formattedReferencePanel || control == _formattedReferenceEditor)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.FormattedReference);
      if (control == _groupsEditor || control == _groupsLabel || control == _groupsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Groups);
      if (control == _isbnLabel || control == _isbnEditor || control == _isbnPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Isbn);
      if (control == _keywordsEditor || control == _keywordsLabel || control == _keywordsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Keywords);
      if (control == _languageEditor || control == _languageLabel || control == _languagePanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Language);
      if (control == _modifiedByEditor || control == _modifiedByLabel || control == _modifiedByPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.ModifiedBy);
      if (control == _locationsLabel | control == _locationsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Locations);
      if (control == _notesEditor || control == _notesLabel || control == _notesPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Notes);
      if (control == _originalCheckedByEditor || control == _originalCheckedByLabel || control == _originalCheckedByPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.OriginalCheckedBy);
      if (control == _originalPublicationEditor || control == _originalPublicationLabel || control == _originalPublicationPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.OriginalPublication);
      if (control == _othersInvolvedEditor || control == _othersInvolvedLabel || control == _othersInvolvedPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.OthersInvolved);
      if (control == _pageCountEditor || control == _pageCountLabel || control == _pageCountPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.PageCount);
      if (control == _parallelTitleEditor || control == _parallelTitleLabel || control == _parallelTitlePanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.ParallelTitle);
      if (control == _pmcIdEditor || control == _pmcIdLabel || control == _pmcIdPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.PmcId);
      if (control == _priceEditor || control == _priceLabel || control == _pricePanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Price);
      if (control == _pubMedIdLabel || control == _pubMedIdEditor || control == _pubMedIdPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.PubMedId);
      if (control == _quotationsLabel || control == _quotationsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Quotations);
      if (control == _sourceOfBibliographicInformationEditor || control == _sourceOfBibliographicInformationLabel || control == _sourceOfBibliographicInformationPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.SourceOfBibliographicInformation);
      if (control == _tasksLabel || control == _tasksPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Tasks);
      if (control == _titleInOtherLanguagesEditor || control == _titleInOtherLanguagesLabel || control == _titleInOtherLanguagesPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.TitleInOtherLanguages);
      if (control == _tableOfContentsEditor || control == _tableOfContentsLabel || control == _tableOfContentsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.TableOfContents);
      if (control == _translatorsEditor || control == _translatorsLabel || control == _translatorsPanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Translators);
      if (control == _translatedTitleEditor || control == _translatedTitleLabel || control == _translatedTitlePanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.TranslatedTitle);
      if (control == _uniformTitleEditor || control == _uniformTitleLabel || control == _uniformTitlePanel)
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.UniformTitle);

      // Sub-collection editors are TextEditors held in the three lists. Any other control type
      // goes straight to the base implementation.
      if (control is not TextEditor textEditor)
        return base.GetControlContext(control);

      // The lists stay null until their getter is first used, so the field is tested before
      // Contains to avoid creating an empty list.
      if (_locationEditors != null && _locationEditors.Contains(textEditor))
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Locations);
      if (_quotationEditors != null && _quotationEditors.Contains(textEditor))
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Quotations);
      if (_taskEditors != null && _taskEditors.Contains(textEditor))
        return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.Tasks);

      return base.GetControlContext(control);
    }


    /// <summary>
    /// Resolves an editor to the entity it displays, by its position in the editor list. Position
    /// matters because RefreshSublist fills editors in the same order as GetSublist yields items.
    /// </summary>
    public override ISubCollectionContext GetSubCollectionContext(Control control)
    {
      if (control is not TextEditor textEditor)
        return base.GetSubCollectionContext(control);

      if (_locationEditors != null && _locationEditors.Contains(textEditor))
      {
        // Location editors show the reference's own locations first, then the parent's Library
        // locations, then its PrivateCollection locations. Example: with 2 own, 1 parent library
        // and 1 private collection location, editor 3 falls past own (3 > 1), becomes 1 after
        // subtracting 2, passes the library block (1 > 0), becomes 0, and resolves to the first
        // private collection location.
        int index = _locationEditors.IndexOf(textEditor);
        if (index <= ListItem.Locations.Count - 1)
          return new SubCollectionContext<Location>(ListItem.Locations[index], SubCollectionContextType.Text);

        // Without a parent there are no inherited locations, so an index past the own list has
        // nothing to resolve to.
        if (ListItem.ParentReference is null)
          return null;

        index -= ListItem.Locations.Count;
        var items = ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.Library);
        int count = items.Count();

        if (index <= count - 1)
          return new SubCollectionContext<Location>(items.ElementAt(index), SubCollectionContextType.Text);

        index -= count;
        items = ListItem.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection);
        return new SubCollectionContext<Location>(items.ElementAt(index), SubCollectionContextType.Text);

      }

      if (_quotationEditors != null && _quotationEditors.Contains(textEditor))
      {
        // Uses QuotationsFiltered, the same list that feeds the quotation editors and the
        // quotation count label, so the indices line up.
        return new SubCollectionContext<KnowledgeItem>(ListItem.QuotationsFiltered[_quotationEditors.IndexOf(textEditor)], SubCollectionContextType.Text);
      }

      if (_taskEditors != null && _taskEditors.Contains(textEditor))
      {
        return new SubCollectionContext<TaskItem>(ListItem.Tasks[_taskEditors.IndexOf(textEditor)], SubCollectionContextType.Text);
      }

      return base.GetSubCollectionContext(control);
    }

    /// <summary>
    /// Reuses the non-generic lookup and returns the result only when its item type matches T;
    /// otherwise it defers to the base.
    /// </summary>
    public override SubCollectionContext<T> GetSubCollectionContext<T>(Control control)
    {
      if (GetSubCollectionContext(control) is not SubCollectionContext<T> context)
        return base.GetSubCollectionContext<T>(control);

      return context;

    }

    /// <summary>
    /// Refreshes the row with new localizations.
    /// </summary>
    internal override void Localize()
    {
      #region Controls on Content Panel controls

      // Relocalizes only labels that already exist, so the null checks keep localization from
      // creating controls.
      if (_abstractLabel != null) LocalizeLabel(_abstractLabel, ReferencePropertyDescriptor.Abstract);
      if (_additionsLabel != null) LocalizeLabel(_additionsLabel, ReferencePropertyDescriptor.Additions);
      if (_bibTeXKeyLabel != null) LocalizeLabel(_bibTeXKeyLabel, ReferencePropertyDescriptor.BibTeXKey);
      // The cover control localizes its own texts.
      _coverBox?.Localize();
      if (_categoriesLabel != null) LocalizeLabel(_categoriesLabel, ReferencePropertyDescriptor.Categories);
      if (_createdByLabel != null) LocalizeLabel(_createdByLabel, ReferencePropertyDescriptor.CreatedBy);
      if (_customField1Label != null) LocalizeLabel(_customField1Label, ReferencePropertyDescriptor.CustomField1);
      if (_customField2Label != null) LocalizeLabel(_customField2Label, ReferencePropertyDescriptor.CustomField2);
      if (_customField3Label != null) LocalizeLabel(_customField3Label, ReferencePropertyDescriptor.CustomField3);
      if (_customField4Label != null) LocalizeLabel(_customField4Label, ReferencePropertyDescriptor.CustomField4);
      if (_evaluationLabel != null) LocalizeLabel(_evaluationLabel, ReferencePropertyDescriptor.Evaluation);
      if (_groupsLabel != null) LocalizeLabel(_groupsLabel, ReferencePropertyDescriptor.Groups);
      if (_keywordsLabel != null) LocalizeLabel(_keywordsLabel, ReferencePropertyDescriptor.Keywords);
      if (_languageLabel != null) LocalizeLabel(_languageLabel, ReferencePropertyDescriptor.Language);
      if (_modifiedByLabel != null) LocalizeLabel(_modifiedByLabel, ReferencePropertyDescriptor.ModifiedBy);
      if (_locationsLabel != null) LocalizeLabel(_locationsLabel, ReferencePropertyDescriptor.Locations);
      if (_notesLabel != null) LocalizeLabel(_notesLabel, ReferencePropertyDescriptor.Notes);
      if (_pageCountLabel != null) LocalizeLabel(_pageCountLabel, ReferencePropertyDescriptor.PageCount);
      if (_originalCheckedByLabel != null) LocalizeLabel(_originalCheckedByLabel, ReferencePropertyDescriptor.OriginalCheckedBy);
      if (_originalPublicationLabel != null) LocalizeLabel(_originalPublicationLabel, ReferencePropertyDescriptor.OriginalPublication);
      if (_othersInvolvedLabel != null) LocalizeLabel(_othersInvolvedLabel, ReferencePropertyDescriptor.OthersInvolved);
      if (_parallelTitleLabel != null) LocalizeLabel(_parallelTitleLabel, ReferencePropertyDescriptor.ParallelTitle);
      if (_priceLabel != null) LocalizeLabel(_priceLabel, ReferencePropertyDescriptor.Price);
      if (_quotationsLabel != null) LocalizeLabel(_quotationsLabel, ReferencePropertyDescriptor.Quotations);
      if (_tasksLabel != null) LocalizeLabel(_tasksLabel, ReferencePropertyDescriptor.Tasks);
      if (_titleInOtherLanguagesLabel != null) LocalizeLabel(_titleInOtherLanguagesLabel, ReferencePropertyDescriptor.TitleInOtherLanguages);
      if (_sourceOfBibliographicInformationLabel != null) LocalizeLabel(_sourceOfBibliographicInformationLabel, ReferencePropertyDescriptor.SourceOfBibliographicInformation);
      if (_tableOfContentsLabel != null) LocalizeLabel(_tableOfContentsLabel, ReferencePropertyDescriptor.TableOfContents);
      if (_citationKeyLabel != null) LocalizeLabel(_citationKeyLabel, ReferencePropertyDescriptor.CitationKey);
      if (_translatedTitleLabel != null) LocalizeLabel(_translatedTitleLabel, ReferencePropertyDescriptor.TranslatedTitle);
      if (_uniformTitleLabel != null) LocalizeLabel(_uniformTitleLabel, ReferencePropertyDescriptor.UniformTitle);
      #endregion

      #region Controls on the Left or Upper Panel

      // After a language change this sets NameLocalized, while RefreshRow sets
      // NameLocalizedAsChild on a reload.
      if (_referenceTypeLabel != null) _referenceTypeLabel.Text = ListItem.ReferenceType.NameLocalized;
      #endregion
    }

    /// <summary>
    /// Replaces the generic label text for a few properties. Sublist labels show item counts, and
    /// CreatedBy and ModifiedBy use short captions. Descriptors that are not
    /// ReferencePropertyDescriptor, and all other properties, use the base text.
    /// </summary>
    internal override void LocalizeLabel(Label label, PropertyDescriptor<Reference> property)
    {
      if (property is not ReferencePropertyDescriptor referenceProperty)
      {
        base.LocalizeLabel(label, property);
        return;
      }

      switch (referenceProperty.PropertyId)
      {
        case ReferencePropertyId.CreatedBy:
          {
            label.Text = Entities.CommonProperty_CreatedBy_Short + ":";
            break;
          }
        case ReferencePropertyId.Locations:
          // Counts the same entries that GetSublist yields for locations, before any truncation.
          // Example: 1 own location plus 2 parent Library locations gives 3.
          int locationsCount = ListItem.Locations.Count;
          if (ListItem.ParentReference != null)
          {
            locationsCount += ListItem.ParentReference.Locations.Count(item => item.LocationType == LocationType.Library ||
                                                                       item.LocationType == LocationType.PrivateCollection);
          }
          switch (locationsCount)
          {
            // A zero count uses the separate none text with no colon appended; any other count is
            // formatted with the count and followed by a colon.
            case 0:
              label.Text = ControlTexts.NumberOfLocationsLabelNone;
              break;

            default:
              label.Text = ControlTexts.NumberOfLocationsLabel_Smart.FormatSmart(locationsCount) + ":";
              break;
          }
          break;
        case ReferencePropertyId.ModifiedBy:
          label.Text = Entities.CommonProperty_ModifiedBy_Short + ":";
          break;
        case ReferencePropertyId.Quotations:
          // Counts QuotationsFiltered rather than all quotations, matching the number of quotation
          // editors before truncation.
          switch (ListItem.QuotationsFiltered.Count)
          {
            case 0:
              label.Text = ControlTexts.NumberOfQuotationsLabelNone;
              break;
            default:
              label.Text = ControlTexts.NumberOfQuotationsLabel_Smart.FormatSmart(ListItem.QuotationsFiltered.Count) + ":";
              break;
          }
          break;
        case ReferencePropertyId.Tasks:
          switch (ListItem.Tasks.Count)
          {
            case 0:
              label.Text = ControlTexts.NumberOfTasksLabelNone;
              break;

            default:
              label.Text = $"{ControlTexts.NumberOfTasksLabel_Smart.FormatSmart(ListItem.Tasks.Count())}:";
              break;
          }
          break;

        default:
          base.LocalizeLabel(label, property);
          break;
      }
    }

    /// <summary>
    /// Skaliert die Zeile neu.
    /// </summary>
    internal override void Refresh(SmartRepeaterRefresh action)
    {
      // Does nothing while no reference is bound.
      if (ListItem is null)
        return;

      StartLayout();

      // RefreshRow leaves _y at the bottom of the last placed panel or line.
      RefreshRow(action);

      // Must run after RefreshRow, because that is what makes _y the total height of the content.
      ContentPanel.Height = _y;
      EndLayout();
    }

    private void Truncate(TextEditor textEditor, int visibleLines)
    {
      int index = textEditor.GetFirstCharIndexFromLine(visibleLines) - 1;
      // In a wide editor the kept text keeps its formatting and gets a " (…)" marker. If the cut
      // point lies within the last 100 pixels, it moves back 5 characters to leave room for the
      // marker.
      if (textEditor.Width > 100)
      {
        if (textEditor.GetPositionFromCharIndex(index).X > textEditor.Width - 100)
        {
          index -= 5;
        }

        // Selects the first index characters and replaces the whole RTF with the RTF of that
        // selection, so the formatting of the kept part is preserved.
        textEditor.Select(0, index);
        textEditor.Rtf = textEditor.SelectedRtf;
        textEditor.AppendText(" (…)");
      }
      else
      {
        // In a narrow editor the remainder is simply deleted, with no marker.
        textEditor.Select(index, textEditor.TextLength - index);
        textEditor.SelectedText = string.Empty;
      }
    }

    #endregion

    #region Events Handlers

    /// <summary>
    /// This handler is only attached when the project was read-write at the moment the picture box
    /// was created.
    /// </summary>
    private void label1PictureBox_Click(object sender, EventArgs e)
    {
      ListItem.HasLabel1 = !ListItem.HasLabel1;
    }

    private void label2PictureBox_Click(object sender, EventArgs e)
    {
      // Rechecks the permission at click time, so the flag is not toggled if the project is no
      // longer read-write.
      var hasPermission = ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
      if (!hasPermission)
        return;

      ListItem.HasLabel2 = !ListItem.HasLabel2;
    }

    private void ratingEditor_ValueChanged(object sender, EventArgs e)
    {
      // Brackets the write to Rating with SuspendUpdate and ResumeUpdate on the repeater, so the
      // change is applied while repeater updates are suspended.
      SmartRepeater.SuspendUpdate();
      ListItem.Rating = RatingEditor.Value;
      SmartRepeater.ResumeUpdate();
    }

    private void referenceTypeLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // Opens the reference type dialog only when a shell exists for the reference's project;
      // otherwise the click is ignored.
      var projectShell = ProjectShell.GetShell(ListItem.Project);
      if (projectShell is null)
        return;

      projectShell.ShowReferenceTypeSelectionDialog(FindForm(), ListItem);
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Decides whether a separator line goes under a composition row. It always does when the
    /// repeater asks for a line after the last property. Otherwise only rows before the last
    /// visible row get one: with visible rows A, B, C, A and B get a line and C does not. A row
    /// that is missing from the visible list gets none.
    /// </summary>
    private bool DoShowLine(BibliographyCompositionRow compositionRow)
    {
      if (SmartRepeater.ShowLineAfterLastProperty)
        return true;

      var rows = compositionRow.BibliographyComposition.Rows.Where(row => row.Visible).ToList();
      int index = rows.IndexOf(compositionRow);
      if (index is -1)
        return false;

      return index < rows.Count - 1;
    }
    /// <summary>
    /// Returns the items behind a sublist property, or null for other properties. For own locations
    /// and tasks it first turns on AutoSort, with notifications suspended, so the editors show the
    /// items sorted.
    /// </summary>
    private IEnumerable<CitaviEntity> GetSublist(ReferencePropertyDescriptor property)
    {
      switch (property.PropertyId)
      {
        case ReferencePropertyId.Locations:
          if (!ListItem.Locations.AutoSort)
          {
            ListItem.Locations.SuspendNotification();
            ListItem.Locations.AutoSort = true;
            ListItem.Locations.ResumeNotification(false, false);
          }

          if (ListItem.ParentReference != null)
          {
            if (ListItem.ParentReference.Locations.AutoSort)
            {
              ListItem.ParentReference.Locations.SuspendNotification();
              ListItem.ParentReference.Locations.AutoSort = true;
              ListItem.ParentReference.Locations.ResumeNotification(true, false);
            }

            // Appends only the parent's Library and PrivateCollection locations after the
            // reference's own locations. Editor indices in GetSubCollectionContext rely on this
            // order.
            return ListItem.Locations.Concat(ListItem.ParentReference.Locations.Where(location => location.LocationType == LocationType.Library || location.LocationType == LocationType.PrivateCollection));
          }

          return ListItem.Locations;

        case ReferencePropertyId.Quotations:
          return ListItem.QuotationsFiltered;

        case ReferencePropertyId.Tasks:
          if (!ListItem.Tasks.AutoSort)
          {
            ListItem.Tasks.SuspendNotification();
            ListItem.Tasks.AutoSort = true;
            ListItem.Tasks.ResumeNotification(false, false);
          }

          return ListItem.Tasks;

        default:
          return null;
      }
    }

    /// <summary>
    /// Lays out the whole row from top to bottom. The header section sets _x, the left margin
    /// shared by all later panels, and starts _y below the header. The loop then lays out every
    /// other visible row in composition order.
    /// </summary>
    private void RefreshRow(SmartRepeaterRefresh action)
    {
      if (IsDummy)
        return;

      // These four flags decide which header parts exist and how the others are positioned around
      // them.
      bool showCoverBox = SmartRepeater.BibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.CoverPath);
      bool showReferenceTypeLabel = SmartRepeater.BibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType);
      bool showShortTitleEditor = SmartRepeater.BibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ShortTitle);
      bool showReferencePreviewEditor = SmartRepeater.BibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.FormattedReference);

      #region Reference Type und Marker

      // When the marker column is visible, Label2 sits on top with Label1 below it. Later panels
      // then start 10 scaled pixels right of the markers; without the column they start at 0.
      if (SmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible)
      {
        Label2PictureBox.Location = new Point(0, ScaleX(3));
        Label1PictureBox.Location = new Point(0, Label2PictureBox.Bottom + ScaleY(5));

        if (!IsDummy && action == SmartRepeaterRefresh.ReloadData)
        {
          // Marker images are only swapped on ReloadData; a layout-only refresh keeps the current
          // images.
          Label1PictureBox.Image = ListItem.HasLabel1 ? Properties.Resources.Label1 : Properties.Resources.Label1White;
          Label2PictureBox.Image = ListItem.HasLabel2 ? Properties.Resources.Label2 : Properties.Resources.Label2White;
        }

        _x = Label2PictureBox.Right + ScaleX(10);
      }
      else
      {
        _x = 0;
      }

      FormattedReferencePanel.Location = new(_x, 0);
      FormattedReferencePanel.Width = ContentPanel.Width;

      #endregion

      #region Cover box

      // The ReferenceTypeLabel getter creates the label even when it is going to be hidden. Its
      // text is only reloaded on ReloadData.
      if (!IsDummy)
      {
        if (showReferenceTypeLabel)
        {
          ReferenceTypeLabel.Visible = true;

          if (action == SmartRepeaterRefresh.ReloadData)
            ReferenceTypeLabel.Text = ListItem.ReferenceType.NameLocalizedAsChild;
        }
        else
        {
          ReferenceTypeLabel.Visible = false;
        }
      }

      // Header editors next to the cover start at _editorLeft, which is 133 scaled, and fill the
      // rest of the content width. Example: a content width of 600 at scale 1 gives 467.
      _editorWidth = ContentPanel.Width - _editorLeft;

      if (showCoverBox)
      {
        // The cover goes below the reference type label when that label is shown; otherwise it
        // goes near the top left.
        CoverBox.Location = showReferenceTypeLabel ? new(0, ScaleY(29)) : new(ScaleX(2), ScaleY(4));
        CoverBox.Visible = true;

        if (action == SmartRepeaterRefresh.ReloadData)
        {
          // For the same reference, the cover is only reset from cache or reloaded; a different
          // reference is assigned, which rebinds the control.
          if (CoverBox.Reference == ListItem)
            CoverBox.Reset(PreviewBehaviour.AlwaysUseCacheOrReload);
          else
            CoverBox.Reference = ListItem;
        }

        // Once an image is loaded, the cover is scaled to a width of 115 and keeps its aspect
        // ratio, with the height capped at 163 (scaled). Example at scale 1: a 400 by 500 image
        // gives 115/400*500 = 143.75, which rounds to 144.
        switch (CoverBox.Status)
        {
          case CoverControlStatus.LocalReferenceCoverOK:
          case CoverControlStatus.ParentReferenceCoverOK:

            Size size = CoverBox.ImageSize;
            // A4
            int height = Math.Min(ScaleY(163), Convert.ToInt32(Convert.ToSingle(ScaleX(115)) / Convert.ToSingle(size.Width) * size.Height));
            CoverBox.Size = new(ScaleX(115), height);

            break;
          default:
            // Without a usable image the cover keeps the full default size and is brought to the
            // front.
            CoverBox.Size = new(ScaleX(115), ScaleY(163));
            CoverBox.BringToFront();
            break;
        }
      }
      else
      {
        CoverBox.Visible = false;
      }

      // Reading CoverBox and ReferenceTypeLabel here creates both controls even when they are
      // hidden. The label width follows the cover width plus 5.
      ReferenceTypeLabel.Width = CoverBox.Width + ScaleX(5);

      #endregion

      #region Short Title

      // The short title goes beside the cover at _editorLeft if there is a cover. Otherwise it
      // goes under the reference type label if that is shown, or else at the top across the full
      // header width.
      if (showShortTitleEditor)
      {
        if (showCoverBox)
        {
          ShortTitleEditor.Location = new(_editorLeft, ScaleY(3));
          ShortTitleEditor.Width = _editorWidth;
        }
        else if (showReferenceTypeLabel)
        {
          ShortTitleEditor.Location = new(0, ReferenceTypeLabel.Bottom + ScaleY(5));
          ShortTitleEditor.Width = FormattedReferencePanel.Width;
        }
        else
        {
          ShortTitleEditor.Location = new(0, ScaleY(3));
          ShortTitleEditor.Width = FormattedReferencePanel.Width;
        }

        if (action == SmartRepeaterRefresh.ReloadData)
          ShortTitleEditor.Text = ListItem.ShortTitle;
      }

      #endregion

      #region Composed Reference

      // On reload the preview is cleared and rebuilt from a document composed for this one
      // reference. The composition uses large-title or simple preview options, depending on the
      // composition setting.
      if (showReferencePreviewEditor)
      {
        if (action == SmartRepeaterRefresh.ReloadData)
        {
          FormattedReferenceEditor.ResetText();

          if (SmartRepeater.BibliographyComposition.UseLargeTitlePreview)
          {
            Document document = CitationManager.ComposePreviewDocument(new Reference[] { ListItem }, PreviewCompositionOptions.CreateLargeTitlePreviewOptions());
            FormattedReferenceEditor.SetDocumentTextDirect(document, null);
          }
          else
          {
            var document = CitationManager.ComposePreviewDocument(new Reference[] { this.ListItem }, PreviewCompositionOptions.CreateSimplePreviewOptions());
            this.FormattedReferenceEditor.SetDocumentTextDirect(document, null);
          }
        }

        // The preview follows the same three layouts as the short title and is stacked directly
        // below the short title when that is shown.
        if (showCoverBox)
        {
          FormattedReferenceEditor.Location = new(_editorLeft, showShortTitleEditor ? ShortTitleEditor.Bottom + ScaleY(2) : 3);
          FormattedReferenceEditor.Width = _editorWidth;
        }
        else if (showReferenceTypeLabel)
        {
          FormattedReferenceEditor.Location = new(0, showShortTitleEditor ? ShortTitleEditor.Bottom + ScaleY(5) : ReferenceTypeLabel.Bottom + ScaleY(5));
          FormattedReferenceEditor.Width = FormattedReferencePanel.Width;
        }
        else
        {
          FormattedReferenceEditor.Location = new(0, showShortTitleEditor ? ShortTitleEditor.Bottom + ScaleY(5) : 3);
          FormattedReferenceEditor.Width = FormattedReferencePanel.Width;
        }
      }

      #endregion

      #region Height and Line of Formatted Reference Panel

      // Each later visible header element overrides the previous value, so the lowest text element
      // wins, plus _lineDistance - 1. The cover is compared with Max because it sits beside the
      // text. Example: preview bottom 80 with a gap of 5 gives 84; a cover bottom of 170 raises it
      // to 170.
      int lastPanelBottom = 0;
      if (showReferenceTypeLabel)
        lastPanelBottom = ReferenceTypeLabel.Bottom + _lineDistance - 1;

      if (showShortTitleEditor)
        lastPanelBottom = ShortTitleEditor.Bottom + _lineDistance - 1;

      if (showReferencePreviewEditor)
        lastPanelBottom = FormattedReferenceEditor.Bottom + _lineDistance - 1;

      if (showCoverBox)
      {
        lastPanelBottom = Math.Max(lastPanelBottom, CoverBox.Bottom);
      }

      FormattedReferencePanel.Height = lastPanelBottom;

      // Counts the visible rows outside the header. The separator under the header is only drawn
      // when at least one such row follows.
      var rows = SmartRepeater.BibliographyComposition.Rows.Where(row => row.Visible).ToList();
      rows.RemoveAll(item => item.Property == ReferencePropertyDescriptor.CoverPath || item.Property == ReferencePropertyDescriptor.ReferenceType
                          || item.Property == ReferencePropertyDescriptor.FormattedReference || item.Property == ReferencePropertyDescriptor.ShortTitle);

      if (rows.Any())
      {
        // Separator lines start at 162 scaled when the marker column is visible and at 130
        // otherwise. The same rule is used for every field line below.
        FormattedReferenceLine.Location = new(SmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible ? ScaleX(162) : ScaleX(130), FormattedReferencePanel.Bottom + 5);
        FormattedReferenceLine.Width = ContentPanel.Width - FormattedReferenceLine.Left;
        _y = FormattedReferenceLine.Bottom;
      }
      else
      {
        _y = FormattedReferencePanel.Bottom;
      }

      #endregion

      // Rows are laid out in composition order. Each helper moves _y down, so the order of the
      // composition is the vertical order of the panels.
      foreach (var row in SmartRepeater.BibliographyComposition.Rows)
      {
        if (!row.Visible)
          continue;

        switch (row.Property.PropertyId)
        {
          case ReferencePropertyId.Abstract:
          case ReferencePropertyId.Evaluation:
          case ReferencePropertyId.TableOfContents:
            RefreshRtfField(action, row);
            break;

          #region Sublists
          case ReferencePropertyId.Locations:
          case ReferencePropertyId.Quotations:
          case ReferencePropertyId.Tasks:
            RefreshSublist(action, row);
            break;
          #endregion

          // When TeX is disabled, the BibTeX key line and panel are hidden if they exist. Nothing
          // is created for them, and _y does not move.
          case ReferencePropertyId.BibTeXKey:
            if (Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
            {
              RefreshStandardField(action, row);
            }
            else
            {
              if (_bibTeXKeyLine != null) _bibTeXKeyLine.Visible = false;
              if (_bibTeXKeyPanel != null) _bibTeXKeyPanel.Visible = false;
            }

            break;
          case ReferencePropertyId.CitationKey:

            // The citation key follows the same rule, controlled by its own setting.
            if (Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
            {
              RefreshStandardField(action, row);
            }
            else
            {
              if (_citationKeyLine != null) _citationKeyLine.Visible = false;
              if (_citationKeyPanel != null) _citationKeyPanel.Visible = false;
            }

            break;
          // These properties belong to the header, which was laid out above.
          case ReferencePropertyId.CoverPath:
          case ReferencePropertyId.FormattedReference:
          case ReferencePropertyId.BibliographicRecord:
          case ReferencePropertyId.ReferenceType:
          case ReferencePropertyId.ShortTitle:
            break;

          default:
            RefreshStandardField(action, row);
            break;
        }
      }
    }

    /// <summary>
    /// Lays out a list-valued property as one editor per item. On ReloadData it relocalizes the
    /// count label, fetches the items and grows or shrinks the editor list to match. Otherwise the
    /// existing editors are only repositioned; list stays null, and it is only read inside
    /// ReloadData branches.
    /// </summary>
    private void RefreshSublist(SmartRepeaterRefresh action, BibliographyCompositionRow row)
    {
      IEnumerable<CitaviEntity> list = null;
      var editors = GetSubCollectionTextEditors(row.Property);
      var propertyLabel = GetLabel(row.Property);
      var panel = GetPanel(row.Property);

      panel.Location = new(_x, _y);
      panel.Width = ContentPanel.Width;

      int y;

      if (action == SmartRepeaterRefresh.ReloadData)
      {
        LocalizeLabel(propertyLabel, row.Property);

        list = GetSublist(row.Property);

        int count = list.Count();
        // A positive TruncateAfter caps how many editors are shown. For example, 7 quotations with
        // TruncateAfter 3 give 3 editors, while the label still reports the full count.
        if (row.TruncateAfter > 0)
          CreateSubObjectEditors(Math.Min(row.TruncateAfter, count), editors, panel);
        else
          CreateSubObjectEditors(count, editors, panel);
      }

      y = _lineDistance;

      for (int i = 0; i < editors.Count; i++)
      {
        TextEditor editor = editors[i];

        editor.Top = y;
        // Editors are created at 130 scaled from the left and stretch from there to the content
        // width.
        editor.Width = ContentPanel.Width - editor.Left;

        if (action == SmartRepeaterRefresh.ReloadData)
        {
          if (row.Property == ReferencePropertyDescriptor.Locations)
          {
            if (list.ElementAt(i) is not Location location)
              continue;

            switch (location.LocationType)
            {
              // Electronic addresses get a prefix from the address label, shown in gray. The
              // selection is cleared afterwards so no highlight remains.
              case LocationType.ElectronicAddress:
                editor.ResetText();
                string label = location.Address.GetLabel();
                editor.Text = label + " " + location.ToString();
                editor.Select(0, label.Length);
                editor.RichEditor.SelectionColor = KnownColors.FontGray;
                editor.DeselectAll();
                break;

              default:
                // Locations inherited from the parent reference are wrapped in square brackets to
                // set them apart from the reference's own locations.
                editor.Text = ListItem.Locations.Contains(location) ? location.ToString() : "[{0}]".FormatString(location.ToString());
                break;
            }
          }
          else if (row.Property == ReferencePropertyDescriptor.Tasks)
          {
            if (list.ElementAt(i) is not TaskItem task)
              continue;

            // Tasks show their text followed by the state's enum name in parentheses.
            editor.Text = $"{task.ToString()} ({task.State.GetEnumName()})";
          }
          else
          {
            editor.Text = list.ElementAt(i).ToString();
          }
        }

        y = editor.Bottom;
      }

      // Keeps a minimum height of ScaleY(21) + _lineDistance, which is 26 at scale 1, so an empty
      // list still leaves room for the label.
      panel.Height = Math.Max(ScaleY(21) + _lineDistance, y);

      if (DoShowLine(row))
      {
        var line = GetLine(row.Property);
        line.Location = new(SmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible ? ScaleX(162) : ScaleX(130), panel.Bottom);
        line.Width = ContentPanel.Width - line.Left;
        _y = line.Bottom;
      }
      else
      {
        _y = panel.Bottom;
      }
    }

    /// <summary>
    /// Lays out Abstract, Evaluation and TableOfContents, which hold rich text. A property with no
    /// panel returns early without moving _y.
    /// </summary>
    private void RefreshRtfField(SmartRepeaterRefresh action, BibliographyCompositionRow row)
    {
      var panel = GetPanel(row.Property);
      if (panel is null)
        return;

      panel.Location = new(_x, _y);
      panel.Width = ContentPanel.Width;
      panel.Visible = true;
      var propertyLabel = GetLabel(row.Property);
      var textEditor = GetTextEditor(row.Property);
      bool doesTruncationMakeSense = false;
      // Only stored text with RTF content is loaded into the editor; anything else clears the
      // editor and rules out truncation. For Evaluation, the star rating is synced on the same
      // reload.
      if (action == SmartRepeaterRefresh.ReloadData)
      {
        string text = string.Empty;
        switch (row.Property.PropertyId)
        {
          case ReferencePropertyId.Abstract:
            text = ListItem.Abstract.TextRtf;
            break;
          case ReferencePropertyId.Evaluation:
            RatingEditor.Value = ListItem.Rating;
            text = ListItem.Evaluation.TextRtf;
            break;
          case ReferencePropertyId.TableOfContents:
            text = ListItem.TableOfContents.TextRtf;
            break;
        }

        if (text.HasRtfContent())
        {
          doesTruncationMakeSense = true;
          textEditor.Rtf = text;
        }
        else
        {
          textEditor.ResetText();
        }
      }

      switch (row.Property.PropertyId)
      {
        case ReferencePropertyId.Evaluation:

          // For Evaluation, the rating editor is right-aligned in the panel and the text editor
          // narrows by the rating width plus 5.
          RatingEditor.Left = panel.Width - RatingEditor.Width + 1;
          textEditor.Width = _editorWidth - RatingEditor.Width - ScaleX(5);
          break;

        default:

          textEditor.Width = _editorWidth;
          break;
      }

      // Truncation runs after the width is set because LineCount depends on how the text wraps at
      // that width.
      if (action == SmartRepeaterRefresh.ReloadData && doesTruncationMakeSense)
      {
        if (row.TruncateAfter > 0 && textEditor.LineCount > row.TruncateAfter)
          Truncate(textEditor, row.TruncateAfter);
      }

      // The panel ends at the editor's bottom, so its height follows the editor's auto height.
      panel.Height = textEditor.Bottom;

      if (DoShowLine(row))
      {
        var line = GetLine(row.Property);
        line.Location = new(SmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible ? ScaleX(162) : ScaleX(130), panel.Bottom);
        line.Width = ContentPanel.Width - line.Left;
        _y = line.Bottom;
      }
      else
      {
        _y = panel.Bottom;
      }


    }

    /// <summary>
    /// Lays out a field with a single editor. On ReloadData, the editor text comes from the
    /// descriptor's string value, except for three properties with their own formatting. The panel
    /// and optional separator then move _y down.
    /// </summary>
    private void RefreshStandardField(SmartRepeaterRefresh action, BibliographyCompositionRow row)
    {
      var panel = GetPanel(row.Property);
      if (panel is null)
        return;

      panel.Location = new(_x, _y);
      panel.Width = ContentPanel.Width;
      var propertyLabel = GetLabel(row.Property);
      var textEditor = GetTextEditor(row.Property);

      if (action == SmartRepeaterRefresh.ReloadData)
      {
        switch (row.Property.PropertyId)
        {
          // GetTextEditor returns the CitaviCategoryTextEditor for Categories, so the cast holds.
          // That editor takes the reference itself rather than a text.
          case ReferencePropertyId.Categories:
            ((CitaviCategoryTextEditor)textEditor).CategorizableEntity = ListItem;
            break;

          case ReferencePropertyId.CreatedBy:
            // Shows the creator's full name and the creation time, in the user's configured
            // date-time format.
            textEditor.Text = $"{ListItem.Created.FullName}, {ListItem.CreatedOn.ToString(Program.Engine.Settings.General.DateTimeFormat)}";
            break;

          case ReferencePropertyId.ModifiedBy:
            textEditor.Text = ListItem.GetModificationText();
            break;
          default:
            textEditor.Text = row.Property.GetValueAsString(ListItem);
            break;
        }
      }

      textEditor.Width = _editorWidth;
      // The width is set before the height is taken from the editor's bottom, so the panel fits
      // the editor at its final width.
      panel.Height = textEditor.Bottom;
      if (DoShowLine(row))
      {
        var line = GetLine(row.Property);
        line.Location = new(SmartRepeater.BibliographyComposition.Rows[ReferencePropertyDescriptor.HasLabel1].Visible ? ScaleX(162) : ScaleX(130), panel.Bottom);
        line.Width = ContentPanel.Width - line.Left;
        _y = line.Bottom;
      }
      else
      {
        _y = panel.Bottom;
      }

    }
    #endregion
  }
}
