/*
 * Sets up the editor's toolbar images and shortcuts, fills the rich-text editor with one reference
 * property, and prints it. Reset checks the project permission first. For read-only projects it
 * stops autosave, locks the editor and hides or disables every editing tool. It then loads either
 * the stored text of the Abstract, Evaluation or TableOfContents property, or merges a pending
 * `_draft` into it. ObserveProjectReferences attaches and detaches the reference-collection
 * handler, and Print wraps the editor content in a document with a reference header for the print
 * form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using TextComplexMu = ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
	public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
	{
		#region Toolbars

		/// <summary>
		/// Calls the base first, so any image or shortcut the base sets for these tools is replaced
		/// by the values assigned below.
		/// </summary>
		protected override void LocalizeToolbars()
		{
		    base.LocalizeToolbars();

			#region Override Button Images

			// Only the small appearance image is replaced, so this is the image used wherever
			// these tools show small icons.
			toolbarsManager.Tools["FormatBold"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Bold;

			toolbarsManager.Tools["FormatItalic"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Italic;

			toolbarsManager.Tools["FormatUnderline"].SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.Underline;

			#endregion

			// Shortcuts

			#region Format

			toolbarsManager.Tools["FormatBold"].SharedProps.Shortcut =
				(Shortcut)System.Enum.Parse(typeof(Shortcut), ZenlaNia.Resources.Settings.Shortcut_FormatBold);

			// Enum.Parse is case-sensitive here and throws ArgumentException if the settings
			// string does not name a Shortcut member. For example, "CtrlI" parses to
			// Shortcut.CtrlI.
			toolbarsManager.Tools["FormatItalic"].SharedProps.Shortcut =
				(Shortcut)System.Enum.Parse(typeof(Shortcut), ZenlaNia.Resources.Settings.Shortcut_FormatItalic);

			toolbarsManager.Tools["FormatUnderline"].SharedProps.Shortcut =
				(Shortcut)System.Enum.Parse(typeof(Shortcut), ZenlaNia.Resources.Settings.Shortcut_FormatUnderline);
			#endregion

			// Save gets its shortcut here too; Reset later disables Save for read-only projects,
			// so the shortcut is assigned either way.
			toolbarsManager.Tools["Save"].SharedProps.Shortcut = (Shortcut)System.Enum.Parse(typeof(Shortcut), ZenlaNia.Resources.Settings.Shortcut_Save);
		}

		#endregion

		#region Methods
        /// <summary>
        /// true subscribes and false unsubscribes the same handler. Two true calls in a row would
        /// run projectReferences_CollectionChanged twice per change, so calls should alternate.
        /// </summary>
        void ObserveProjectReferences(bool start)
		{
			if (start)
				Project.References.CollectionChanged += projectReferences_CollectionChanged;
			else
				Project.References.CollectionChanged -= projectReferences_CollectionChanged;
        }
        /// <summary>
        /// Prepares the form for the current `_reference` and `_property`, applying the permission
        /// lockdown before any content is loaded.
        /// </summary>
        void Reset()
        {
            // Only ReadWrite counts as editable; every other resolved permission value takes the
            // read-only path below.
            var isEditable = _reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

            // In read-only mode the editor is locked, and each editing tool is cleared in both
            // Enabled and Visible. A disabled tool cannot be triggered while hidden, for example
            // through the Save shortcut set in LocalizeToolbars.
            if (!isEditable)
            {
				// Stop AutoSaveTimer
                autoSaveTimer.Stop();

				// Toolbar
                wordProcessor.Editor.ReadOnlyMode = true;
                // Batches the many tool changes below until EndUpdate, instead of updating the
                // toolbars after each one.
                toolbarsManager.BeginUpdate();
                // Detaching the context menu removes right-click access to the same editing
                // commands that the toolbars hide.
                toolbarsManager.SetContextMenuUltra(wordProcessor.Editor, null);

				// Standard
                toolbarsManager.Toolbars["Standard"].Visible = false;

				// Special characters
                toolbarsManager.Toolbars["SpecialCharacters"].Visible = false;

				// Save
                toolbarsManager.Tools["Save"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Save"].SharedProps.Visible = false;

				// Cut
                toolbarsManager.Tools["Cut"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Cut"].SharedProps.Visible = false;

                // Delete
                toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Delete"].SharedProps.Visible = false;

				// Format Menu
                toolbarsManager.Tools["FormatMenu"].SharedProps.Visible = false;

				// FormatParagraphAlignmentCenter
                toolbarsManager.Tools["FormatParagraphAlignmentCenter"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatParagraphAlignmentCenter"].SharedProps.Visible = false;

				// FormatParagraphAlignmentJustify
                toolbarsManager.Tools["FormatParagraphAlignmentJustify"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatParagraphAlignmentJustify"].SharedProps.Visible = false;

				// FormatParagraphAlignmentLeft
                toolbarsManager.Tools["FormatParagraphAlignmentLeft"].SharedProps.Visible = false;
                toolbarsManager.Tools["FormatParagraphAlignmentLeft"].SharedProps.Enabled = false;

				// FormatParagraphAlignmentRight
                toolbarsManager.Tools["FormatParagraphAlignmentRight"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatParagraphAlignmentRight"].SharedProps.Visible = false;

				// FormatBold
                toolbarsManager.Tools["FormatBold"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatBold"].SharedProps.Visible = false;

				// FormatBullets
                toolbarsManager.Tools["FormatBullets"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatBullets"].SharedProps.Visible = false;

				// FormatCharacter
                toolbarsManager.Tools["FormatCharacter"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatCharacter"].SharedProps.Visible = false;

				// FormatItalic
                toolbarsManager.Tools["FormatItalic"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatItalic"].SharedProps.Visible = false;

				// FormatFontName
                toolbarsManager.Tools["FormatFontName"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatFontName"].SharedProps.Visible = false;

				// FormatFontSize
                toolbarsManager.Tools["FormatFontSize"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatFontSize"].SharedProps.Visible = false;

				// FormatIndentDecreaseLevel
                toolbarsManager.Tools["FormatIndentDecreaseLevel"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatIndentDecreaseLevel"].SharedProps.Visible = false;

				// FormatIndentIncreaseLevel
                toolbarsManager.Tools["FormatIndentIncreaseLevel"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatIndentIncreaseLevel"].SharedProps.Visible = false;

				// FormatNumbering
                toolbarsManager.Tools["FormatNumbering"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatNumbering"].SharedProps.Visible = false;

				// FormatParagraph
                toolbarsManager.Tools["FormatParagraph"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatParagraph"].SharedProps.Visible = false;

				// FormatUnderline
                toolbarsManager.Tools["FormatUnderline"].SharedProps.Enabled = false;
                toolbarsManager.Tools["FormatUnderline"].SharedProps.Visible = false;

				// Paste
                toolbarsManager.Tools["Paste"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Paste"].SharedProps.Visible = false;
                // PasteRtf and PasteText are turned off along with Paste, so no paste variant
                // stays reachable.
                toolbarsManager.Tools["PasteRtf"].SharedProps.Enabled = false;
                toolbarsManager.Tools["PasteRtf"].SharedProps.Visible = false;
                toolbarsManager.Tools["PasteText"].SharedProps.Enabled = false;
                toolbarsManager.Tools["PasteText"].SharedProps.Visible = false;

				// Redo
                toolbarsManager.Tools["Redo"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Redo"].SharedProps.Visible = false;

                // SpellCheckMenu
                toolbarsManager.Tools["SpellCheckMenu"].SharedProps.Enabled = false;
                toolbarsManager.Tools["SpellCheckMenu"].SharedProps.Visible = false;

				// TableMenu
                toolbarsManager.Tools["TableMenu"].SharedProps.Visible = false;

				// TableDeleteColumn
                toolbarsManager.Tools["TableDeleteColumn"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableDeleteColumn"].SharedProps.Visible = false;

				// TableDeleteRow
                toolbarsManager.Tools["TableDeleteRow"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableDeleteRow"].SharedProps.Visible = false;

				// TableDeleteTable
                toolbarsManager.Tools["TableDeleteTable"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableDeleteTable"].SharedProps.Visible = false;

				// TableInsertColumnToTheLeft
                toolbarsManager.Tools["TableInsertColumnToTheLeft"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableInsertColumnToTheLeft"].SharedProps.Visible = false;

				// TableInsertColumnToTheRight
                toolbarsManager.Tools["TableInsertColumnToTheRight"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableInsertColumnToTheRight"].SharedProps.Visible = false;

				// TableInsertRowAbove
                toolbarsManager.Tools["TableInsertRowAbove"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableInsertRowAbove"].SharedProps.Visible = false;

				// TableInsertRowBelow
                toolbarsManager.Tools["TableInsertRowBelow"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableInsertRowBelow"].SharedProps.Visible = false;

				// TableMergeCells
                toolbarsManager.Tools["TableMergeCells"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableMergeCells"].SharedProps.Visible = false;

				// TableSelectColumn
                toolbarsManager.Tools["TableSelectColumn"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableSelectColumn"].SharedProps.Visible = false;

				// TableSelectRow
                toolbarsManager.Tools["TableSelectRow"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableSelectRow"].SharedProps.Visible = false;

				// TableSelectTable
                toolbarsManager.Tools["TableSelectTable"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableSelectTable"].SharedProps.Visible = false;

				// TableSplitCells
                toolbarsManager.Tools["TableSplitCells"].SharedProps.Enabled = false;
                toolbarsManager.Tools["TableSplitCells"].SharedProps.Visible = false;

				// Undo
                toolbarsManager.Tools["Undo"].SharedProps.Enabled = false;
                toolbarsManager.Tools["Undo"].SharedProps.Visible = false;

                // Closes the BeginUpdate batch so the toolbar changes take effect together.
                toolbarsManager.EndUpdate();

				// OK
                okButton.Visible = false;                
            }

            // The label is set for both editable and read-only projects.
            referenceLabel.Text = _reference.ToString();

			// With no draft, the stored value is loaded together with its complexity and source
			// format, and the resolved permission is passed along. Stored RTF without content
			// falls back to an empty RTF document with default complexity and plain Text format.
			if (string.IsNullOrEmpty(_draft))
			{
				// A property other than these three loads nothing, and the editor keeps whatever
				// content it had.
				switch (_property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
						if (_reference.Abstract.TextRtf.HasRtfContent())
						{
							wordProcessor.SetRtf(_reference.Abstract.TextRtf, _reference.Abstract.TextComplexity,_reference.Abstract.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						else
						{
							wordProcessor.SetRtf(RtfUtility.GetEmptyRtf(), TextComplexMu.ComplexityLevel.Default, TextFormat.Text, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						break;

                    case ReferencePropertyId.Evaluation:
						if (_reference.Evaluation.TextRtf.HasRtfContent())
						{
							wordProcessor.SetRtf(_reference.Evaluation.TextRtf, _reference.Evaluation.TextComplexity, _reference.Evaluation.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						else
						{
							wordProcessor.SetRtf(RtfUtility.GetEmptyRtf(), TextComplexMu.ComplexityLevel.Default, TextFormat.Text, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						break;

					case ReferencePropertyId.TableOfContents:
						if (_reference.TableOfContents.TextRtf.HasRtfContent())
						{
							wordProcessor.SetRtf(_reference.TableOfContents.TextRtf, _reference.TableOfContents.TextComplexity,_reference.TableOfContents.TextSourceTextFormat, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						else
						{
							wordProcessor.SetRtf(RtfUtility.GetEmptyRtf(), TextComplexMu.ComplexityLevel.Default, TextFormat.Text, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
						}
						break;
				}
			}
			else
			{
				// With a draft, there are three cases. If stored RTF has content, the draft is
				// merged into it. Otherwise, a draft recognised as RTF is used as is, and any
				// other draft is set as plain text.
				switch (_property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
                        // Abstract and TableOfContents pass the draft through SetLanguageKey
                        // first; the Evaluation case uses the draft unchanged.
                        _draft = SetLanguageKey(_draft);
						if (_reference.Abstract.TextRtf.HasRtfContent())
							wordProcessor.Editor.Rtf = RtfUtility.MergeRtf(_reference.Abstract.TextRtf, _draft);
						else if (RtfUtility.IsRtf(_draft))
							wordProcessor.Editor.Rtf = _draft;
						else
							wordProcessor.Editor.Text = _draft;
						break;

                    case ReferencePropertyId.Evaluation:
						if (_reference.Evaluation.TextRtf.HasRtfContent())
							wordProcessor.Editor.Rtf = RtfUtility.MergeRtf(_reference.Evaluation.TextRtf, _draft);
						else if (RtfUtility.IsRtf(_draft))
							wordProcessor.Editor.Rtf = _draft;
						else
							wordProcessor.Editor.Text = _draft;
						break;

					case ReferencePropertyId.TableOfContents:
                        _draft = SetLanguageKey(_draft);
						if (_reference.TableOfContents.TextRtf.HasRtfContent())
							wordProcessor.Editor.Rtf = RtfUtility.MergeRtf(_reference.TableOfContents.TextRtf, _draft);
						else if (RtfUtility.IsRtf(_draft))
							wordProcessor.Editor.Rtf = _draft;
						else
							wordProcessor.Editor.Text = _draft;
						break;
				}

				// The editor now differs from the stored value, so the form is marked dirty.
				// Clearing `_draft` makes a later Reset load the stored text instead of merging
				// the same draft again.
				_dirty = true;
				_draft = null;
			}

			// Runs after both the stored-text and draft branches, so the default font is reset on
			// whatever content was just loaded.
			WordProcessorUtility.ResetDefaultFont(wordProcessor.Editor);
			// Only Abstract and TableOfContents have PDF links; for Evaluation the chain button
			// keeps its current visibility.
			switch (_property.PropertyId)
			{
				case ReferencePropertyId.Abstract:
					// Visible only if some entity link has this reference as its source and an
					// Indication exactly equal to "PdfAbstract" (ordinal, case-sensitive).
					chainButton.Visible = Project.EntityLinks.Where(item => item.Source == _reference && item.Indication.Equals("PdfAbstract", StringComparison.Ordinal)).Any();
					break;
				case ReferencePropertyId.TableOfContents:
					// Same test as for Abstract, but with the "PdfTableOfContents" indication.
					chainButton.Visible = Project.EntityLinks.Where(item => item.Source == _reference && item.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).Any();
					break;
			}


		}
        /// <summary>
        /// Follows the global proofing setting. When spell check is on, the suggestion tools are
        /// not shown again here, so their visibility stays as it was.
        /// </summary>
        void ResetSpellCheckStatus()
        {
            if (Program.Settings.ProofingTools.IsSpellCheckEnabled)
			{
                wordProcessor.Editor.IsAutoSpellCheckEnabled = true;
			}
            else
            {
                wordProcessor.Editor.IsAutoSpellCheckEnabled = false;

                // With auto spell check off there are no suggestions to offer, so both suggestion
                // entries are hidden.
                toolbarsManager.Tools["SpellSuggestions"].SharedProps.Visible = false;
                toolbarsManager.Tools["SpellSuggestions2Menu"].SharedProps.Visible = false;

            }
        }
        /// <summary>
        /// Prints the current editor content, including unsaved edits, rather than the stored
        /// property value.
        /// </summary>
        void Print()
		{
			var rtf = wordProcessor.Editor.Rtf;
			// An editor without RTF content produces no print document and no print form.
			if (!rtf.HasRtfContent())
				return;

			var document = RtfUtility.CreateDocument(true);
			var builder = new Aspose.Words.DocumentBuilder(document);

			// The header is the reference, then two blank lines, then the localized property name
			// in bold.
			CompositionUtility.InsertReference(builder, _reference);
			builder.Writeln();
			builder.Writeln();
			builder.Bold = true;
			builder.Writeln(_property.GetNameLocalized());
			// Clears the font formatting after the bold name, so the inserted RTF does not inherit
			// bold from the header.
			builder.Font.ClearFormatting();

			RtfUtility.InsertRtf(builder, rtf);

			// The whole document is converted back to RTF and passed to the print form, with this
			// form as owner.
			ProjectShell.ShowPrintForm(this, document.DocumentToRtf());
		}

		#endregion
	}
}
