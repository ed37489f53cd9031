/*
 * Lays out and fills the main form's reference editor for the active reference. RefreshReference
 * rebuilds the pool of core-field label/editor pairs only when the reference type differs from the
 * one recorded on its last successful run; otherwise it only reloads values. While rebinding pairs
 * it sets context menus and raises pending flags, which the Refresh…Editor methods later consume
 * to load each editor's list items once. Pairs are stacked top-down with a running y and tab
 * index, which are shared by ref with the parent and child label helpers. The URI locations
 * repeater is bound separately and sizes the split container to the number of its rows.
 */
#region Using Directives

using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Shell;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

#endregion
namespace ZenlaNia.Citavi.Shell
{
  partial class MainForm
  {
    #region Methods

    #region Internal

    /// <summary>
    /// When the type changed, pairs are reused, rebound, positioned and sorted.
    /// _previousReferenceType is recorded only at the very end, so if the layout throws, the next
    /// call rebuilds the layout again instead of taking the fast path.
    /// </summary>
    internal void RefreshReference()
    {
      // The flag is cleared first, so the refresh counts as done on the fast path as well as on
      // the full rebuild.
      _refreshReferencePending = false;
      // With the same type the pairs are still bound to the same core fields in the same places,
      // so only the additional fields and the values need reloading.
      if (_activeReference.ReferenceType == _previousReferenceType)
      {
        RefreshAdditionalFields();
        RefreshReferenceValues();
        return;
      }

      try
      {
        // Painting and layout stay suspended while many controls move; the finally block resumes
        // both even if an exception is thrown.
        mainTabControl.BeginUpdate();
        referenceTabPageControl.SuspendLayout();

        //Parent/Child Referenceen
        parentReferenceLabel.Visible = false;
        // The parent and child labels start hidden and are shown again only when the new type has
        // the fields they are anchored to.
        addChildReferenceLabel.Visible = false;
        childReferencesLabel.Visible = false;

        //ReferenceType
        referenceTypeLabel.Location = new Point(EditorLeft.ScaleX(), referenceTypeLabel.Location.Y);
        referenceTypeLabel.Text = _activeReference.ReferenceType.NameLocalizedAsChild;
        parentReferenceLabel.Location = referenceTypeLabel.Location;

        // Pairs are added but never removed, so the pool holds at least as many pairs as the
        // largest type shown so far. For example, with 8 pairs and a type of 12 core fields, 4
        // pairs are added.
        for (var i = _coreFieldsLabelAndEditorPairs.Count; i < _activeReference.ReferenceType.CoreFields.Count; i++)
        {
          AddLabelAndEditorPair(_coreFieldsLabelAndEditorPairs);
        }

        // IsRefreshed marks the pairs claimed in this pass; the search for a free pair and the
        // final hiding depend on it being reset here.
        _coreFieldsLabelAndEditorPairs.ForEach(item => item.IsRefreshed = false);

        var y = referenceTypeLabelLabel.Bottom + 3.ScaleY();
        // Numbering starts at 10, and each pair takes two consecutive indices, label first and
        // then editor.
        var tabIndex = 10;

        for (var i = 0; i < _activeReference.ReferenceType.CoreFields.Count; i++)
        {
          var coreField = _activeReference.ReferenceType.CoreFields[i];
          var property = ReferencePropertyDescriptor.GetPropertyDescriptor(coreField.CoreFieldId.ToString());
          // A pair already bound to this property keeps its editor setup and only has its label
          // renamed.
          var pair = _coreFieldsLabelAndEditorPairs.Find(item => item.Property == property);
          if (pair == null)
          {
            // Otherwise the loop takes an unbound pair, or an unclaimed pair whose property is not
            // a core field of the new type, so pairs bound to fields still to come are left for
            // their own fields.
            pair = _coreFieldsLabelAndEditorPairs.Find(item => item.Property == null || (!item.IsRefreshed && !_activeReference.HasCoreField(item.Property.CoreFieldId)));
            // Because pairs are reused, each case below sets every editor option it depends on and
            // replaces or clears the toolbar context menu left over from the pair's previous
            // property.
            pair.SetProperty(property, _activeReference, false);

            switch (pair.Property.PropertyId)
            {
              case ReferencePropertyId.Authors:
                // The pending flag tells RefreshPersonsEditor that this editor's list items must
                // be reloaded; each person-role field has its own flag.
                _refreshAuthorsEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              case ReferencePropertyId.Collaborators:
                _refreshCollaboratorsEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              case ReferencePropertyId.Editors:
                _refreshEditorsEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              case ReferencePropertyId.Organizations:
                _refreshOrganizationsEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              case ReferencePropertyId.OthersInvolved:
                _refreshOthersInvolvedEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              case ReferencePropertyId.Translators:
                _refreshTranslatorsEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                break;
              // Date fields replace the editor's built-in menu with the shared date menu from the
              // toolbar manager.
              case ReferencePropertyId.AccessedOn:
              case ReferencePropertyId.PublicationDate:
              case ReferencePropertyId.PublicationDateOfVolume:
              case ReferencePropertyId.RevisionDate:
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "DateFieldContextMenu");
                break;
              case ReferencePropertyId.IdentifiersArray:
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "IdentifierEditorContextMenu");
                break;
              case ReferencePropertyId.Publishers:
                _refreshPublishersEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PublishersEditorContextMenu");
                break;
              case ReferencePropertyId.Periodical:
                _refreshPeriodicalEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "PeriodicalEditorContextMenu");
                break;
              case ReferencePropertyId.SeriesTitle:
                _refreshSeriesTitleEditorPending = true;
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "SeriesTitleEditorContextMenu");
                break;
              case ReferencePropertyId.ParentReference:
                pair.TextEditor.AllowContextMenu = false;
                MainTBM.SetContextMenuUltra(pair.TextEditor, "ParentReferenceEditorContextMenu");
                break;
              // These three fields are later written through TaggedText, so tagged text is allowed
              // and style formatting is offered, but paste is limited to plain text.
              case ReferencePropertyId.ReferencesCommentsArray:
              case ReferencePropertyId.TableOfContentsArray:
              case ReferencePropertyId.TaskArray:
                pair.TextEditor.AllowContextMenu = true;
                pair.TextEditor.AllowTaggedText = true;
                pair.TextEditor.ContextMenuFormatOptions = TextEditorContextMenuFormatOptions.TextStyle;
                pair.TextEditor.RestrictPasteToText = true;
                MainTBM.SetContextMenuUltra(pair.TextEditor, null);
                break;
              // Abstracts are written as plain Text, so tagged text, special characters and format
              // options are all turned off.
              case ReferencePropertyId.AbstractsArray:                        
                pair.TextEditor.AllowContextMenu = true;
                pair.TextEditor.AllowTaggedText = false;
                pair.TextEditor.AllowSpecialChars = false;
                pair.TextEditor.ContextMenuFormatOptions = TextEditorContextMenuFormatOptions.Nothing;
                MainTBM.SetContextMenuUltra(pair.TextEditor, null);
                break;
              // The default case resets the options that a reused pair may still carry from a
              // specialised property.
              default:
                pair.TextEditor.AllowContextMenu = true;
                pair.TextEditor.AllowTaggedText = false;
                pair.TextEditor.ContextMenuFormatOptions = TextEditorContextMenuFormatOptions.TextStyle;
                MainTBM.SetContextMenuUltra(pair.TextEditor, null);
                break;
            }
          }
          else
          {
            // GetNameLocalized takes the reference, so the label can change even though the
            // property is the same.
            pair.Label.Text = property.GetNameLocalized(_activeReference, true).AppendColon();
          }

