/*
 * Marshals UI work onto a control's thread while shutdown may be under way, tears the form down
 * quietly when it closes, and lays out the extra label/editor rows on the reference tab.
 * SafeInvoke and SafeBeginInvoke both route the delegate through ExecuteWithGuards, which checks
 * shutdown and control state again at the moment the delegate runs. Teardown stops the named
 * timers, disables toolbars and grids, and disposes whatever was registered through TrackOwned
 * into _ownedDisposables. RefreshAdditionalFields rebuilds _additionalFieldsProperties from
 * settings and _activeReference, then reuses or grows the pool in
 * _additionalFieldsLabelAndEditorPairs, stacks the rows below _lastCoreFieldPair and hides unused
 * pairs.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using System.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Shutdown / Safe Invoke

        /// <summary>
        /// Reads the shared shutdown flag on every access, so each guard sees the current state
        /// rather than a value captured earlier.
        /// </summary>
        private static bool AppIsShuttingDown => AppLifetime.IsShuttingDown;

        /// <summary>
        /// A control counts as usable only when it exists, is not disposed and has a window handle,
        /// because Invoke and BeginInvoke need a handle.
        /// </summary>
        private static bool CanUse(Control c) => c != null && !c.IsDisposed && c.IsHandleCreated;

        /// <summary>
        /// Runs the action inline on the calling thread. Only ObjectDisposedException and
        /// InvalidOperationException are caught; any other exception type passes to the caller.
        /// </summary>
        private static void ExecuteWithGuards(Control control, Action action)
        {
            // Check at the moment of execution, not earlier, because shutdown can start
            // between the time the callback is queued and the callback actually runs.
            if (AppIsShuttingDown || !CanUse(control) || action == null)
                return;

            try
            {
                action();
            }
            catch (ObjectDisposedException odEx)
            {
                // Best-effort: if shutdown is happening, the control may be torn down "mid-flight".
                // In that case we just drop the UI work. Otherwise, log/report it.
                if (AppIsShuttingDown)
                    return;

                // Both values were already checked non-null above, so these fallbacks only label
                // the report; the new exception names the control and delegate and keeps the
                // original as inner exception.
                var controlName = control?.Name ?? "<null>";
                var methodName = action?.Method?.Name ?? "<null>";

                var ex = new ObjectDisposedException(
                    $"Control '{controlName}' was disposed before action '{methodName}' could be executed.",
                    odEx);
                // The failure is reported at Suppressed severity and swallowed, so the caller
                // never learns the action did not complete.
                Telemetry.TrackException(ex, SeverityLevel.Suppressed);
            }
            catch (InvalidOperationException ioEx)
            {
                // This can still happen in a small number of "gray zone" cases:
                // the handle may exist but the control state may be invalid (window close in progress).
                if (AppIsShuttingDown)
                    return;

                // Same reporting as the disposed case, but for a control whose handle exists while
                // its state rejects the operation.
                var controlName = control?.Name ?? "<null>";
                var methodName = action?.Method?.Name ?? "<null>";

                var ex = new InvalidOperationException(
                    $"Control '{controlName}' is in an invalid state for executing action '{methodName}'.",
                    ioEx);
                Telemetry.TrackException(ex, SeverityLevel.Suppressed);
            }
        }

        /// <summary>
        /// Safe Invoke: marshals UI work to the control's thread. If shutdown/disposal is in progress,
        /// the call is silently skipped (shutdown can be non-deterministic).
        /// </summary>
        private void SafeInvoke(Control control, Action action)
        {
            // These early checks avoid marshalling work that could not run, and ExecuteWithGuards
            // repeats them because state can change before the delegate executes.
            if (AppIsShuttingDown || action == null)
                return;

            if (!CanUse(control))
                return;

            try
            {
                // On the UI thread the action runs immediately; from any other thread Invoke
                // blocks the caller until the UI thread has run it.
                if (control.InvokeRequired)
                    control.Invoke(new MethodInvoker(() => ExecuteWithGuards(control, action)));
                else
                    ExecuteWithGuards(control, action);
            }
            catch (ObjectDisposedException)
            {
                // Control was disposed between check and invoke - this is expected during shutdown
            }
            catch (InvalidOperationException)
            {
                // Handle invalid or other control state issues - expected during shutdown
            }
            catch (Exception ex)
            {
                // Unexpected exception - log but don't crash the application
                Telemetry.TrackException(ex, SeverityLevel.Suppressed);
            }
        }

        /// <summary>
        /// Posts the action asynchronously and returns at once, so exceptions thrown by the action
        /// itself surface later on the UI thread; only failures while posting are handled here.
        /// </summary>
        private void SafeBeginInvoke(Control control, Action action)
        {
            if (AppIsShuttingDown || action == null)
                return;

            if (!CanUse(control))
                return;

            try
            {
                // Posted even when already on the UI thread, so the action never runs inline and
                // waits for the current message to finish.
                control.BeginInvoke(new MethodInvoker(() => ExecuteWithGuards(control, action)));
            }
            catch (ObjectDisposedException)
            {
                // Control was disposed - expected during shutdown
            }
            catch (InvalidOperationException)
            {
                // Handle invalid or other control state issues - expected during shutdown
            }
            catch (Exception ex)
            {
                // Any other posting failure is reported and not rethrown.
                Telemetry.TrackException(ex, SeverityLevel.Suppressed);
            }
        }


        private CancellationToken ShutdownToken => AppLifetime.ShutdownToken;
        /// <summary>
        /// Unlike CanUse, this tests the form itself: true once shutdown started, the form is
        /// disposed, or its handle is gone.
        /// </summary>
        private bool ShouldSkipUiWork =>
            AppLifetime.IsShuttingDown || IsDisposed || !IsHandleCreated;

        /// <summary>
        /// Null is ignored and duplicates are not checked, so registering one object twice makes
        /// DisposeOwned dispose it twice.
        /// </summary>
        private void TrackOwned(IDisposable disposable)
        {
            if (disposable == null) return;
            _ownedDisposables.Add(disposable);
        }

        /// <summary>
        /// Each Dispose runs in its own try so one failure doesn't leave the rest undisposed;
        /// errors are swallowed without telemetry. Clearing afterwards makes a repeated call do
        /// nothing.
        /// </summary>
        private void DisposeOwned()
        {
            foreach (var d in _ownedDisposables)
            {
                try { d.Dispose(); }
                catch { }
            }
            _ownedDisposables.Clear();
        }

        private void StopKnownTimers()
        {
            // Best-effort, no locks needed
            try { if (filterTimer != null) { filterTimer.Stop(); filterTimer.Enabled = false; } } catch { }
            // Every timer gets its own try block so a failing one cannot stop the timers after it
            // from being stopped.
            try { if (referenceChangedTimer != null) { referenceChangedTimer.Stop(); referenceChangedTimer.Enabled = false; } } catch { }
            try { if (cipTimer != null) { cipTimer.Stop(); cipTimer.Enabled = false; } } catch { }
            try { if (busyAnimationDelayTimer != null) { busyAnimationDelayTimer.Stop(); busyAnimationDelayTimer.Enabled = false; } } catch { }
            try { if (nvivoTrialBannerTimer != null) { nvivoTrialBannerTimer.Stop(); nvivoTrialBannerTimer.Enabled = false; } } catch { }
            try { if (_updateBackgroundTaskStatusIconsCollectionChangedTimer != null) { _updateBackgroundTaskStatusIconsCollectionChangedTimer.Stop(); _updateBackgroundTaskStatusIconsCollectionChangedTimer.Enabled = false; } } catch { }
            try { if (_updateBackgroundTaskStatusIconsCleanupTimer != null) { _updateBackgroundTaskStatusIconsCleanupTimer.Stop(); _updateBackgroundTaskStatusIconsCleanupTimer.Enabled = false; } } catch { }
            try { if (_quickEditTimer != null) { _quickEditTimer.Stop(); _quickEditTimer.Enabled = false; } } catch { }
        }

        /// <summary>
        /// Suspends layout, silences the preview, disables the explorer bar, both grids and every
        /// toolbar manager, then resumes layout. Each step is guarded separately so a failure in
        /// one leaves the others applied.
        /// </summary>
        private void DisableUiForShutdown()
        {
            // Avoid UI updates while we are closing.
            try { this.SuspendLayout(); } catch { }

            // Preview events are suspended before anything else is disabled, so the preview does
            // not react to the state changes that follow.
            try { if (PreviewControl != null) PreviewControl.EventsSuspended = true; } catch { }

            try { if (mainExplorerBar != null) mainExplorerBar.Enabled = false; } catch { }

            try { if (referenceEditorNavigationGrid != null) referenceEditorNavigationGrid.Enabled = false; } catch { }
            try { if (knowledgeOrganizerGrid != null) knowledgeOrganizerGrid.Enabled = false; } catch { }

            TryDisableTbm(MainTBM);
            TryDisableTbm(ReferenceEditorExplorerBarTBM);
            TryDisableTbm(ReferenceEditorFilterTBM);
            TryDisableTbm(ReferenceEditorNavigationTBM);
            TryDisableTbm(ReferenceEditorUriLocationsTBM);
            TryDisableTbm(ReferenceEditorSourceEntityLinksTBM);
            TryDisableTbm(ReferenceEditorTargetEntityLinksTBM);
            TryDisableTbm(ReferenceEditorQuotationsTBM);
            TryDisableTbm(ReferenceEditorTasksTBM);
            TryDisableTbm(KnowledgeOrganizerCategoriesTBM);
            TryDisableTbm(KnowledgeOrganizerGroupsTBM);
            TryDisableTbm(KnowledgeOrganizerKeywordsTBM);
            TryDisableTbm(KnowledgeOrganizerKnowledgeItemsTBM);
            TryDisableTbm(RightPaneTBM);
            TryDisableTbm(QuickHelpTBM);

            // Passing false restores the layout counter without forcing an immediate layout pass
            // on a closing form.
            try { this.ResumeLayout(false); } catch { }
        }

        /// <summary>
        /// Null managers are skipped and every failure is swallowed, so one broken manager does not
        /// stop the caller's remaining calls.
        /// </summary>
        private void TryDisableTbm(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbm)
        {
            if (tbm == null) return;
            try
            {
                tbm.Enabled = false;
                // If a BeginUpdate batch is still open, EndUpdate closes it so the manager is not
                // left mid-update.
                if (tbm.IsUpdating) tbm.EndUpdate();

                // Infragistics: EventManagerBase exposes AllEventsEnabled as a writable property.
                try { tbm.EventManager.AllEventsEnabled = false; } catch { }

            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Parsed from a resource string on every access; a non-numeric resource throws
        /// FormatException. The value is unscaled, and callers pass it through Control2.ScaleX.
        /// </summary>
        int EditorLeft { get { return int.Parse(Properties.Resources.ReferenceEditorReferencesTextEditorDefaultLeft); } }

        /// <summary>
        /// Creates an unpositioned label and editor in Panel1, wires their handlers and appends the
        /// pair; RefreshAdditionalFields later assigns its property, position and tab order.
        /// </summary>
        private void AddLabelAndEditorPair(IList<ReferencePropertyLabelEditorPair> addToCollection)
        {
            var editor = new TextEditor();
            editor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            editor.Location = new Point(Control2.ScaleX(EditorLeft), 0);
            // Width fills the panel minus the editor's left edge and a margin: if ScaleX gives 120
            // for the left and 10 for the margin, a 600-wide panel yields 470, and the Right
            // anchor keeps it stretching.
            editor.Width = referenceTabSplitContainer.Panel1.ClientRectangle.Width - editor.Left - Control2.ScaleX(10);
            editor.BeforeDropDown += bibliographicInformationTextEditor_BeforeDropDown;
            editor.Enter += bibliographicInformationTextEditor_Enter;
            editor.Validating += bibliographicInformationTextEditor_Validating;
            referenceTabSplitContainer.Panel1.Controls.Add(editor);

            var label = new ZenlaNia.Controls.Label();
            label.Location = new Point(0, 0);
            label.AutoSize = false;
            // Two pixels narrower than the editor offset, so the label ends just before the editor
            // column.
            label.Size = new Size(Control2.ScaleX(EditorLeft - 2), Control2.ScaleY(17));
            label.LinkClicked += labelAndEditorPair_LinkLabelClicked;
            referenceTabSplitContainer.Panel1.Controls.Add(label);

            addToCollection.Add(new ReferencePropertyLabelEditorPair { Label = label, TextEditor = editor });
        }

        /// <summary>
        /// Undoes AddLabelAndEditorPair. The pair is removed from the list only if present, but its
        /// controls are unhooked, removed from the panel and disposed either way.
        /// </summary>
        private void RemoveLabelAndEditorPair(ReferencePropertyLabelEditorPair pair, IList<ReferencePropertyLabelEditorPair> removeFromCollection)
        {
            if (removeFromCollection.Any(item => item == pair))
                removeFromCollection.Remove(pair);

            // Dispose label
            pair.Label.LinkClicked -= labelAndEditorPair_LinkLabelClicked;
            referenceTabSplitContainer.Panel1.Controls.Remove(pair.Label);
            pair.Label.Dispose();

            // Dispose editor
            pair.TextEditor.Validating -= bibliographicInformationTextEditor_Validating;
            pair.TextEditor.Enter -= bibliographicInformationTextEditor_Enter;
            pair.TextEditor.BeforeDropDown -= bibliographicInformationTextEditor_BeforeDropDown;
            referenceTabSplitContainer.Panel1.Controls.Remove(pair.TextEditor);
            pair.TextEditor.Dispose();
        }


        /// <summary>
        /// Determines which extra fields to show for _activeReference and lays them out as rows,
        /// reusing pair controls where possible.
        /// </summary>
        private void RefreshAdditionalFields()
        {
            // Rebuilt from scratch each call; the list order is the display order: BibTeX key,
            // citation key, configured fields, then fields auto-shown for their values.
            _additionalFieldsProperties.Clear();

            if (Program.Engine.Settings.BibTeXCitationKey.IsTeXEnabled)
                _additionalFieldsProperties.Add(ReferencePropertyDescriptor.BibTeXKey);

            if (Program.Engine.Settings.BibTeXCitationKey.IsCitationKeyEnabled)
                _additionalFieldsProperties.Add(ReferencePropertyDescriptor.CitationKey);

            _additionalFieldsProperties.AddRange(Program.Settings.ReferenceTabFields.GetFieldProperties());

            // With auto-show on, additional fields with a non-empty value are appended, except
            // ones already listed and CreatedBy/ModifiedBy. Core-field properties with a value are
            // also appended when HasCoreField returns false for them on this reference.
            if (Program.Settings.ReferenceTabFields.AutoShowFieldsWithValues)
            {
                foreach (var property in ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsAdditionalField))
                {
                    if (_additionalFieldsProperties.Contains(property) || property == ReferencePropertyDescriptor.CreatedBy || property == ReferencePropertyDescriptor.ModifiedBy || string.IsNullOrEmpty(property.GetValueAsString(_activeReference)))
                        continue;

                    _additionalFieldsProperties.Add(property);
                }

                foreach (var property in ReferencePropertyDescriptor.GetPropertyDescriptors().Where(property => property.IsCoreField))
                {
                    if (_activeReference.HasCoreField(property.CoreFieldId) || string.IsNullOrEmpty(property.GetValueAsString(_activeReference)))
                        continue;

                    _additionalFieldsProperties.Add(property);
                }
            }

            // The pool only grows here, never shrinks: with 3 pairs and 5 properties, two new
            // pairs are added; surplus pairs are hidden at the end.
            for (int i = _additionalFieldsLabelAndEditorPairs.Count; i < _additionalFieldsProperties.Count; i++)
            {
                AddLabelAndEditorPair(_additionalFieldsLabelAndEditorPairs);
            }

            // IsRefreshed marks pairs claimed in this pass, so they are not handed out twice and
            // the unclaimed ones can be hidden afterwards.
            _additionalFieldsLabelAndEditorPairs.ForEach(item => item.IsRefreshed = false);

            // Rows start below the last core-field editor, and tab order continues from its index.
            int top = _lastCoreFieldPair.TextEditor.Bottom;
            int tabIndex = _lastCoreFieldPair.TextEditor.TabIndex + 1;

            for (int i = 0; i < _additionalFieldsProperties.Count; i++)
            {
                // Prefer a pair already bound to this property, so only its label and read-only
                // state need updating.
                var pair = _additionalFieldsLabelAndEditorPairs.Find(item => item.Property == _additionalFieldsProperties[i]);

                if (pair == null)
                {
                    // Otherwise take a free pair: unbound, or unclaimed and holding a property no
                    // longer listed. Growing the pool to the list's size leaves one for each
                    // property no pair already shows.
                    pair = _additionalFieldsLabelAndEditorPairs.Find(item => item.Property == null || (!item.IsRefreshed && !_additionalFieldsProperties.Exists(fieldProperty => fieldProperty == item.Property)));
                    // The reused pair is rebound to the new property and reference; its context
                    // menu is then reset by property id.
                    pair.SetProperty(_additionalFieldsProperties[i], _activeReference, false);

                    switch (pair.Property.PropertyId)
                    {
                        // Key and date fields replace the default context menu with their own
                        // toolbar menu.
                        case ReferencePropertyId.BibTeXKey:
                            pair.TextEditor.AllowContextMenu = false;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, "BibTeXKeyEditorContextMenu");
                            break;
                        case ReferencePropertyId.CitationKey:
                            pair.TextEditor.AllowContextMenu = false;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, "CitationKeyEditorContextMenu");
                            break;
                        case ReferencePropertyId.DateValue:
                            pair.TextEditor.AllowContextMenu = false;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, "DateFieldContextMenu");
                            break;
                        case ReferencePropertyId.Author:
                        case ReferencePropertyId.Versions:
                            // Marks that the organizations editor needs refreshing whenever a
                            // persons field is bound to a pair.
                            _refreshOrganizationsEditorPending = true;
                            pair.TextEditor.AllowContextMenu = false;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, "PersonsEditorContextMenu");
                            break;
                        // Identifier fields also disallow special characters in addition to using
                        // the identifier menu.
                        case ReferencePropertyId.DOI:
                        case ReferencePropertyId.ISBN:
                        case ReferencePropertyId.PMID:
                        case ReferencePropertyId.PMCID:
                            pair.TextEditor.AllowContextMenu = false;
                            pair.TextEditor.AllowSpecialChars = false;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, "IdentifierEditorContextMenu");
                            break;
                        // Restores the standard menu, so a reused pair doesn't keep a menu from
                        // its previous property.
                        default:
                            pair.TextEditor.AllowContextMenu = true;
                            MainTBM.SetContextMenuUltra(pair.TextEditor, null);
                            break;
                    }
                }
                else
                {
                    // A pair already bound keeps its editor, but its label is re-read because the
                    // localized name can depend on the reference.
                    pair.Label.Text = ZenlaNia.Resources.ResourceHelper.AppendColon(_additionalFieldsProperties[i].GetNameLocalized(_activeReference));

                    if (pair.Property == ReferencePropertyDescriptor.CitationKey)
                    {
                        // A Manual update type makes the citation key editor read-only with
                        // ColorScheme.ReadOnly; any other type makes it white and editable.
                        if (_activeReference.CitationKeyUpdateType == UpdateType.Manual)
                        {
                            pair.TextEditor.BackColor = ColorScheme.ReadOnly;
                            pair.TextEditor.ReadOnly = true;
                        }
                        else
                        {
                            pair.TextEditor.BackColor = Color.White;
                            pair.TextEditor.ReadOnly = false;
                        }
                    }
                }

                pair.Show();
                pair.IsRefreshed = true;

                // Only the first row gets an extra scaled gap of 21 below the core fields.
                if (i == 0)
                    top += Control2.ScaleY(21);

                // Label sits 3 scaled pixels below the editor top to line up with its text.
                pair.Label.Top = top + Control2.ScaleY(3);
                // Label and editor each take the next tab index: after a last core editor at 10,
                // tabIndex starts at 11, the label gets 12 and the editor 13.
                tabIndex++;
                pair.Label.TabIndex = tabIndex;

                pair.TextEditor.Top = top;

                // Notes and Affiliation become multiline editors 55 high with a vertical
                // scrollbar; all other fields are single-line at 21. Heights are set only when
                // they differ.
                if (pair.Property == ReferencePropertyDescriptor.Notes)
                {
                    int width = Control2.ScaleY(55);
                    if (pair.TextEditor.Height != width)
                        pair.TextEditor.Height = width;
                    pair.TextEditor.Multiline = true;
                    pair.TextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
                }
                else if (pair.Property == ReferencePropertyDescriptor.Affiliation)
                {
                    int width = Control2.ScaleY(55);

                    if (pair.TextEditor.Height != width)
                        pair.TextEditor.Height = width;

                    pair.TextEditor.Multiline = true;
                    pair.TextEditor.ScrollBars = RichTextBoxScrollBars.Vertical;
                }
                else
                {
                    int height = Control2.ScaleY(21);
                    if (pair.TextEditor.Height != height)
                        pair.TextEditor.Height = height;
                    pair.TextEditor.Multiline = false;
                    pair.TextEditor.ScrollBars = RichTextBoxScrollBars.None;
                }

                tabIndex++;
                pair.TextEditor.TabIndex = tabIndex;

                // The next row starts one pixel above this editor's bottom, so borders overlap:
                // top 100 with height 21 gives bottom 121 and next top 120.
                top = pair.TextEditor.Bottom - 1;
            }

            // The "more fields" link goes 10 scaled pixels below the last row and takes the next
            // tab index.
            showMoreFieldsLabel.Top = top + Control2.ScaleY(10);
            tabIndex++;
            showMoreFieldsLabel.TabIndex = tabIndex;

            // Hide not refreshed labels and editors
            _additionalFieldsLabelAndEditorPairs.FindAll(item => item.IsRefreshed == false).ForEach(item => item.Hide());
        }

        /// <summary>
        /// Fills the editor's dropdown with distinct compare values of this property across all
        /// project references. It returns without change when the pair has no editor or property.
        /// </summary>
        private void RefreshCustomFieldEditor(ReferencePropertyLabelEditorPair pair)
        {
            var textEditor = pair.TextEditor;
            if (textEditor == null) return;
            var property = pair.Property;
            if (property == null) return;
            // This is a lazy LINQ query, so the references are read whenever ListItems enumerates
            // it, not here.
            var valuesList = Project.References.Select(reference => property.GetValueAsString(reference).GetCompareValue()).Distinct();

            // Only Shift alone sorts descending; Shift combined with another modifier gives
            // ascending.
            if (ModifierKeys == Keys.Shift)
                valuesList = valuesList.OrderByDescending(item => item);
            else
                valuesList = valuesList.OrderBy(item => item);

            textEditor.ListItems = valuesList;
        }

        /// <summary>
        /// Lists project references whose type is an allowed parent of the active reference's type,
        /// ordered by the references' default comparer.
        /// </summary>
        private void RefreshParentReferenceEditor(TextEditor textEditor)
        {
            var parentReferenceTypes = _activeReference.ReferenceType.GetAllowedParents();
            var references = Project.References.Where(reference => parentReferenceTypes.Contains(reference.ReferenceType)).OrderBy(reference => reference);
            textEditor.ListItems = references;
        }
    }
}
