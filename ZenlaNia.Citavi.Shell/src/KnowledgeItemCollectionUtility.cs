/*
 * Extension methods on lists of knowledge items that send batch commands and text output to the
 * user interface. The batch methods for groups, keywords and categories first call RemoveAll on
 * the caller's list to drop subheadings and highlight quotations. After that, a single item opens
 * its own form and several items open a batch dialog in Apply or Remove mode. The Remove variants
 * show an information message instead when no remaining item has anything to remove. The clipboard
 * and insert methods work on a clone of the knowledge item composition settings. Insertion goes
 * either to the Word add-in bridge by item IDs or, after CheckLaTeXProjectFolder passes, to the
 * preferred generic editor.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
   public static class KnowledgeItemCollectionUtility
   {
      #region public static void BatchApplyGroups(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// Opens the group assignment UI for the given items, owned by dialogOwner; a null list
      /// returns at once, and an empty list after filtering returns without showing anything.
      /// </summary>
      public static void BatchApplyGroups(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;

         // Subheadings and highlights cannot take groups, so they are dropped here; this changes
         // the list the caller passed in, and the count check below sees only what is left.
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         // One item uses the project shell's single-item form rather than the batch dialog; for
         // example, three selected items where two are subheadings end up here with the one
         // remaining item.
         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowApplyGroupsForm(knowledgeItems[0]);
         }
         else
         {
            // The dialog is modal and is disposed by the using block once ShowDialog returns.
            using (var batchApplyGroupsDialog = new BatchApplyOrRemoveGroupsDialog(dialogOwner, knowledgeItems, BatchApplyAction.Apply))
               batchApplyGroupsDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      #region public static void BatchApplyKeywords(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// Same filtering and branching as BatchApplyGroups, but for keywords.
      /// </summary>
      public static void BatchApplyKeywords(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowApplyKeywordsForm(knowledgeItems[0]);
         }
         else
         {
            using (var batchApplyKeywordsDialog = new BatchApplyOrRemoveKeywordsDialog(dialogOwner, knowledgeItems, BatchApplyAction.Apply))
               batchApplyKeywordsDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      #region public static void BatchAssignCategories(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// Same filtering and branching as BatchApplyGroups, but for categories; the single-item form
      /// gets null as its second argument.
      /// </summary>
      public static void BatchAssignCategories(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowAssignCategoriesForm(knowledgeItems[0], null);
         }
         else
         {
            using (var batchAssignCategoriesDialog = new BatchAssignOrRemoveCategoriesDialog(dialogOwner, knowledgeItems, BatchApplyAction.Apply))
               batchAssignCategoriesDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      #region public static void BatchRemoveGroups(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// For a single item, the same form as for applying is opened, so removal happens there too;
      /// for several items, the Remove dialog only opens if at least one item has a group.
      /// </summary>
      public static void BatchRemoveGroups(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowApplyGroupsForm(knowledgeItems[0]);
         }
         else if (knowledgeItems.All(item => !item.Groups.Any()))
         {
            // Reached only with two or more items that all have empty Groups, so a Remove dialog
            // would have nothing to offer.
            MessageBox.Show(dialogOwner,
                            Strings.BatchRemoveGroups_NoKnowledgeItemHasGroups,
                            dialogOwner.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
         }
         else
         {
            using (var batchApplyGroupsDialog = new BatchApplyOrRemoveGroupsDialog(dialogOwner, knowledgeItems, BatchApplyAction.Remove))
               batchApplyGroupsDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      #region public static void BatchRemoveKeywords(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// Keyword counterpart of BatchRemoveGroups, with the same check that at least one item has
      /// keywords before the Remove dialog opens.
      /// </summary>
      public static void BatchRemoveKeywords(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowApplyKeywordsForm(knowledgeItems[0]);
         }
         else if (knowledgeItems.All(item => !item.Keywords.Any()))
         {
            MessageBox.Show(dialogOwner,
                            Strings.BatchRemoveKeywords_NoKnowledgeItemHasKeywords,
                            dialogOwner.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
         }
         else
         {
            using (var batchApplyKeywordsDialog = new BatchApplyOrRemoveKeywordsDialog(dialogOwner, knowledgeItems, BatchApplyAction.Remove))
               batchApplyKeywordsDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      #region public static void BatchRemoveCategories(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      /// <summary>
      /// Category counterpart of BatchRemoveGroups, with the same check that at least one item has
      /// categories before the Remove dialog opens.
      /// </summary>
      public static void BatchRemoveCategories(this IList<KnowledgeItem> knowledgeItems, ProjectShellForm dialogOwner)
      {
         if (knowledgeItems == null)
            return;
         knowledgeItems.RemoveAll(item => item.KnowledgeItemType == KnowledgeItemType.Subheading || item.QuotationType == QuotationType.Highlight);
         if (!knowledgeItems.Any())
            return;

         if (knowledgeItems.Count == 1)
         {
            dialogOwner.ProjectShell.ShowAssignCategoriesForm(knowledgeItems[0], null);
         }
         else if (knowledgeItems.All(item => !item.Categories.Any()))
         {
            MessageBox.Show(dialogOwner,
                            Strings.BatchRemoveCategories_NoKnowledgeItemHasCategories,
                            dialogOwner.ProductName,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
         }
         else
         {
            using (var batchAssignCategoriesDialog = new BatchAssignOrRemoveCategoriesDialog(dialogOwner, knowledgeItems, BatchApplyAction.Remove))
               batchAssignCategoriesDialog.ShowDialog(dialogOwner);
         }
      }
      #endregion

      /// <summary>
      /// Returns true only if the TeX project folder setting leads to an Images subfolder that
      /// exists or can be created and passes Path2.TryCreateFile; each false result has first told
      /// the user why, or was cancelled by the user.
      /// </summary>
      private static bool CheckLaTeXProjectFolder(Form dialogOwner, ProjectShell projectShell)
      {
         try
         {
            // An empty setting and a path that does not exist are handled alike: the user is asked
            // whether to open the options dialog.
            if (string.IsNullOrEmpty(Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder) || !Directory.Exists(Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder))
            {
               if (MessageBox.Show(dialogOwner, Strings.LaTeXProjectFolder_PathIsEmpty, dialogOwner.ProductName, MessageBoxButtons.OKCancel) != DialogResult.OK)
                  return false;

               // Code continues with whatever folder is set after the options dialog closes; the
               // setting is read again below rather than taken from before the dialog.
               projectShell.ShowOptionsDialog(dialogOwner, OptionsDialogPage.Citation);
            }

            // Images is always placed under the TeX project folder, and it is created if it does
            // not exist.
            var path = Path.Combine(Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder, "Images");

            var directoryInfo = new DirectoryInfo(path);

            if (!directoryInfo.Exists)
               directoryInfo.Create();

            // If TryCreateFile returns false, the warning shows the full Images path, while the
            // catch below shows only the project folder.
            if (!Path2.TryCreateFile(directoryInfo, false))
            {
               MessageBox.Show(dialogOwner, string.Format(Strings.LaTeXProjectFolder_NoWritePermission, $"{Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder}\\Images\\"), dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
               return false;
            }
         }
         catch (Exception ex)
         {
            // Any exception here, for example from Directory access or Create, is reported to
            // telemetry and turned into the same no-write-permission warning, and the method
            // returns false.
            Telemetry.TrackException(ex);
            MessageBox.Show(dialogOwner, string.Format(Strings.LaTeXProjectFolder_NoWritePermission, Program.Engine.Settings.BibTeXCitationKey.TeXProjectFolder), dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
         }

         return true;
      }
      #region public static void CopyPlaceholdersToClipboard(this IList<KnowledgeItem> knowledgeItems, Form dialogOwner)
      /// <summary>
      /// Puts a composer for the items on the clipboard with LaTeX text formatting turned on; a
      /// null or empty list does nothing.
      /// </summary>
      public static void CopyPlaceholdersToClipboard(this IList<KnowledgeItem> knowledgeItems, Form dialogOwner)
      {
         if (knowledgeItems == null || !knowledgeItems.Any())
            return;

         // Clone the settings to ensure the original settings are not modified
         var composition = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Clone();

         try
         {
            // Exceptions while building or setting the composer are caught, reported to telemetry
            // and shown to the user as a warning with the exception message.
            var composer = new KnowledgeItemCollectionComposer(knowledgeItems);
            composer.KnowledgeItemComposition = composition;
            composer.FormatTextAsLaTeX = true;
            CitaviClipboard.SetComposer(composer);
         }
         catch (Exception ex)
         {
            Telemetry.TrackException(ex);
            MessageBox.Show(dialogOwner, ex.Message, dialogOwner.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
         }
      }
      #endregion

      #region public static void InsertIntoPreferredTextEditor(this IList<KnowledgeItem> knowledgeItems, Form dialogOwner, bool asFootnote = false)
      /// <summary>
      /// Inserts the items into the user's preferred text editor, as footnotes when asFootnote is
      /// true; a null or empty list or a failed editor check ends the method without inserting.
      /// </summary>
      public static void InsertIntoPreferredTextEditor(this IList<KnowledgeItem> knowledgeItems, Form dialogOwner, bool asFootnote = false)
      {
         if (knowledgeItems == null || !knowledgeItems.Any())
            return;

         // Clone the settings to ensure the original settings are not modified
         var composition = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Clone();

         if (!ReferenceCollectionUtility.CheckPreferredTextEditor(dialogOwner))
            return;

         // Word is handled by the add-in bridge, which receives only item IDs and options; the
         // cloned composition is used only on the other path.
         if (Program.PreferredTextEditor.EditorType == AddressableTextEditorType.Microsoft)
         {
            // Without a Word document assigned to the active project, nothing is inserted and the
            // user is told so.
            if (!WordAddInBridge.IsProjectAssigned(Program.ActiveProjectShell.Project))
               MessageBox.Show(dialogOwner,
                               Strings.InsertIntoWord_NoAssignedDocument,
                               dialogOwner.ProductName,
                               MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
               WordAddInBridge.InsertCitaviEntites(new InsertCitaviEntityEventsArgs
               {
                  CitaviEntitiesIds = knowledgeItems.Select(reference => reference.Id).ToList(),
                  AsFootnote = asFootnote,
                  ProjectConnectionIdentifier = Program.ActiveProjectShell.Project.DesktopProjectConfiguration.ConnectionIdentifier,
                  IncludeSubheading = Program.Settings.PublicationAssistant.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible
               }
               );
         }
         else
         {
            // The tuple's bool reports whether a running editor instance was obtained; false ends
            // the call.
            var (genericEditorInstance, result) = ReferenceCollectionUtility.GetRunningTextEditorInstance(dialogOwner);

            if (!result)
               return;

            // Generic editors need a writable TeX project folder; the shell of the first item's
            // project is used for the options dialog, if that dialog is needed.
            if (!CheckLaTeXProjectFolder(dialogOwner, ProjectShell.GetShell(knowledgeItems[0].Project)))
               return;

            // OmitReference is replaced on the clone with a full format that matches the insert
            // mode: with asFootnote true it becomes FullFormatWithFootnotes, otherwise
            // FullFormatWithInTextCitations; other handling values pass through unchanged, and the
            // stored settings keep their value.
            if (composition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.OmitReference)
            {
               if (asFootnote)
               {
                  composition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes;
               }
               else
               {
                  composition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.FullFormatWithInTextCitations;
               }
            }

            // The editor receives the possibly adjusted clone, so the change above applies only to
            // this insertion.
            Program.PreferredTextEditor.InsertKnowledgeItems(genericEditorInstance, knowledgeItems, composition);
         }
      }
      #endregion
   }
}
