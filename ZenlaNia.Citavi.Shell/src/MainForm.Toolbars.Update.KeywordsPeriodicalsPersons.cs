/*
 * Fills the context menus of the keywords, periodical and persons text editors from the project
 * data behind the editor text. Each update method first resets tool tags and visibility, then
 * looks up the named entity: the semicolon-separated segment under the mouse pointer for keywords
 * and persons, the whole text for periodicals. When found, the entity's Id goes into the Tag of
 * its edit, list and filter tools, and the shared ReferencesList tool of MainTBM is refilled with
 * the entity's other references, sorted by short title. All three methods write to that one list
 * tool and to the "MoreItemsDlgTitle" customized string, so each call replaces what the previous
 * call left there.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Drawing;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Resources;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        #region Methods: Keywords

        /// <summary>
        /// Whether the project is editable decides the Apply or Apply/Remove caption, and whether
        /// RemoveKeyword is shown and what its Tag holds. When the project is not editable,
        /// ShowFieldEditorDialog is not touched here and keeps whatever state it already had.
        /// </summary>
        private void UpdateKeywordsEditorContextMenu(PopupMenuTool contextMenu)
        {
            try
            {
                // Only the ReadWrite permission counts as editable; every other resolved
                // permission is treated as read-only.
                var projectEditingAllowed = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

                if (projectEditingAllowed)
                {
                    // Update Apply/Remove Keywords Button
                    contextMenu.Tools["ShowFieldEditorDialog"].InstanceProps.Caption = string.IsNullOrEmpty(keywordsEditor.Text) ? Tools.ApplyKeywords : Tools.ApplyRemoveKeywords;
                    contextMenu.Tools["ShowFieldEditorDialog"].SharedProps.Enabled = true;
                }

                // The keyword-specific tools start hidden on every call and are shown again only
                // when a keyword is found under the pointer.
                contextMenu.Tools["EditKeyword"].SharedProps.Visible = false;
                contextMenu.Tools["RemoveKeyword"].SharedProps.Visible = false;
                contextMenu.Tools["GoToKeywordReferencesMenu"].SharedProps.Visible = false;

                contextMenu.Tools["ShowKeywordList"].InstanceProps.Caption = Tools.ShowKeywordList_Long;

                contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
                contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
                contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);

                // Tags are cleared so that an Id left over from an earlier opening cannot reach a
                // handler when no keyword is found this time.
                contextMenu.Tools["EditKeyword"].SharedProps.Tag = null;
                contextMenu.Tools["RemoveKeyword"].SharedProps.Tag = null;
                contextMenu.Tools["ShowKeywordList"].SharedProps.Tag = null;

                var goToKeywordReferencesMenu = (PopupMenuTool)contextMenu.Tools["GoToKeywordReferencesMenu"];

                // If the submenu is missing, the method stops here, after the resets above have
                // already been applied.
                if (goToKeywordReferencesMenu == null)
                    return;

                goToKeywordReferencesMenu.Tools["FilterByKeyword"].SharedProps.Tag = null;

                if (!string.IsNullOrEmpty(keywordsEditor.Text))
                {
                    // The lookup uses the mouse pointer, not the caret: the screen position is
                    // converted to client coordinates and then to a character index in the editor
                    // text.
                    var keyword = FindKeywordAtCursorLocation(keywordsEditor, keywordsEditor.GetCharIndexFromPosition(keywordsEditor.PointToClient(Cursor.Position)));

                    if (keyword != null)
                    {
                        contextMenu.Tools["EditKeyword"].SharedProps.Tag = keyword.Id;
                        // In a read-only project the Tag holds Guid.Empty instead of the Id, and
                        // the tool itself stays hidden.
                        contextMenu.Tools["RemoveKeyword"].SharedProps.Tag = projectEditingAllowed ? keyword.Id : Guid.Empty;
                        contextMenu.Tools["ShowKeywordList"].SharedProps.Tag = keyword.Id;
                        goToKeywordReferencesMenu.Tools["FilterByKeyword"].SharedProps.Tag = keyword.Id;

                        contextMenu.Tools["EditKeyword"].SharedProps.Visible = true;
                        contextMenu.Tools["EditKeyword"].SharedProps.Caption = string.Format(Tools.EditKeyword, keyword.ToString().Shorten()).ToToolbarString(true);

                        if (projectEditingAllowed)
                        {
                            contextMenu.Tools["RemoveKeyword"].SharedProps.Visible = true;
                            contextMenu.Tools["RemoveKeyword"].SharedProps.Caption = string.Format(Tools.RemoveKeyword, keyword.ToString().Shorten()).ToToolbarString(true);
                        }

                        goToKeywordReferencesMenu.SharedProps.Visible = true;
                        goToKeywordReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToKeywordReferencesMenu, keyword.ToString().Truncate(40, true));

                        goToKeywordReferencesMenu.Tools["FilterByKeyword"].InstanceProps.Caption = string.Format(Tools.GoToKeywordReferencesMenu_FilterByKeyword, keyword.ToString().Truncate(40, true)).ToToolbarString(true);

                        // ReferencesList belongs to MainTBM and is shared by all three menus, so
                        // it is cleared and rebuilt on every call.
                        var referencesList = (ListTool)MainTBM.Tools["ReferencesList"];

                        referencesList.MoreItemsText = Tools.ListTool_MoreItems;
                        // The text is set on the Infragistics resource customizer under the key
                        // "MoreItemsDlgTitle", which is not tied to this menu, so the most recent
                        // update sets it.
                        Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", keyword.ToString().Truncate(40, true));

                        referencesList.ListToolItems.Clear();

                        // The references are copied into a new list, so removing the active
                        // reference and sorting leave keyword.References unchanged. Remove takes
                        // out only the first match and does nothing if the active reference is not
                        // in the list.
                        var references = keyword.References.ToList();
                        references.Remove(this.ActiveReference);
                        references.Sort(ReferenceComparer.ShortTitleAscending);

                        // A keyword whose only reference is the active one ends up here. The list
                        // gets a single placeholder item keyed "empty", and the submenu stays
                        // visible but disabled.
                        if (!references.Any())
                        {
                            referencesList.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString(true));
                            referencesList.SharedProps.Enabled = false;
                            goToKeywordReferencesMenu.SharedProps.Enabled = false;
                            goToKeywordReferencesMenu.Tools["FilterByKeyword"].SharedProps.Enabled = false;
                        }
                        else
                        {
                            referencesList.SharedProps.Enabled = true;
                            referencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;
                            goToKeywordReferencesMenu.SharedProps.Enabled = true;
                            goToKeywordReferencesMenu.Tools["FilterByKeyword"].SharedProps.Enabled = true;

                            foreach (var reference in references)
                            {
                                // Each item is keyed by the reference Id as a string, so a
                                // selected item can be mapped back to its reference; the display
                                // text is cut to 80 characters.
                                referencesList.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80, true).ToToolbarString(true));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded and not rethrown, so the menu can be left partly
                // updated.
                ex.TrackException();
            }
        }

        /// <summary>
        /// Takes the text between the semicolons on either side of position. For example, if
        /// prevIndex is 5 and index is 11 in "alpha; beta; gamma", Substring(5, 6) gives "; beta",
        /// which the trim turns into "beta".
        /// </summary>
        private Keyword FindKeywordAtCursorLocation(TextEditor editor, int position)
        {
            // Gets the keyword behind the cursor.
            int index = editor.Text.IndexOf(';', position);
            int prevIndex = editor.PreviousIndexOf(editor.Text, ';', position);

            string keywordName;

            // Four cases: no semicolon at all means the whole text; no semicolon after position
            // means the text from the previous one to the end; no semicolon before position means
            // the text from the start to the next one.
            if (prevIndex == -1 && index == -1)
                keywordName = editor.Text;
            else if (index == -1)
                keywordName = editor.Text.Substring(prevIndex);
            else if (prevIndex == -1)
                keywordName = editor.Text.Substring(0, index);
            else
                keywordName = editor.Text.Substring(prevIndex, index - prevIndex);

            // A substring taken from prevIndex begins with the semicolon itself, so ';' is trimmed
            // together with the spaces at both ends.
            keywordName = keywordName.Trim(' ', ';');

            // The lookup is by full name; a result of null leaves every keyword-specific tool
            // hidden in the caller.
            return Project.Keywords.FindFullName(keywordName);
        }

        #endregion

        #region Methods: Periodicals

        /// <summary>
        /// Unlike the keywords menu, this method checks no project permission and leaves
        /// ShowFieldEditorDialog alone. It treats the whole editor text as a single periodical
        /// name.
        /// </summary>
        private void UpdatePeriodicalEditorContextMenu(PopupMenuTool contextMenu, TextEditor textEditor)
        {
            try
            {
                contextMenu.Tools["ShowPeriodicalList"].InstanceProps.Caption = Tools.ShowPeriodicalList_Long;

                contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
                contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
                contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);

                // Tags are reset first so that no periodical Id from an earlier opening survives
                // when the lookup fails.
                contextMenu.Tools["EditPeriodical"].SharedProps.Tag = null;
                contextMenu.Tools["ShowPeriodicalList"].SharedProps.Tag = null;

                var goToPeriodicalReferencesMenu = (PopupMenuTool)contextMenu.Tools["GoToPeriodicalReferencesMenu"];

                if (goToPeriodicalReferencesMenu == null)
                    return;

                goToPeriodicalReferencesMenu.Tools["FilterByPeriodical"].SharedProps.Tag = null;

                // With empty text, the edit tool and the submenu are hidden, while
                // ShowPeriodicalList stays visible with a null Tag.
                if (string.IsNullOrEmpty(textEditor.Text))
                {
                    contextMenu.Tools["EditPeriodical"].SharedProps.Visible = false;
                    goToPeriodicalReferencesMenu.SharedProps.Visible = false;
                }
                else
                {
                    // The entire text must equal a periodical's full name; text with extra
                    // characters gives null and takes the hidden branch below.
                    var periodical = Project.Periodicals.FindFullName(textEditor.Text);

                    if (periodical == null)
                    {
                        contextMenu.Tools["EditPeriodical"].SharedProps.Visible = false;
                        goToPeriodicalReferencesMenu.SharedProps.Visible = false;
                    }
                    else
                    {
                        contextMenu.Tools["EditPeriodical"].SharedProps.Tag = periodical.Id;
                        contextMenu.Tools["ShowPeriodicalList"].SharedProps.Tag = periodical.Id;
                        goToPeriodicalReferencesMenu.Tools["FilterByPeriodical"].SharedProps.Tag = periodical.Id;

                        contextMenu.Tools["EditPeriodical"].SharedProps.Visible = true;
                        contextMenu.Tools["EditPeriodical"].SharedProps.Caption = string.Format(Tools.EditPeriodical, periodical.ToString().Truncate(40, true)).ToToolbarString(true);

                        goToPeriodicalReferencesMenu.SharedProps.Visible = true;
                        goToPeriodicalReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToPeriodicalReferencesMenu, periodical.ToString().Shorten()).ToToolbarString(true);

                        goToPeriodicalReferencesMenu.Tools["FilterByPeriodical"].InstanceProps.Caption = string.Format(Tools.GoToPeriodicalReferencesMenu_FilterByPeriodical, periodical.ToString().Truncate(40, true)).ToToolbarString(true);

                        // This is the same shared list tool the keyword and person menus fill, and
                        // it is rebuilt here from scratch.
                        var referencesList = (ListTool)MainTBM.Tools["ReferencesList"];

                        referencesList.MoreItemsText = Tools.ListTool_MoreItems;
                        Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", periodical.ToString().Shorten());

                        referencesList.ListToolItems.Clear();

                        // The list is a copy, so the periodical's own References are unchanged;
                        // the active reference is dropped before sorting.
                        var references = periodical.References.ToList();
                        references.Remove(this.ActiveReference);
                        references.Sort(ReferenceComparer.ShortTitleAscending);

                        // With no other references, the placeholder item is added and the list,
                        // submenu and filter tool are disabled, though still visible.
                        if (!references.Any())
                        {
                            referencesList.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString(true));
                            referencesList.SharedProps.Enabled = false;

                            goToPeriodicalReferencesMenu.SharedProps.Enabled = false;
                            goToPeriodicalReferencesMenu.Tools["FilterByPeriodical"].SharedProps.Enabled = false;
                        }
                        else
                        {
                            referencesList.SharedProps.Enabled = true;
                            referencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;

                            goToPeriodicalReferencesMenu.SharedProps.Enabled = true;
                            goToPeriodicalReferencesMenu.Tools["FilterByPeriodical"].SharedProps.Enabled = true;

                            foreach (var reference in references)
                            {
                                // Items are keyed by reference Id, the same as in the keyword
                                // menu, so the same handlers can resolve them.
                                referencesList.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80, true).ToToolbarString(true));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are tracked and swallowed, as in the keywords menu.
                ex.TrackException();
            }
        }

        #endregion

        #region Methods: Persons

        /// <summary>
        /// This method has no try block, so any exception from a lookup or tool access reaches the
        /// caller. ShowFieldEditorDialog is enabled with a fixed caption, whatever the editor text.
        /// </summary>
        private void UpdatePersonsEditorContextMenu(PopupMenuTool contextMenu, TextEditor textEditor)
        {
            contextMenu.Tools["ShowFieldEditorDialog"].InstanceProps.Caption = Tools.ShowFieldEditorDialog;
            contextMenu.Tools["ShowFieldEditorDialog"].SharedProps.Enabled = true;

            contextMenu.Tools["ShowPersonList"].InstanceProps.Caption = Tools.ShowPersonList_Long;

            contextMenu.Tools["Copy"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Copy);
            contextMenu.Tools["Cut"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Cut);
            contextMenu.Tools["Paste"].SharedProps.Enabled = IsCommandEnabled(MainFormCommand.Paste);

            // Tags are cleared before the lookup so that a failed lookup leaves no stale person Id
            // on the tools.
            contextMenu.Tools["EditPerson"].SharedProps.Tag = null;
            contextMenu.Tools["ShowPersonList"].SharedProps.Tag = null;

            var goToPersonReferencesMenu = (PopupMenuTool)contextMenu.Tools["GoToPersonReferencesMenu"];

            if (goToPersonReferencesMenu == null)
                return;

            goToPersonReferencesMenu.Tools["FilterByPerson"].SharedProps.Tag = null;

            if (string.IsNullOrEmpty(textEditor.Text))
            {
                contextMenu.Tools["EditPerson"].SharedProps.Visible = false;
                goToPersonReferencesMenu.SharedProps.Visible = false;
            }
            else
            {
                // As for keywords, the segment under the mouse pointer is looked up, not the one
                // at the caret.
                var person = FindPersonAtCursorLocation(textEditor, textEditor.GetCharIndexFromPosition(textEditor.PointToClient(Cursor.Position)));

                if (person == null)
                {
                    contextMenu.Tools["EditPerson"].SharedProps.Visible = false;
                    goToPersonReferencesMenu.SharedProps.Visible = false;
                }
                else
                {
                    // All three tools get the same person Id, so edit, list and filter handlers
                    // act on the same person.
                    contextMenu.Tools["EditPerson"].SharedProps.Tag = person.Id;
                    contextMenu.Tools["ShowPersonList"].SharedProps.Tag = person.Id;
                    goToPersonReferencesMenu.Tools["FilterByPerson"].SharedProps.Tag = person.Id;

                    contextMenu.Tools["EditPerson"].SharedProps.Visible = true;
                    contextMenu.Tools["EditPerson"].SharedProps.Caption = string.Format(Tools.EditPerson, person.ToString().Truncate(40, true)).ToToolbarString(true);

                    goToPersonReferencesMenu.SharedProps.Visible = true;
                    goToPersonReferencesMenu.SharedProps.Caption = string.Format(Tools.GoToPersonReferencesMenu, person.ToString().Truncate(40, true)).ToToolbarString(true);

                    goToPersonReferencesMenu.Tools["FilterByPerson"].InstanceProps.Caption = string.Format(Tools.GoToPersonReferencesMenu_FilterByPerson, person.ToString().Truncate(40, true)).ToToolbarString(true);

                    var referencesList = (ListTool)MainTBM.Tools["ReferencesList"];

                    referencesList.MoreItemsText = Tools.ListTool_MoreItems;
                    Infragistics.Win.UltraWinToolbars.Resources.Customizer.SetCustomizedString("MoreItemsDlgTitle", person.ToString().Shorten());

                    referencesList.ListToolItems.Clear();

                    // The list is copied, the active reference is removed and the rest are sorted
                    // by short title, as in the other two menus.
                    var references = person.References.ToList();
                    references.Remove(this.ActiveReference);
                    references.Sort(ReferenceComparer.ShortTitleAscending);

                    // An empty result gives the "empty" placeholder and disables the list, the
                    // submenu and the filter tool.
                    if (!references.Any())
                    {
                        referencesList.ListToolItems.Add("empty", Tools.NoReferences.ToToolbarString(true));
                        referencesList.SharedProps.Enabled = false;
                        goToPersonReferencesMenu.SharedProps.Enabled = false;
                        goToPersonReferencesMenu.Tools["FilterByPerson"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        referencesList.SharedProps.Enabled = true;
                        referencesList.SharedProps.AppearancesSmall.Appearance.ForeColor = KnownColors.LinkBlue;
                        goToPersonReferencesMenu.SharedProps.Enabled = true;
                        goToPersonReferencesMenu.Tools["FilterByPerson"].SharedProps.Enabled = true;

                        foreach (var reference in references)
                        {
                            referencesList.ListToolItems.Add(reference.Id.ToString(), reference.ToString().Truncate(80, true).ToToolbarString(true));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same semicolon-splitting rules as FindKeywordAtCursorLocation, but resolves the
        /// trimmed name against Project.Persons.
        /// </summary>
        private Person FindPersonAtCursorLocation(TextEditor editor, int position)
        {
            // Gets the person behind the cursor.
            int index = editor.Text.IndexOf(';', position);
            int prevIndex = editor.PreviousIndexOf(editor.Text, ';', position);

            string persontName;

            if (prevIndex == -1 && index == -1)
                persontName = editor.Text;
            else if (index == -1)
                persontName = editor.Text.Substring(prevIndex);
            else if (prevIndex == -1)
                persontName = editor.Text.Substring(0, index);
            else
                persontName = editor.Text.Substring(prevIndex, index - prevIndex);

            // Removes the leading semicolon left by Substring(prevIndex) and the surrounding
            // spaces before the full-name lookup.
            persontName = persontName.Trim(' ', ';');

            return Project.Persons.FindFullName(persontName);
        }

        #endregion
    }
}
