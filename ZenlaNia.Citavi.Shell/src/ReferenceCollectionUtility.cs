/*
 * Extension methods that act on a selection of references from the project shell. They add
 * locations, tasks, groups, keywords and categories; copy references to the clipboard; cite them
 * in Word or another text editor; delete them; open their URLs; and sort them. Most batch actions
 * share one path: a null or empty list does nothing, a single reference opens the per-reference
 * form on the owner's ProjectShell, and several references open a batch dialog. Citation insertion
 * runs the preferred-editor check first, and that check may store the user's choice in Program.
 * Deletion lets the user settle child references, then suspends change notifications and the
 * owner's updates around the removal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
    public static class ReferenceCollectionUtility
    {
        /// <summary>
        /// Returns before touching dialogOwner when the list is null or empty. One reference opens
        /// the shell's location form for it; several open a modal LocationForm over the whole list,
        /// which is disposed when it closes. locationType, Library by default, goes to either form.
        /// </summary>
        public static void BatchAddLocation(this IList<Reference> references, ProjectShellForm dialogOwner, LocationType locationType = LocationType.Library)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowLocationForm(dialogOwner, references[0], locationType);
            else
            {
                using (LocationForm locationForm = new LocationForm(dialogOwner, references, locationType))
                    locationForm.ShowDialog(dialogOwner);
            }
        }
        /// <summary>
        /// Same single-versus-several split as BatchAddLocation, using the shell's task form or a
        /// TaskItemForm.
        /// </summary>
        public static void BatchAddTask(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowTaskItemForm(dialogOwner, references[0]);
            else
            {
                using (TaskItemForm taskItemForm = new TaskItemForm(dialogOwner, references))
                    taskItemForm.ShowDialog(dialogOwner);
            }
        }
        /// <summary>
        /// Passes Apply to the shared groups dialog; BatchRemoveGroups opens the same dialog class
        /// with Remove.
        /// </summary>
        public static void BatchApplyGroups(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowApplyGroupsForm(references[0]);
            else
            {
                using (BatchApplyOrRemoveGroupsDialog d = new BatchApplyOrRemoveGroupsDialog(dialogOwner, references, BatchApplyAction.Apply))
                    d.ShowDialog(dialogOwner);
            }
        }
        public static void BatchApplyKeywords(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowApplyKeywordsForm(references[0]);
            else
            {
                using (BatchApplyOrRemoveKeywordsDialog d = new BatchApplyOrRemoveKeywordsDialog(dialogOwner, references, BatchApplyAction.Apply))
                    d.ShowDialog(dialogOwner);
            }
        }
        public static void BatchAssignCategories(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowAssignCategoriesForm(references[0]);
            else
            {
                using (BatchAssignOrRemoveCategoriesDialog d = new BatchAssignOrRemoveCategoriesDialog(dialogOwner, references, BatchApplyAction.Apply))
                    d.ShowDialog(dialogOwner);
            }
        }
        /// <summary>
        /// A single reference opens the same assign form as BatchAssignCategories. For several
        /// references, if none has any category, an information box is shown instead of the dialog,
        /// because there is nothing to remove. BatchRemoveGroups and BatchRemoveKeywords follow
        /// this pattern.
        /// </summary>
        public static void BatchRemoveCategories(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowAssignCategoriesForm(references[0]);
            else if (references.All(item => !item.Categories.Any()))
                MessageBox.Show(dialogOwner, Strings.BatchRemoveCategories_NoReferenceHasCategories, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                using (BatchAssignOrRemoveCategoriesDialog d = new BatchAssignOrRemoveCategoriesDialog(dialogOwner, references, BatchApplyAction.Remove))
                    d.ShowDialog(dialogOwner);
            }
        }
        public static void BatchRemoveGroups(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowApplyGroupsForm(references[0]);
            else if (references.All(item => !item.Groups.Any()))
                MessageBox.Show(dialogOwner, Strings.BatchRemoveGroups_NoReferenceHasGroups, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                using (BatchApplyOrRemoveGroupsDialog d = new BatchApplyOrRemoveGroupsDialog(dialogOwner, references, BatchApplyAction.Remove))
                    d.ShowDialog(dialogOwner);
            }
        }
        public static void BatchRemoveKeywords(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            if (references.Count == 1)
                dialogOwner.ProjectShell.ShowApplyKeywordsForm(references[0]);
            else if (references.All(item => !item.Keywords.Any()))
                MessageBox.Show(dialogOwner, Strings.BatchRemoveKeywords_NoReferenceHasKeywords, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                using (BatchApplyOrRemoveKeywordsDialog d = new BatchApplyOrRemoveKeywordsDialog(dialogOwner, references, BatchApplyAction.Remove))
                    d.ShowDialog(dialogOwner);
            }
        }
        /// <summary>
        /// Returns true at once when the warning is switched off and an editor other than None is
        /// already set. Otherwise the user picks an editor. False means the dialog was not
        /// confirmed; callers then stop, and neither the editor nor the warning flag has changed.
        /// </summary>
        internal static bool CheckPreferredTextEditor(Form dialogOwner)
        {
            if (!Program.Settings.Warnings.PreferredTextEditor && Program.PreferredTextEditor != AddressableTextEditor.None)
                return true;
            using (CitaviMessageBox messageBox = new CitaviMessageBox(dialogOwner))
            {
                messageBox.AddRadioButton(Enums.AddressableTextEditor_Word);
                messageBox.AddRadioButton(Enums.LaTeXEditor_LEd);
                messageBox.AddRadioButton(Enums.LaTeXEditor_LyX);
                messageBox.AddRadioButton(Enums.LaTeXEditor_TeXMaker);
                messageBox.AddRadioButton(Enums.LaTeXEditor_TeXnicCenter);
                messageBox.AddRadioButton(Enums.LaTeXEditor_TeXworks);
                messageBox.AddRadioButton(Enums.LaTeXEditor_WinShell);
                messageBox.AddRadioButton(Enums.LaTeXEditor_WinTeX);
                messageBox.AddRadioButton(Enums.LaTeXEditor_WinEdt);

                // The don't-show-again box starts ticked. Confirming without unticking it clears
                // the warning, so later calls return true straight away as long as an editor is
                // set.
                messageBox.DontShowAgainCheckBox.Visible = true;
                messageBox.DontShowAgainCheckBox.Checked = true;
                messageBox.Icon = MessageBoxIcon.Asterisk;
                messageBox.Description = Strings.PreferredTextEditorMessageTeX;

                if (messageBox.ShowDialog(dialogOwner) != DialogResult.OK)
                    return false;
                // Result is the one-based position of the chosen radio button, so these cases must
                // follow the order the buttons were added in. WinTeX, the eighth button, has no
                // editor of its own and gets WinEdt, as unknown editors get WinEdt's commands.
                switch (messageBox.Result)
                {
                    case 1:
                        Program.PreferredTextEditor = AddressableTextEditor.Word;
                        break;
                    case 2:
                        Program.PreferredTextEditor = AddressableTextEditor.LEd;
                        break;
                    case 3:
                        Program.PreferredTextEditor = AddressableTextEditor.LyX;
                        break;
                    case 4:
                        Program.PreferredTextEditor = AddressableTextEditor.TeXMaker;
                        break;
                    case 5:
                        Program.PreferredTextEditor = AddressableTextEditor.TeXnicCenter;
                        break;
                    case 6:
                        Program.PreferredTextEditor = AddressableTextEditor.TeXworks;
                        break;
                    case 7:
                        Program.PreferredTextEditor = AddressableTextEditor.WinShell;
                        break;
                    case 8:
                    case 9:
                        Program.PreferredTextEditor = AddressableTextEditor.WinEdt;
                        break;
                }

                // The warning is cleared only on a confirmed dialog, so the prompt returns after
                // every cancel. A Result outside 1 to 9 matches no case and leaves the previous
                // editor in place, yet the method still returns true.
                if (messageBox.DontShowAgainCheckBox.Checked)
                    Program.Settings.Warnings.PreferredTextEditor = false;

                return true;
            }
        }
        /// <summary>
        /// Without a composition, the references become a plain bibliography with no header; with
        /// one, an AnnotatedBibliographyComposer uses it. Each composer gets a new list from
        /// ToList, and isCut is passed to it unchanged. OutputHelper writes to the clipboard and is
        /// disposed afterwards.
        /// </summary>
        public static void CopyToClipboard(this IList<Reference> references, FormBase dialogOwner, BibliographyComposition bibliographyComposition = null, bool isCut = false)
        {
            if (references == null || !references.Any())
                return;

            ReferenceCollectionComposer composer;
            if (bibliographyComposition == null)
            {
                composer = new BibliographyComposer(Program.Engine, references.ToList())
                {
                    IncludeHeader = false
                };
            }
            else
            {
                composer = new AnnotatedBibliographyComposer(Program.Engine, references.ToList())
                {
                    BibliographyComposition = bibliographyComposition,
                };
            }

            composer.IsCut = isCut;

            using (OutputHelper helper = new OutputHelper(dialogOwner, composer))
                helper.OutputToClipboard();
        }
        /// <summary>
        /// Uses the transformer whose id is stored as the default BibTeX transformer. If no
        /// transformer has that id, or the formatted text is null or empty, the method returns
        /// without touching the clipboard and without a message.
        /// </summary>
        public static async Task CopyBibTeXToClipboard(this IList<Reference> references, FormBase dialogOwner)
        {
            if (references == null || !references.Any())
                return;

            var transformer = Program.Engine.TransformerManager.GetById(Program.Settings.PublicationAssistant.DefaultBibTeXTransformerId);
            if (transformer == null)
                return;

            string bibTeXString = await new BibTeXHelper().FormatReferencesAsync(references, transformer);
            if (string.IsNullOrEmpty(bibTeXString))
                return;

            Clipboard2.SetText(bibTeXString);
        }
        public static void CopyPlaceholdersToClipboard(this IList<Reference> references, Form dialogOwner, IList<string> overridingPlaceholders = null)
        {
            if (references == null || !references.Any())
                return;

            try
            {
                StringBuilder str = new StringBuilder();
                // The references' BibTeX keys are combined by ToString with ", " and handed to the
                // active cite command's Format; the result replaces the clipboard text.
                string referencesString = references.Select(r => r.BibTeXKey).ToString(", ");
                // The active command is cast to CiteCommand. A command of another type throws
                // InvalidCastException, which the catch below tracks and shows like any other
                // failure.
                str.Append(((CiteCommand)Program.Engine.Settings.BibTeXCitationKey.LaTeXCiteCommands.ActiveTeXCommand).Format(referencesString));
                Clipboard2.SetText(str.ToString());
            }
            catch (Exception exception)
            {
                exception.Track();
                MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Always shows the confirmation box; the internal overload lets callers skip it.
        /// </summary>
        public static void DeleteFromProject(this IList<Reference> references, ProjectShellForm dialogOwner, bool forcedDelete = false)
        {
            DeleteFromProject(references, dialogOwner, true, forcedDelete);
        }
        /// <summary>
        /// Changes the caller's list in place. Children of confirmed parents are appended, refused
        /// parents are removed together with all their children, and whatever remains is deleted.
        /// </summary>
        internal static void DeleteFromProject(this IList<Reference> references, ProjectShellForm dialogOwner, bool showInitialMessageBox, bool forcedDelete = false)
        {
            string message = Strings.DeleteReferences_Smart.FormatSmart(references.Count());
            // The box defaults to Cancel (Button2), so pressing Enter aborts; only OK continues.
            if (showInitialMessageBox && MessageBox.Show(dialogOwner, message, dialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                return;
            List<Reference> clean = new List<Reference>();
            List<Reference> tainted = new List<Reference>();
            // Only references whose type allows children are examined. Their children that are not
            // in the list are gathered lazily. If there are any, one ReferenceDeletionDialog is
            // shown for the parent: OK files it under clean, any other result under tainted.
            foreach (Reference r in references)
            {
                if (r.ReferenceType.AllowedChildren.Any())
                {
                    IEnumerable<Reference> childReferences = r.ChildReferences.Where(item => !references.Contains(item));
                    foreach (Reference item in childReferences)
                    {
                        using (ReferenceDeletionDialog dialog = new ReferenceDeletionDialog(dialogOwner, r, childReferences))
                        {
                            if (dialog.ShowDialog(dialogOwner) == DialogResult.OK)
                                clean.Add(r);
                            else
                                tainted.Add(r);
                        }
                        // The break lets the inner loop run at most once, so each parent gets one
                        // dialog however many outside children it has.
                        break;
                    }
                }
            }
            // Example: parent P with children C1 and C2 is selected together with C1. Only C2 is
            // outside the list, so one dialog appears. On OK, C2 is added here and P, C1 and C2
            // are all deleted. Any other answer removes P, C1 and C2 from the list below, and none
            // of them is deleted.
            foreach (Reference r in clean)
            {
                // The filter is lazy and rechecks the list for each child, so a child already
                // present is not added twice.
                IEnumerable<Reference> childReferences = r.ChildReferences.Where(item => !references.Contains(item));
                foreach (Reference child in childReferences)
                {
                    references.Add(child);
                }
            }
            // A refused parent drops out with every one of its children, including children the
            // user had selected directly.
            foreach (Reference r in tainted)
            {
                List<Reference> childReferences = r.ChildReferences.ToList();
                references.RemoveAll(item => item == r || childReferences.Contains(item));
            }
            try
            {
                foreach (Reference reference in references)
                {
                    reference.SuspendPropertyChangeNotification();
                }

                dialogOwner.Cursor = Cursors.WaitCursor;
                dialogOwner.BeginUpdate();
                // Without forcedDelete, the references go to the recycle bin first. If that
                // returns false, the method returns with nothing removed, and the finally block
                // still resumes notifications, ends the update and resets the cursor. forcedDelete
                // skips the bin.
                if (!forcedDelete)
                {
                    if (!dialogOwner.Project.RecycleBinManager.AddEntitiesToRecycleBin(references, dialogOwner))
                        return;
                }

                dialogOwner.Project.References.RemoveRange(references);
            }
            finally
            {
                foreach (Reference reference in references)
                {
                    reference.ResumePropertyChangeNotification();
                }
                dialogOwner.EndUpdate();
                dialogOwner.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// With no preferred editor type, it returns (null, false) silently. Otherwise
        /// AddressableTextEditor.IsRunning supplies the flag, and the user is told when the editor
        /// is not running. The editor object is null on every path. Exceptions are tracked as
        /// warnings, shown, and reported as not running.
        /// </summary>
        internal static (object TextEditor, bool TextEditorRunning) GetRunningTextEditorInstance(Form dialogOwner)
        {
            try
            {
                switch (Program.PreferredTextEditor.EditorType)
                {
                    case AddressableTextEditorType.None:
                        return (null, false);
                }

                bool textEditorRunning = AddressableTextEditor.IsRunning(Program.PreferredTextEditor.EditorType);

                if (!textEditorRunning)
                    MessageBox.Show(dialogOwner, string.Format(Strings.InsertPlaceholderTeXNotRunning, Program.PreferredTextEditor), dialogOwner.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return (null, textEditorRunning);
            }
            catch (Exception exception)
            {
                exception.Track(SeverityLevel.Warning);
                MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return (null, false);
            }
        }
        /// <summary>
        /// CheckPreferredTextEditor runs first because it may be what sets
        /// Program.PreferredTextEditor; a false result ends the call quietly. For Word, the
        /// reference ids, the footnote flag and the connection identifier go through the add-in
        /// bridge, but only when the project is assigned to a document. Any other editor must be
        /// running and receives the references through InsertPlaceholders. overridingPlaceholders
        /// only reaches that path.
        /// </summary>
        public static void InsertIntoPreferredTextEditor(this IList<Reference> references, ProjectShellForm dialogOwner, IList<string> overridingPlaceholders = null, bool asFootnote = false)
        {
            try
            {
                if (!CheckPreferredTextEditor(dialogOwner))
                    return;

                if (Program.PreferredTextEditor.EditorType == AddressableTextEditorType.Word)
                {
                    if (!WordAddInBridge.IsProjectAssigned(dialogOwner.Project))
                    {
                        MessageBox.Show(dialogOwner, Strings.InsertIntoWord_NoAssignedDocument, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    WordAddInBridge.InsertCitaviEntites(new InsertCitaviEntityEventsArgs()
                    {
                        CitaviEntitiesIds = references.Select(reference => reference.Id).ToList(),
                        AsFootnote = asFootnote,
                        ProjectConnectionIdentifier = dialogOwner.Project.DesktopProjectConfiguration.ConnectionIdentifier,
                    });
                    return;
                }
                var (textEditor, textEditorRunning) = GetRunningTextEditorInstance(dialogOwner);
                if (!textEditorRunning)
                    return;

                Program.PreferredTextEditor.InsertPlaceholders(textEditor, references, overridingPlaceholders, asFootnote);
            }
            catch (Exception exception)
            {
                // Failures from either path are tracked as warnings and shown, not rethrown.
                exception.Track(SeverityLevel.Warning);
                MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Opens the URL for the references in an external browser.
        /// </summary>
        public static void OpenUrlLink(this IList<Reference> references, ProjectShellForm dialogOwner)
        {
            try
            {
                // Six or more references bring up a prompt showing the count, and Cancel stops
                // before any browser opens; five or fewer open without asking.
                if (references.Count > 5)
                {
                    if (MessageBox.Show(dialogOwner, string.Format(Strings.OpenUrlTooManyReferences, references.Count.ToString()), dialogOwner.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                        return;
                }

                foreach (Reference reference in references)
                {
                    // Each URL is built from the OpenUrl setting for this reference and traced at
                    // verbose level. Referrers are then added, and the URL is started as an
                    // escaped URI.
                    string url = Program.Engine.Settings.DataExchange.OpenUrl.ToString(reference, false);
                    Telemetry.TrackTrace("OpenUrlLink", SeverityLevel.Verbose, ("url", url));
                    // This catch keeps one bad URL, for example a string new Uri rejects, from
                    // stopping the rest; each failure gets its own message box.
                    try
                    {
                        System.Diagnostics.Process.Start(new Uri(url).AddReferrers().ToString(UriFormatStyle.Escaped));
                    }
                    catch (Exception exception)
                    {
                        exception.Track(SeverityLevel.Warning);
                        MessageBox.Show(dialogOwner, exception.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception exception)
            {
                // The outer catch only tracks, so a failure here, such as a null list at
                // references.Count, shows no message.
                exception.Track(SeverityLevel.Warning);
            }
        }
        /// <summary>
        /// An empty collection returns early, so neither the comparer nor the stored sort order
        /// changes. An AutoSort collection takes the comparer as its Comparer; any other collection
        /// is sorted once in place. The cursor is reset in finally even if sorting throws.
        /// </summary>
        public static void Sort(this NotificationCollection<Reference> references, ProjectShellForm dialogOwner, ReferenceComparer comparer)
        {
            if (!references.Any())
                return;
            try
            {
                dialogOwner.Cursor = Cursors.WaitCursor;
                if (references.AutoSort)
                    references.Comparer = comparer;
                else
                    references.Sort(comparer);
                // The descriptors are saved under the import sort order when the owner is an
                // ImportForm, and under the main sort order otherwise.
                if (dialogOwner is ImportForm)
                    dialogOwner.Project.ProjectUserSettings.SortOrderImport = comparer.GetSortDescriptors();
                else
                    dialogOwner.Project.ProjectUserSettings.SortOrder = comparer.GetSortDescriptors();
            }
            finally
            {
                dialogOwner.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Unlike Sort, this has no empty check, so the dialog opens even for an empty collection.
        /// An unconfirmed dialog returns before the cursor changes. Otherwise the chosen
        /// descriptors build a PropertyComparer, which is applied and stored as in Sort.
        /// </summary>
        public static void SortCustom(this NotificationCollection<Reference> references, ProjectShellForm dialogOwner)
        {
            using (SortReferencesCustomDialog sortForm = new SortReferencesCustomDialog(dialogOwner))
            {
                sortForm.ShowDialog(dialogOwner);
                if (sortForm.DialogResult != DialogResult.OK)
                    return;
                try
                {
                    dialogOwner.Cursor = Cursors.WaitCursor;
                    var sortDescriptors = sortForm.SortDescriptors;
                    var comparer = new PropertyComparer<Reference>(sortDescriptors);
                    if (references.AutoSort)
                        references.Comparer = comparer;
                    else
                        references.Sort(comparer);
                    if (dialogOwner is ImportForm)
                        dialogOwner.Project.ProjectUserSettings.SortOrderImport = sortDescriptors;
                    else
                        dialogOwner.Project.ProjectUserSettings.SortOrder = sortDescriptors;
                }
                finally
                {
                    dialogOwner.Cursor = Cursors.Default;
                }
            }
        }

    }
}