          // The parent-reference label is placed directly above the ParentReference editor and
          // advances y and tabIndex past itself.
          if (property == ReferencePropertyDescriptor.ParentReference) ShowParentReferenceLabel(ref y, ref tabIndex);
          pair.Show();
          pair.IsRefreshed = true;

          // The label sits 3 scaled pixels below the top of its editor.
          pair.Label.Top = y + 3.ScaleY();
          tabIndex++;
          pair.Label.TabIndex = tabIndex;

          pair.TextEditor.Top = y;
          tabIndex++;
          pair.TextEditor.TabIndex = tabIndex;

          // Height is in text lines: 21 px for the first and 17 px for each extra line, before DPI
          // scaling. Height 1 gives 21 px and a single-line editor without scroll bars; height 3
          // gives 55 px, multiline, with a vertical scroll bar.
          var editorHeight = (21 + (coreField.Height - 1) * 17).ScaleY();
          if (pair.TextEditor.Height != editorHeight) pair.TextEditor.Height = editorHeight;
          pair.TextEditor.Multiline = (coreField.Height != 1);
          pair.TextEditor.ScrollBars = (coreField.Height >= 3)
              ? RichTextBoxScrollBars.Vertical
              : RichTextBoxScrollBars.None;
          // The next pair starts one pixel above this editor's bottom edge, so adjacent editors
          // overlap by a single pixel.
          y = pair.TextEditor.Bottom - 1;

