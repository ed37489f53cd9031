/*
 * Writes the RTF text edited in this form back into a reference's abstract, evaluation or table of
 * contents. When a PDF annotation was chosen for the abstract or table of contents, it also
 * rebuilds the entity links that tie the reference and any source annotations to that annotation.
 * Save, UpdateGui and UpdateToolbars share form state: the _dirty flag gates saving and the Save
 * tool, and _gotUpdateToolbarsEventFromWordProcessor makes UpdateToolbars copy editor state only
 * once per editor notification. UpdateGui decides from the focused control whether Enter should
 * trigger the OK button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
	{
		/// <summary>
		/// Returns true when there is nothing to write or the write succeeded, and false when
		/// required fields are empty or the RTF is too long; in both false cases _dirty stays true.
		/// </summary>
		public bool Save()
		{
			if(!_dirty){return true;}
			
			var isProjectReadWrite = Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;
			// A project without resolved read/write permission reports success without writing
			// anything.
			if(!isProjectReadWrite){return true;}
			
			if(RequiredFieldsEmpty) { return false;}

			try
			{
				// The finally block restores the cursor and clears _eventsSuspended on every exit,
				// including the early return for oversized text.
				Cursor       = Cursors.WaitCursor;
				_eventsSuspended = true;

				// The limit counts characters of the RTF markup, not visible text. For example, a
				// 64,001-character RTF string shows the warning, and nothing is written to the
				// reference.
				if (wordProcessor.Editor.Rtf.Length > 64000)
				{
					MessageBox.Show(this, Strings.RtfLengthWarning_Content, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				switch (_property.PropertyId)
				{
					case ReferencePropertyId.Abstract:
						var rtfAbstract = wordProcessor.Editor.Rtf;
						// Text without real RTF content clears the field to an empty plain string
						// rather than storing markup that shows nothing.
						if (RtfUtility.HasRtfContent(rtfAbstract))
							_reference.Abstract.TextRtf = rtfAbstract;
						else
							_reference.Abstract.Text = string.Empty;
						break;
					case ReferencePropertyId.Evaluation:
						var rtfEvaluation = wordProcessor.Editor.Rtf;
						if (RtfUtility.HasRtfContent(rtfEvaluation))
							_reference.Evaluation.TextRtf = rtfEvaluation;
						else
							_reference.Evaluation.Text = string.Empty;
						break;
					case ReferencePropertyId.TableOfContents:
						var rtfTableOfContent = wordProcessor.Editor.Rtf;
						if (RtfUtility.HasRtfContent(rtfTableOfContent))
							_reference.TableOfContents.TextRtf = rtfTableOfContent;
						else
							_reference.TableOfContents.Text = string.Empty;
						break;
				}

				// This link may be replaced below by a lookup keyed on the indication for the
				// chosen property.
				var existingEntityLink = GetExistingEntityLink();

				if (_annotation != null && _annotation.Location != null)
				{
					string indication = null;

					// Only Abstract and TableOfContents get an indication. For Evaluation,
					// indication stays null, so no links change, but _annotation is still cleared.
					switch (_property.PropertyId)
					{
						case ReferencePropertyId.Abstract:
							existingEntityLink =
								Project.EntityLinks.Where(entityLink => entityLink.Source == _reference && entityLink.Indication.Equals("PdfAbstract", StringComparison.Ordinal)).FirstOrDefault();
							indication = "PdfAbstract";
							break;
						case ReferencePropertyId.TableOfContents:
							existingEntityLink =
								Project.EntityLinks.Where(entityLink => entityLink.Source == _reference && entityLink.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).FirstOrDefault();
							indication = "PdfTableOfContents";
							break;
					}

					if (!string.IsNullOrEmpty(indication))
					{
						// The annotation must belong to its location before a link can target it.
						if (!_annotation.IsBound)
							_annotation.Location.Annotations.Add(_annotation);
						
						// Before the old link is dropped, the SourceAnnotLink links into its
						// target are removed and their source annotations are made visible again,
						// which undoes the hiding done below.
						if (existingEntityLink != null)
						{
							var entityLinks = existingEntityLink.Target.EntityLinks.Where(link => link.Target == existingEntityLink.Target && link.Indication.Equals("SourceAnnotLink", StringComparison.Ordinal)).ToList();
							Project.EntityLinks.RemoveRange(entityLinks);
							entityLinks.Select(x => x.Source as Annotation).Where(x => x != null).ForEach(x => x.Visible = true);
							Project.EntityLinks.Remove(existingEntityLink);
						}

						var newEntityLink = new EntityLink(Project)
						                    {
							                    Source = _reference,
							                    Target = _annotation,
							                    Indication = indication,
						                    };

						// Links from references to these sources are removed. Each source is then
						// hidden and linked to the new annotation with the SourceAnnotLink
						// indication.
						if (_sources.Count() > 0)
						{
							Project.EntityLinks.RemoveAll(link => _sources.Contains(link.Target) && link.Source is Reference);

							foreach (var source in _sources)
							{
								source.Visible = false;
								Project.EntityLinks.Add(source, _annotation, "SourceAnnotLink");
							}
						}

						// The new reference link is added only after the old links are cleaned up,
						// so the lookups above cannot find it.
						Project.EntityLinks.Add(newEntityLink);
					}

					// Clearing the annotation keeps a later save from repeating the link changes.
					_annotation = null;
				}
				else if (!string.IsNullOrEmpty(_draft))
				{
					// With a draft but no annotation location, the existing link is removed, which
					// detaches the text from its PDF source.
					if (existingEntityLink != null)
						Project.EntityLinks.Remove(existingEntityLink);
				}

				// Reached only after a full write, so a failed save leaves the form dirty.
				_dirty = false;
				return true;
			}
			finally 
			{ 
				_eventsSuspended = false; 
				Cursor = Cursors.Default;
			}
		}
		
		/// <summary>
		/// Enter must reach the editor, its search panel or a font tool that is being edited. So
		/// the OK button is the accept button only when none of these has focus.
		/// </summary>
		protected override void UpdateGui()
		{
			try
			{
				if (ActiveControl == wordProcessor.Editor || (ActiveControl == wordProcessor && wordProcessor.IsSearchPanelVisible) || FontNameTool.IsActiveTool && FontNameTool.IsInEditMode || FontSizeTool.IsActiveTool && FontSizeTool.IsInEditMode)
				{
					AcceptButton = null;
				}
				else
				{
					AcceptButton = okButton;
				}
			}
			catch (Exception ex)
			{
				// Errors are tracked and swallowed so that base.UpdateGui still runs.
				ex.Track();
			}

			base.UpdateGui();
		}

		protected override void UpdateToolbars()
		{
			// Permission is read from the reference's own project.
			var isProjectReadWrite = _reference.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

			try
			{
				// Events are disabled while Checked, Text and Value are set, so these updates do
				// not fire the tools' handlers as if the user had clicked them.
				toolbarsManager.EventManager.AllEventsEnabled = false;
			
				if (isProjectReadWrite)
				{
					toolbarsManager.Tools["Save"].SharedProps.Enabled = _dirty;
			
					// Editor state is copied only after the word processor has signalled a change,
					// and the flag is reset at the end of this block.
					if (_gotUpdateToolbarsEventFromWordProcessor)
					{
						toolbarsManager.Tools["Copy"].SharedProps.Enabled    = wordProcessor.Editor.CanCopy;
						toolbarsManager.Tools["Cut"].SharedProps.Enabled     = wordProcessor.Editor.CanCut;
						toolbarsManager.Tools["Delete"].SharedProps.Enabled  = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.Delete);
						var selectionPastable            = wordProcessor.Editor.CanPaste();
						toolbarsManager.Tools["Paste"].SharedProps.Enabled   = selectionPastable;
						toolbarsManager.Tools["PasteRtf"].SharedProps.Enabled  = selectionPastable;
						toolbarsManager.Tools["PasteText"].SharedProps.Enabled = selectionPastable;
						toolbarsManager.Tools["Redo"].SharedProps.Enabled    = wordProcessor.Editor.CanRedo;
						toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.SelectAll);
						toolbarsManager.Tools["Undo"].SharedProps.Enabled    = wordProcessor.Editor.CanUndo;

						// The editor reports font size in twips, and the combo shows points. For
						// example, 240 twips converts to 12 points.
						var crrCharacterAttributes = wordProcessor.Editor.GetCurrentCharacterAttributes();

						((FontListTool)toolbarsManager.Tools["FormatFontName"]).Text = crrCharacterAttributes.FontName;
						((ComboBoxTool)toolbarsManager.Tools["FormatFontSize"]).Value = MeasurementUnit.Twips.ConvertValue(crrCharacterAttributes.FontSize, MeasurementUnitType.Point);
						((StateButtonTool)toolbarsManager.Tools["FormatBold"]).Checked = crrCharacterAttributes.Bold;
						((StateButtonTool)toolbarsManager.Tools["FormatBullets"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.ToggleBullets);
						((StateButtonTool)toolbarsManager.Tools["FormatItalic"]).Checked = crrCharacterAttributes.Italic;
						((StateButtonTool)toolbarsManager.Tools["FormatUnderline"]).Checked = crrCharacterAttributes.Underline;
						((StateButtonTool)toolbarsManager.Tools["FormatSubscript"]).Checked = crrCharacterAttributes.Subscript;
						((StateButtonTool)toolbarsManager.Tools["FormatSuperscript"]).Checked = crrCharacterAttributes.Superscript;
						((StateButtonTool)toolbarsManager.Tools["FormatNumbering"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.ToggleNumbering);
			
						toolbarsManager.Tools["FormatIndentDecreaseLevel"].SharedProps.Enabled = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.OutdentLevel);
			
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentCenter"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.CenterAlignment);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentJustify"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.JustifyAlignment);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentLeft"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.LeftAlignment);
						((StateButtonTool)toolbarsManager.Tools["FormatParagraphAlignmentRight"]).Checked = wordProcessor.Editor.TerMenuSelect2((uint)MenuItemID.RightAlignment);
			
						// All these table tools share the enabled state of the TableSetup menu
						// item.
						toolbarsManager.Tools["TableDeleteColumn"].SharedProps.Enabled      = 
						toolbarsManager.Tools["TableDeleteRow"].SharedProps.Enabled         = 
						toolbarsManager.Tools["TableDeleteTable"].SharedProps.Enabled       = 
						toolbarsManager.Tools["TableInsertColumnToTheLeft"].SharedProps.Enabled = 
						toolbarsManager.Tools["TableInsertColumnToTheRight"].SharedProps.Enabled = 
						toolbarsManager.Tools["TableInsertRowAbove"].SharedProps.Enabled    = 
						toolbarsManager.Tools["TableInsertRowBelow"].SharedProps.Enabled    = 
						toolbarsManager.Tools["TableMergeCells"].SharedProps.Enabled        = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.TableSetup);
						toolbarsManager.Tools["TableSelectColumn"].SharedProps.Enabled      = 
						toolbarsManager.Tools["TableSelectRow"].SharedProps.Enabled         = 
						toolbarsManager.Tools["TableSelectTable"].SharedProps.Enabled       = 
						toolbarsManager.Tools["TableSplitCells"].SharedProps.Enabled        = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.TableSetup);
			
						_gotUpdateToolbarsEventFromWordProcessor = false;
					}
				}
				else
				{
					// In a read-only project only Copy and SelectAll are refreshed, and the other
					// tools keep their current state.
					if (_gotUpdateToolbarsEventFromWordProcessor)
					{
						toolbarsManager.Tools["Copy"].SharedProps.Enabled    = wordProcessor.Editor.CanCopy;
						toolbarsManager.Tools["SelectAll"].SharedProps.Enabled = wordProcessor.Editor.TerMenuEnable2((uint)MenuItemID.SelectAll);
						_gotUpdateToolbarsEventFromWordProcessor = false;
					}
				}
			}
			finally
			{
				// Events are re-enabled even when a tool lookup or cast throws.
				toolbarsManager.EventManager.AllEventsEnabled = true;
				base.UpdateToolbars();
			}

			base.UpdateToolbars();
		}
	}
}