          // After the loop this holds the lowest pair laid out.
          _lastCoreFieldPair = pair;

          // The child-reference labels go right after TitleSupplement; a type that allows children
          // but has no TitleSupplement field leaves them hidden.
          if (property == ReferencePropertyDescriptor.TitleSupplement && _activeReference.ReferenceType.AllowedChildren.Any())
          {
            ShowChildReferencesLabels(ref y, ref tabIndex);
          }
        }

        // Hide the rest
        _coreFieldsLabelAndEditorPairs.FindAll(item => !item.IsRefreshed).ForEach(item => item.Hide());

        // Values are loaded only after every pair is bound, so each pair reads the property it now
        // shows.
        RefreshAdditionalFields();
        RefreshReferenceValues();
      }
      finally
      {
        referenceTabPageControl.ResumeLayout();
        mainTabControl.EndUpdate(false);
      }

      // Shown pairs come first, in on-screen order, and hidden pairs follow, so iterating the list
      // visits the visible fields from top to bottom.
      _coreFieldsLabelAndEditorPairs.Sort((x, y) =>
      {
        if (x.IsRefreshed && !y.IsRefreshed) return -1;
        else if (!x.IsRefreshed && y.IsRefreshed) return 1;
        else return x.TextEditor.Top.CompareTo(y.TextEditor.Top);
      });

      // The type is recorded only here, after the layout has succeeded, which is what the fast
      // path at the top compares against.
      _previousReferenceType = _activeReference.ReferenceType;
    }

    #endregion Internal

    #region Private

    /// <summary>
    /// Copies the active reference's values into every claimed core and additional pair; unclaimed
    /// pairs are skipped, since their property may not exist on this type.
    /// </summary>
    private void RefreshReferenceValues()
    {
      foreach (var item in _coreFieldsLabelAndEditorPairs)
      {
        if (!item.IsRefreshed) continue;

        switch (item.Property.PropertyId)
        {
          // These fields keep their formatting through TaggedText, which matches AllowTaggedText
          // being enabled for them in RefreshReference.
          case ReferencePropertyId.ReferencesCommentsArray:
            item.TextEditor.TaggedText = item.GetValue(_activeReference);
            break;
          case ReferencePropertyId.TableOfContentsArray:
            item.TextEditor.TaggedText = item.GetValue(_activeReference);
            break;
          case ReferencePropertyId.TaskArray:
            item.TextEditor.TaggedText = item.GetValue(_activeReference);
            break;
          default:
            item.TextEditor.Text = item.GetValue(_activeReference);
            break;
        }

        // This has to update label when editor content is changed by Info Card.
        if (item.Property == ReferencePropertyDescriptor.PageRange)
        {
          // The resource key is the fixed prefix followed by the name of the page range's
          // numbering type, so the label follows the numbering type chosen for the reference.
          item.Label.Text = ResourceHelper.AppendColon(ControlTexts.ResourceManager.GetString("PageRangeNumberingTypeFormCaption_" + _activeReference.PageRange.NumberingType));
        }
      }

      foreach (var item in _additionalFieldsLabelAndEditorPairs)
      {
        if (!item.IsRefreshed) continue;

        item.TextEditor.Text = item.GetValue(_activeReference);

        if (item.Property == ReferencePropertyDescriptor.CitationKey)
        {
          // Because pairs are reused across references, the citation key editor is switched
          // between read-only grey and editable white on every refresh.
          if (_activeReference.CitationKeyUpdateType == UpdateType.Automatic)
          {
            item.TextEditor.BackColor = ColorScheme.ReadOnly;
            item.TextEditor.ReadOnly = true;
          }
          else
          {
            item.TextEditor.BackColor = Color.White;
            item.TextEditor.ReadOnly = false;
          }
        }
      }

      // The child count can change without a type change, so it is refreshed here as well as when
      // the labels are first shown.
      if (_activeReference.ReferenceType.AllowedChildren.Any()) UpdateChildReferencesLabel();
    }

    /// <summary>
    /// Loads the periodical list at most once per pending flag. ToArray takes a snapshot, so later
    /// changes to the collection show only after the flag is raised again.
    /// </summary>
    private void RefreshPeriodicalEditor(TextEditor textEditor)
    {
      if (!_refreshPeriodicalEditorPending) return;

      _refreshPeriodicalEditorPending = false;

      // Sorting is switched on between SuspendNotification and ResumeNotification, so the snapshot
      // below is taken in sorted order.
      if (!Project.Periodicals.AutoSort)
      {
        Project.Periodicals.SuspendNotification();
        Project.Periodicals.AutoSort = true;
        Project.Periodicals.ResumeNotification(false, false);
      }

      textEditor.ListItems = Project.Periodicals.ToArray();
    }

    /// <summary>
    /// Each person-role property has its own flag, so each editor is loaded once per rebinding;
    /// properties not listed here are left unchanged.
    /// </summary>
    private void RefreshPersonsEditor(ReferencePropertyLabelEditorPair pair)
    {
      switch (pair.Property.PropertyId)
      {
        case ReferencePropertyId.Authors:

          if (!_refreshAuthorsEditorPending) return;

          _refreshAuthorsEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          pair.TextEditor.ListItems = Project.Persons.ToArray();
          break;
        case ReferencePropertyId.Collaborators:

          if (!_refreshCollaboratorsEditorPending) return;

          _refreshCollaboratorsEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          pair.TextEditor.ListItems = Project.Persons.ToArray();
          break;
        case ReferencePropertyId.Editors:

          if (!_refreshEditorsEditorPending) return;

          _refreshEditorsEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          pair.TextEditor.ListItems = Project.Persons.ToArray();
          break;
        case ReferencePropertyId.Organizations:

          // Organizations are shown as Person entities
          if (!_refreshOrganizationsEditorPending) return;

          _refreshOrganizationsEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          // Organizations get only the persons marked IsOrganization, passed as a deferred Where
          // query rather than an array snapshot.
          pair.TextEditor.ListItems = Project.Persons.Where(item => item.IsOrganization);
          break;
        case ReferencePropertyId.OthersInvolved:

          // Others involveds are shown as Person entities
          if (!_refreshOthersInvolvedEditorPending) return;

          _refreshOthersInvolvedEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          pair.TextEditor.ListItems = Project.Persons.ToArray();
          break;
        case ReferencePropertyId.Translators:

          if (!_refreshTranslatorsEditorPending) return;

          _refreshTranslatorsEditorPending = false;

          if (!Project.Persons.AutoSort)
          {
            Project.Persons.SuspendNotification();
            Project.Persons.AutoSort = true;
            Project.Persons.ResumeNotification(false, false);
          }

          pair.TextEditor.ListItems = Project.Persons.ToArray();
          break;
      }
    }

    /// <summary>
    /// Places of publication have no pending flag and are fetched again on every call.
    /// </summary>
    private void RefreshPlaceOfPublicationsEditor(TextEditor textEditor)
    {
      textEditor.ListItems = Project.GetPlacesOfPublication();
    }

    private void RefreshPublishersEditor(TextEditor textEditor)
    {
      // The list is also reloaded when its item count differs from the project's, even without a
      // flag. For example, 40 items in the editor against 41 publishers in the project triggers a
      // reload.
      if (!_refreshPublishersEditorPending && textEditor.ListItems.Count() == Project.Publishers.Count) return;

      _refreshPublishersEditorPending = false;

      if (!Project.Publishers.AutoSort)
      {
        Project.Publishers.SuspendNotification();
        Project.Publishers.AutoSort = true;
        Project.Publishers.ResumeNotification(false, false);
      }

      textEditor.ListItems = Project.Publishers.ToArray();
    }

    private void RefreshSeriesTitleEditor(TextEditor textEditor)
    {
      if (!_refreshSeriesTitleEditorPending) return;

      _refreshSeriesTitleEditorPending = false;

      if (!Project.SeriesTitles.AutoSort)
      {
        Project.SeriesTitles.SuspendNotification();
        Project.SeriesTitles.AutoSort = true;
        Project.SeriesTitles.ResumeNotification(false, false);
      }

      textEditor.ListItems = Project.SeriesTitles.ToArray();
    }

    /// <summary>
    /// The list holds the localized name of every preset value, sorted alphabetically, and is
    /// rebuilt on every call.
    /// </summary>
    private void RefreshSourceOfBibliographicInformationEditor(TextEditor textEditor)
    {
      var items = new List<string>();
      foreach (SourceOfBibliographicInformationPreset preset in Enum.GetValues(typeof(SourceOfBibliographicInformationPreset)))
      {
        items.Add(ResourceHelper.GetEnumName(preset));
      }
      items.Sort();
      textEditor.ListItems = items;
    }

    /// <summary>
    /// Shows only the reference's electronic-address locations, resizes the panel, binds the list
    /// while events are suspended, selects a default location and then queues a preview refresh.
    /// </summary>
    private void RefreshUriLocationsSmartRepeater()
    {
      if (!_activeReference.Locations.AutoSort)
      {
        _activeReference.Locations.SuspendNotification();
        _activeReference.Locations.AutoSort = true;
        _activeReference.Locations.ResumeNotification(false, false);
      }

      // The filtered view is what the repeater binds to, so the later Contains checks test
      // membership in the electronic-address subset.
      var dataSource = _activeReference.Locations.AsFiltered(item => item.LocationType == LocationType.ElectronicAddress);

      RefreshUriLocationsSmartRepeaterHeight(dataSource);

      // Resizing may run while the form is closing, so binding stops here once the form is
      // disposed or disposing.
      if (IsDisposed || Disposing) return;

      dataSource.AutoSort = true;
      // The previous EventsSuspended value is restored in the finally block rather than set to
      // false, so a suspension already in place on entry survives.
      var eventsSuspended = EventsSuspended;
      try
      {
        EventsSuspended = true;

        //DataSource
        uriLocationsSmartRepeater.DataSource = dataSource;

        if (dataSource.Any())
        {
          Location location = null;

          //DefaultLocation
          if (_tempDefaultLocation != null && dataSource.Contains(_tempDefaultLocation))
          {
            location = _tempDefaultLocation;
          }

          //DefaultLocation from settings
          if (location == null && Project.ProjectUserSettings.DefaultLocations.ContainsKey(_activeReference.Id))
          {
            var defaultLocationId = this.Project.ProjectUserSettings.DefaultLocations[_activeReference.Id];
            // The saved id may name a location outside the filtered set, or none at all, so the
            // next check tests the result again.
            location = _activeReference.Locations.FindId(defaultLocationId);
          }

          //Default file location
          if (location == null || !uriLocationsSmartRepeater.DataSource.Contains(location))
          {
            location = LocationCollectionUtility.GetDefaultFileLocation(_activeReference.Locations);
          }

          //DefaultLocation by index
          if (location == null || !uriLocationsSmartRepeater.DataSource.Contains(location))
          {
            // Index 0 always exists here, because this block runs only when dataSource.Any() is
            // true.
            location = uriLocationsSmartRepeater.DataSource[0];
          }
          uriLocationsSmartRepeater.SelectAndActivate(location, false);
        }
      }
      finally
      {
        EventsSuspended = eventsSuspended;
      }

      //Refresh Internet Preview
      Task.Run(() =>
      {
        // Inside Task.Run the delegate runs on a pool thread, so it normally marshals through
        // Invoke and waits there while RefreshPreview runs on the UI thread.
        if (InvokeRequired)
        {
          Invoke(new Action(() => RefreshPreview(false, false)));
        }
        else
        {
          RefreshPreview(false, false);
        }
      });
    }

    /// <summary>
    /// Acts only in the reference editor on the Reference tab, and only when the split container is
    /// at least 100 px high. Each location counts as one row, plus one more if it has notes, with
    /// at least 2 rows. For example, 3 locations, one with notes, give 4 rows and 104 px unscaled.
    /// With a 600 px container, a 25 px toolbar and a 4 px splitter, the target is max(300, 467) −
    /// 5 = 462, so the locations never take more than about half the height.
    /// </summary>
    private void RefreshUriLocationsSmartRepeaterHeight(NotificationCollection<Location> dataSource = null)
    {
      if (IsDisposed || Disposing) return;

      // Resize locations

      if (ActiveWorkspace != MainFormWorkspace.ReferenceEditor || ActiveReferenceEditorTabPage != MainFormReferencesTabPage.Reference || referenceTabSplitContainer.Height < 100) return;

      if (dataSource == null) dataSource = uriLocationsSmartRepeater.DataSource;

      if (dataSource == null) return;

      var itemCount = System.Math.Max(2, dataSource.Count + dataSource.Count(item => !string.IsNullOrEmpty(item.Notes)));

      //Set repeater height
      var itemHeight = (itemCount * 26).ScaleY();

      //Set heading panel height
      var splitContainerTargetHeight = System.Math.Max(referenceTabSplitContainer.Height / 2, referenceTabSplitContainer.Height - ReferenceEditorUriLocationsTBM.Toolbars["Standard"].Height - itemHeight - referenceTabSplitContainer.SplitterWidth) - 5.ScaleY();
      // The splitter moves, and the repeater re-lays itself out, only when the target actually
      // differs.
      if (referenceTabSplitContainer.SplitterDistance != splitContainerTargetHeight)
      {
        referenceTabSplitContainer.SetSplitterDistance(splitContainerTargetHeight);
        uriLocationsSmartRepeater.OnResize();
      }
    }

    /// <summary>
    /// The placeholder new reference is recognised by reference equality with _newReference and
    /// shows a fixed caption instead of a short title.
    /// </summary>
    internal void RefreshReferenceEditorHeadingLabel()
    {
      if (_activeReference == _newReference)
        headingLabel.Text = Strings.NewReference;
      else
        headingLabel.Text = _activeReference.ShortTitle;
    }

    private void ShowChildReferencesLabels(ref int y, ref int tabIndex)
    {
      // The labels start 3 scaled pixels below the current y, and y is then moved to 3 scaled
      // pixels below the count label.
      y += 3.ScaleY();

      UpdateChildReferencesLabel();
      childReferencesLabel.Left = referenceTypeLabel.Left;
      childReferencesLabel.Top = y;
      childReferencesLabel.Visible = true;
      tabIndex++;
      childReferencesLabel.TabIndex = tabIndex;

      // The add-child label is shown, and takes a tab index, only when the project permissions
      // resolve to read-write.
      var isEditable = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
      if (isEditable)
      {
        addChildReferenceLabel.Top = y;
        addChildReferenceLabel.Visible = true;
        tabIndex++;
        addChildReferenceLabel.TabIndex = tabIndex;
      }

      y = childReferencesLabel.Bottom + 3.ScaleY();
    }

    private void ShowParentReferenceLabel(ref int y, ref int tabIndex)
    {
      // The label is placed at the reference-type label's left edge, and y and tabIndex are
      // advanced past it in the same way as for the child labels.
      y += 3.ScaleY();

      parentReferenceLabel.Left = referenceTypeLabel.Left;
      parentReferenceLabel.Top = y;
      UpdateParentReferenceLabel();
      parentReferenceLabel.Visible = true;
      tabIndex++;
      parentReferenceLabel.TabIndex = tabIndex;

      y = parentReferenceLabel.Bottom + 3.ScaleY();
    }

    private void UpdateChildReferencesLabel()
    {
      // The text comes from a smart-format resource filled with the child count, and the label is
      // disabled when the count is zero.
      childReferencesLabel.Text = ControlTexts.NumberOfParentedReferencesLabel_Smart.FormatSmart(_activeReference.ChildReferences.Count());
      childReferencesLabel.Enabled = _activeReference.ChildReferences.Any();
      // The add-child label follows 15 scaled pixels after the right edge of the count label, so
      // it moves with the width of the text.
      addChildReferenceLabel.Left = childReferencesLabel.Right + 15.ScaleX();
    }

    private void UpdateParentReferenceLabel()
    {
      // The label stays visible but is disabled when the reference has no parent.
      parentReferenceLabel.Enabled = _activeReference.ParentReference != null;
    }

    #endregion Private

    #endregion Methods
  }

}
