/*
 * Handles the right splitter drag, the Content tab editors and the main toolbar hooks of the main
 * form. While the left button is held on the splitter, rightSplitter_MouseMove shows borderless
 * DragForm windows as ghost splitters and snaps them to collapsed or minimum pane widths;
 * rightSplitter_MouseUp reads the ghost positions back into real panel widths and then saves them.
 * The two handlers share the _splitter* fields: limits are computed once when a drag starts, and
 * _splitterInitialX must hold the X where the press began. The abstract, evaluation and
 * table-of-contents editors write their RTF back to the active reference only when they are
 * validated after a change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using List = System.Collections.Generic.List<string>;
using Microsoft.WindowsAPICodePack.Taskbar;
using Action = System.Action;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.WordProcessing;
using ZenlaNia.Pdf;
using ZenlaNia.Controls.WordProcessor;
using ZenlaNia.Logging;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Classes
		/// <summary>
		/// Event data that carries only the Location passed to its constructor.
		/// </summary>
		private class PreviewFullScreenFormHiddenEventArgs : EventArgs
		{
			public PreviewFullScreenFormHiddenEventArgs(Location location)
			{
				Location = location;
			}

			public Location Location { get; private set; }
		}

		/// <summary>
		/// A borderless ghost window that stands in for a splitter while it is dragged; it raises
		/// no events and does not take focus when shown, so the main form keeps mouse capture.
		/// </summary>
		private class DragForm : Form
		{
			public DragForm(ColorScheme colorScheme)
			{
				BackColor = colorScheme.DarkDark;
				FormBorderStyle = FormBorderStyle.None;
				ShowInTaskbar = false;
			}

			protected override bool CanRaiseEvents { get { return false; } }
			protected override bool ShowWithoutActivation { get { return true; } }
		}
		#endregion
		#region Constructor
		#endregion

		#region Properties
		/// <summary>
		/// Matches text that starts with an optional case-insensitive "pmc" prefix followed by
		/// digits and then whitespace or the end of the input, and captures the parts in the PMC
		/// and ID groups.
		/// </summary>
		internal readonly static Regex PmcIdCheck = new Regex(@"^(?<PMC>pmc)?(?<ID>\d+(\s|$))", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase | RegexOptions.Singleline);
		/// <summary>
		/// Static, so its value is shared by every MainForm instance.
		/// </summary>
		private static bool _checkForUpgrade = true;
		#endregion

		#region Eventhandlers
		/// <summary>
		/// Runs a fresh search and routes any failure to HandleError, but only while the form is
		/// not disposed, so a search that ends after the form closes does not touch a dead form.
		/// </summary>
		async Task SearchForPmcMetadataAsync()
		{
			try
			{
				await ExecuteSearchAsync(isNewSearch: true);
			}
			catch (Exception ex)
			{
				if (!IsDisposed)
				{
					HandleError(ex);
				}
			}
		}

		/// <summary>
		/// True only for a save task of the current project whose task has faulted; a null Task
		/// compares unequal to Faulted and yields false.
		/// </summary>
		private bool IsFaultedSaveOfThisProject(SaveProjectBackgroundTask backgroundTask)
		{
			return backgroundTask.Project == Project && backgroundTask.Task?.Status == TaskStatus.Faulted;
		}

		/// <summary>
		/// No ghost exists until the pointer has moved more than half the system drag width; after
		/// that every move repositions the ghost, and until then the handler returns without
		/// effect.
		/// </summary>
		private void rightSplitter_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left) return;
			var paddingLeft = mainPanel.Padding.Left;
			var paddingRight = mainPanel.Padding.Right;
			if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
			{
				// Limits are taken in screen coordinates. Example: parent right 1000, padding 5,
				// splitter 5, RightPaneMinExpandedWidth 300 and CollapsedWidth 30 give an expanded
				// minimum of 690 and a collapsed position of 960.
				if (_splitterRightDragForm == null && Math.Abs(_splitterInitialX - e.X) > SystemInformation.DragSize.Width / 2)
				{
					_splitterParentScreenRect = mainPanel.Parent.RectangleToScreen(mainPanel.ClientRectangle);
					_splitterRightScreenLocation = mainPanel.PointToScreen(rightSplitter.Location);
					_splitterRightExpandedMinimum = _splitterParentScreenRect.Right - RightPaneMinExpandedWidth - paddingRight - rightSplitter.Width; // prohibit new width below RightPaneMinExpandedWidth
					_splitterRightCollapsed = _splitterParentScreenRect.Right - CollapsedWidth - rightSplitter.Width - paddingRight; // snap to CollapsedWidth

					_splitterRightDragForm = new DragForm(ColorScheme);
					_splitterRightDragForm.Show();

					_splitterRightDragForm.Location = _splitterRightScreenLocation;
					_splitterRightDragForm.Size = rightSplitter.Size;
				}

				if (_splitterRightDragForm == null) return;
				// In the task planner the right pane has only two states: the ghost is placed
				// either at the expanded minimum or at the collapsed position, never in between.
				var newLeft = _splitterRightScreenLocation.X + e.X - _splitterInitialX;
				if (newLeft > _splitterRightExpandedMinimum)
				{
					// A collapsed pane expands once the ghost is dragged more than 20 pixels left
					// of the collapsed position; an expanded pane collapses once it passes a
					// quarter of the minimum width to the right, e.g. beyond 690 + 75 = 765.
					if (rightPanePanel.IsCollapsed)
					{
						if (newLeft < _splitterRightCollapsed - 20) newLeft = _splitterRightExpandedMinimum;
						else newLeft = _splitterRightCollapsed;
					}
					else
					{
						if (newLeft > _splitterRightExpandedMinimum + (RightPaneMinExpandedWidth / 4)) newLeft = _splitterRightCollapsed;
						else newLeft = _splitterRightExpandedMinimum;
					}
				}
				else
				{
					newLeft = _splitterRightExpandedMinimum;
				}
				_splitterRightDragForm.Left = newLeft;
			}
			else
			{
				// Outside the task planner the left splitter's limits are also captured, because
				// moving the right splitter can push the left one along.
				if (_splitterRightDragForm == null && Math.Abs(_splitterInitialX - e.X) > SystemInformation.DragSize.Width / 2)
				{
					_splitterLeftScreenLocation = mainPanel.PointToScreen(leftSplitter.Location);
					_splitterRightScreenLocation = mainPanel.PointToScreen(rightSplitter.Location);
					_splitterParentScreenRect = mainPanel.Parent.RectangleToScreen(mainPanel.ClientRectangle);
					_splitterLeftExpandedMinimum = _splitterParentScreenRect.Left + LeftPaneMinExpandedWidth + paddingLeft; // prohibit new width below LeftPaneMinExpandedWidth
					_splitterRightExpandedMinimum = _splitterParentScreenRect.Right - RightPaneMinExpandedWidth - paddingRight - rightSplitter.Width; // prohibit new width below RightPaneMinExpandedWidth
					_splitterLeftCollapsed = _splitterParentScreenRect.Left + CollapsedWidth + paddingLeft; // snap to CollapsedWidth
					_splitterRightCollapsed = _splitterParentScreenRect.Right - CollapsedWidth - rightSplitter.Width - paddingRight; // snap to CollapsedWidth

					_splitterRightDragForm = new DragForm(ColorScheme);
					_splitterRightDragForm.Show();

					_splitterRightDragForm.Location = _splitterRightScreenLocation;
					_splitterRightDragForm.Size = rightSplitter.Size;
				}

				if (_splitterRightDragForm == null) return;
				var newLeft = _splitterRightScreenLocation.X + e.X - _splitterInitialX;
				if (newLeft > _splitterRightExpandedMinimum)
				{
					// The right pane is collapsed, so it can only jump to its minimum width; the
					// center pane then decides where the right ghost lands.
					if (rightPanePanel.IsCollapsed) // right pane cannot be resized
					{
						if (newLeft < _splitterRightCollapsed - 20)
						{
							// With the center collapsed, a second ghost moves the left splitter so
							// that the center keeps CollapsedWidth beside the newly expanded right
							// pane.
							if (centerPanel.IsCollapsed)
							{
								if (_splitterLeftDragForm == null)
								{
									_splitterLeftDragForm = new DragForm(ColorScheme);
									_splitterLeftDragForm.Show();
									_splitterLeftDragForm.Location = _splitterLeftScreenLocation;
									_splitterLeftDragForm.Size = leftSplitter.Size;
								}
								_splitterLeftDragForm.Left = _splitterRightExpandedMinimum - CollapsedWidth - leftSplitter.Width;
								newLeft = _splitterRightExpandedMinimum;
							}
							else if (_splitterLeftScreenLocation.X + leftSplitter.Width + CenterPaneMinExpandedWidth > _splitterRightExpandedMinimum)
							{
								newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CollapsedWidth;
							}
							else
							{
								newLeft = _splitterRightExpandedMinimum;
							}
						}
						else
						{
							newLeft = _splitterRightCollapsed; // snap to CollapsedWidth
						}
					}
					else
					{
						// An expanded right pane collapses once the ghost passes half its minimum
						// width from the right edge; with the numbers above that is beyond 845.
						if (newLeft > _splitterParentScreenRect.Right - paddingRight - RightPaneMinExpandedWidth + (RightPaneMinExpandedWidth / 2)) // snap to CollapsedWidth
						{
							newLeft = _splitterRightCollapsed; // snap to CollapsedWidth
						}
						else
						{
							// Otherwise the pane is held at its minimum width, but it collapses
							// instead if that would leave the center narrower than
							// CenterPaneMinExpandedWidth.
							newLeft = _splitterParentScreenRect.Right - paddingRight - RightPaneMinExpandedWidth - rightSplitter.Width;
							if (newLeft < _splitterLeftScreenLocation.X + leftSplitter.Width + CenterPaneMinExpandedWidth)
							{
								newLeft = _splitterRightCollapsed; // snap to CollapsedWidth
							}
						}
					}

					// When a left ghost is present and the center would fall below its minimum,
					// the left ghost is moved so that the center keeps exactly CollapsedWidth.
					if (_splitterLeftDragForm != null)
					{
						var newLeftSplitterPosition = _splitterLeftDragForm.Left;
						if (newLeft - newLeftSplitterPosition - leftSplitter.Width < CenterPaneMinExpandedWidth)
						{
							newLeftSplitterPosition = newLeft - CollapsedWidth - leftSplitter.Width;
							_splitterLeftDragForm.Left = newLeftSplitterPosition; // snap to CollapsedWidth
						}
					}
				}
				else if (mainExplorerBar.NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed && newLeft < _splitterLeftScreenLocation.X + leftSplitter.Width + CollapsedWidth)
				{
					// On the first such move the left ghost is only created at its start position;
					// it begins to follow on the next move.
					if (_splitterLeftDragForm == null)
					{
						_splitterLeftDragForm = new DragForm(ColorScheme);
						_splitterLeftDragForm.Show();
						_splitterLeftDragForm.Location = _splitterLeftScreenLocation;
						_splitterLeftDragForm.Size = leftSplitter.Size;
					}
					else
					{
						// The left ghost trails the right one by the splitter width plus
						// CollapsedWidth; below the left pane's minimum it snaps to collapsed past
						// the half-minimum mark, otherwise to the minimum, and the right ghost is
						// recomputed from it.
						var newLeftSplitterPosition = newLeft - leftSplitter.Width - CollapsedWidth;

						if (newLeftSplitterPosition < _splitterLeftExpandedMinimum)
						{
							if (newLeftSplitterPosition < _splitterParentScreenRect.Left + paddingLeft + LeftPaneMinExpandedWidth - (LeftPaneMinExpandedWidth / 2))
							{
								newLeftSplitterPosition = _splitterLeftCollapsed;
							}
							else
							{
								newLeftSplitterPosition = _splitterParentScreenRect.Left + paddingLeft + LeftPaneMinExpandedWidth;
							}
							newLeft = newLeftSplitterPosition + leftSplitter.Width + CollapsedWidth;
						}
						_splitterLeftDragForm.Left = newLeftSplitterPosition;
					}
				}
				else if (_splitterLeftDragForm != null)
				{
					_splitterLeftDragForm.Close();
					_splitterLeftDragForm = null;
				}
				else if (_splitterLeftScreenLocation.X + leftSplitter.Width + CenterPaneMinExpandedWidth > newLeft)
				{
					if (centerPanel.IsCollapsed)
					{
						// A collapsed center expands to its minimum only after the ghost has moved
						// 40 pixels right of its start; if that leaves the right pane below its
						// minimum, the right pane collapses instead.
						if (newLeft > _splitterRightScreenLocation.X + 40) // snap new CenterPane width to CenterPaneMinExpandedWidth
						{
							newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CenterPaneMinExpandedWidth;

							if (newLeft > _splitterParentScreenRect.Right - paddingRight - RightPaneMinExpandedWidth - rightSplitter.Width)
							{
								newLeft = _splitterParentScreenRect.Right - paddingRight - CollapsedWidth - rightSplitter.Width;
							}
						}
						else
						{
							// snap back to CollapsedWidth
							newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CollapsedWidth;
						}
					}
					else
					{
						// An expanded center collapses below two thirds of its minimum, e.g. under
						// 200 pixels for a minimum of 300, and otherwise snaps to the minimum.
						if (newLeft < _splitterLeftScreenLocation.X + leftSplitter.Width + (CenterPaneMinExpandedWidth / 3) * 2) // snap new CenterPane width to CollapsedWidth
						{
							// snap to CollapsedWidth
							newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CollapsedWidth;
						}
						else
						{
							// snap to CenterPaneMinExpandedWidth
							newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CenterPaneMinExpandedWidth;
							if (newLeft > _splitterParentScreenRect.Right - paddingRight - RightPaneMinExpandedWidth - rightSplitter.Width)
							{
								newLeft = _splitterLeftScreenLocation.X + leftSplitter.Width + CollapsedWidth;
							}
						}
					}
				}

				_splitterRightDragForm.Left = newLeft;
			}

			// Without desktop composition the form is repainted after each ghost move.
			if (!Environment.IsAeroActive) Refresh();
		}

		private void rightSplitter_MouseUp(object sender, MouseEventArgs e)
		{
			// Returns when no ghost was created, so a plain click on the splitter changes nothing.
			if (_splitterRightDragForm == null) return;
			var paddingLeft = mainPanel.Padding.Left;
			var paddingRight = mainPanel.Padding.Right;
			// When neither ghost ended away from its start position, the ghosts are closed and the
			// layout is left as it was.
			if ((_splitterLeftDragForm == null || _splitterLeftDragForm.Location.X == _splitterLeftScreenLocation.X) && _splitterRightDragForm.Location.X == _splitterRightScreenLocation.X)
			{
				if (_splitterLeftDragForm != null)
				{
					_splitterLeftDragForm.Close();
					_splitterLeftDragForm = null;
				}

				_splitterRightDragForm.Close();
				_splitterRightDragForm = null;
			}
			else
			{
				// The right limits are recomputed from the current panel bounds so that the
				// equality test against the collapsed position below uses the same formula
				// MouseMove used.
				_splitterParentScreenRect = mainPanel.Parent.RectangleToScreen(mainPanel.ClientRectangle);
				_splitterRightExpandedMinimum = _splitterParentScreenRect.Right - RightPaneMinExpandedWidth - paddingRight - rightSplitter.Width; // prohibit new width below RightPaneMinExpandedWidth
				_splitterRightCollapsed = _splitterParentScreenRect.Right - CollapsedWidth - rightSplitter.Width - paddingRight; // snap to CollapsedWidth
				try
				{
					// Layout updates are suspended for the width changes; the finally block always
					// closes the ghosts and resumes updates, even if applying the layout throws.
					this.BeginUpdate();
					if (ActiveWorkspace == MainFormWorkspace.TaskPlanner)
					{
						// The task planner sets only the center width: the effective width minus
						// the explorer bar and either CollapsedWidth or the right pane's minimum
						// width.
						var effectiveWidth = GetEffectiveWidth();
						if (_splitterRightDragForm.Location.X == _splitterRightCollapsed)
						{
							// snap to CollapsedWidth
							centerPanel.Width = effectiveWidth - mainExplorerBar.Width - CollapsedWidth;
						}
						else
						{
							// snap to RightPaneMinExpandedWidth
							centerPanel.Width = effectiveWidth - mainExplorerBar.Width - RightPaneMinExpandedWidth;
						}
					}
					else
					{
						if (_splitterLeftDragForm != null && _splitterLeftDragForm.Location.X != _splitterLeftScreenLocation.X)
						{
							// The explorer bar takes its width from the left ghost's distance to
							// the padded left edge of the parent.
							mainExplorerBar.Width = _splitterLeftDragForm.Location.X - _splitterParentScreenRect.Left - paddingLeft;
						}

						if (_splitterRightDragForm.Location.X != _splitterRightScreenLocation.X)
						{
							// A ghost within CollapsedWidth plus 10 scaled pixels of the left
							// splitter's start collapses the center pane.
							if (_splitterRightDragForm.Location.X < _splitterLeftScreenLocation.X + CollapsedWidth + Control2.ScaleX(10))
							{
								// snap new CenterPane width to CollapsedWidth
								centerPanel.Width = CollapsedWidth;
							}
							else
							{
								// snap new CenterPane width to CenterPaneMinExpandedWidth
								centerPanel.Width = Math.Max(CenterPaneMinExpandedWidth, centerPanel.Parent.PointToClient(_splitterRightDragForm.Location).X - paddingLeft - mainExplorerBar.Width - leftSplitter.Width);
								// With the right pane collapsed and the left splitter not dragged,
								// the explorer bar absorbs whatever width the other panes and
								// splitters leave in mainPanel.
								if (rightPanePanel.IsCollapsed && _splitterLeftDragForm == null)
								{
									mainExplorerBar.Width = mainPanel.Width - paddingLeft - leftSplitter.Width - centerPanel.Width - rightSplitter.Width - CollapsedWidth - paddingRight;
								}
							}
						}
					}
					// The new widths are applied to the splitter layout first and then persisted.
					UpdateSplitterLayout();
					SaveSplitterSettings();
				}
				finally
				{
					if (_splitterLeftDragForm != null)
					{
						_splitterLeftDragForm.Close();
						_splitterLeftDragForm = null;
					}

					_splitterRightDragForm.Close();
					_splitterRightDragForm = null;
					this.EndUpdate();
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The pending flag is cleared first because RefreshContentPdfLinks returns early while it
		/// is set.
		/// </summary>
		private void RefreshContent()
		{
			_refreshContentPending = false;

			// Each editor either loads the reference's RTF with its complexity, source format and
			// the resolved edit permission, or is cleared when there is no RTF content.
			if (_activeReference.Abstract.TextRtf.HasRtfContent())
			{
				// The selection is read before SetRtf and restored after it, so the caret position
				// survives a reload of the same text.
				var selectionStart = abstractEditor.Editor.Selection.Start;
				var selectionLength = abstractEditor.Editor.Selection.Length;
				abstractEditor.SetRtf
				(
					rtf: _activeReference.Abstract.TextRtf,
					textComplexity: _activeReference.Abstract.TextComplexity,
					textSourceTextFormat: _activeReference.Abstract.TextSourceTextFormat,
					editMode: Project.DesktopProjectConfiguration.Permissions.PermissionResolved
				);
				abstractEditor.Editor.Select(selectionStart, selectionLength);
			}
			else
			{
				abstractEditor.SetText(string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
			}

			ratingEditor.Value = _activeReference.Rating;

			if (_activeReference.Evaluation.TextRtf.HasRtfContent())
			{
				var selectionStart = evaluationEditor.Editor.Selection.Start;
				var selectionLength = evaluationEditor.Editor.Selection.Length;
				evaluationEditor.SetRtf
				(
					rtf: _activeReference.Evaluation.TextRtf,
					textComplexity: _activeReference.Evaluation.TextComplexity,
					textSourceTextFormat: _activeReference.Evaluation.TextSourceTextFormat,
					editMode: Project.DesktopProjectConfiguration.Permissions.PermissionResolved
				);
				evaluationEditor.Editor.Select(selectionStart, selectionLength);
			}
			else
			{
				evaluationEditor.SetText(string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
			}

			if (_activeReference.TableOfContents.TextRtf.HasRtfContent())
			{
				var selectionStart = tableOfContentsEditor.Editor.Selection.Start;
				var selectionLength = tableOfContentsEditor.Editor.Selection.Length;
				tableOfContentsEditor.SetRtf
				(
					rtf: _activeReference.TableOfContents.TextRtf,
					textComplexity: _activeReference.TableOfContents.TextComplexity,
					textSourceTextFormat: _activeReference.TableOfContents.TextSourceTextFormat,
					editMode: Project.DesktopProjectConfiguration.Permissions.PermissionResolved
				);
				tableOfContentsEditor.Editor.Select(selectionStart, selectionLength);
			}
			else
			{
				tableOfContentsEditor.SetText(string.Empty, Project.DesktopProjectConfiguration.Permissions.PermissionResolved);
			}

			RefreshContentPdfLinks();
		}

		/// <summary>
		/// Shows each chain button only when the project has an entity link from the active
		/// reference whose Indication equals the given name exactly, case included; it does nothing
		/// while a content refresh is pending or the form is initializing.
		/// </summary>
		private void RefreshContentPdfLinks()
		{
			if (_refreshContentPending || _initializing)
				return;

			var hasLink = Project.EntityLinks.Where(entityLink => entityLink.Source == ActiveReference && entityLink.Indication.Equals("PdfAbstract", StringComparison.Ordinal)).Any();

			if (hasLink)
			{
				abstractChainButton.Visible = true;
				// The scaled bitmap is used only once the button has a window handle; before that
				// the raw resource image is assigned.
				abstractChainButton.Image = abstractChainButton.IsHandleCreated ? Shell.Properties.Resources.Chain.ScaleBitmap() : Shell.Properties.Resources.Chain;
			}
			else
			{
				abstractChainButton.Visible = false;
			}

			hasLink = Project.EntityLinks.Where(entityLink => entityLink.Source == ActiveReference && entityLink.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).Any();
			if (hasLink)
			{
				tableOfContentsChainButton.Visible = true;
				tableOfContentsChainButton.Image = tableOfContentsChainButton.IsHandleCreated ? Shell.Properties.Resources.Chain.ScaleBitmap() : Shell.Properties.Resources.Chain;
			}
			else
			{
				tableOfContentsChainButton.Visible = false;
			}
		}

		
		/// <summary>
		/// The previous cursor is restored in finally, so a failed link action never leaves the
		/// wait cursor on screen.
		/// </summary>
		private async void abstractChainButton_Click(object sender, EventArgs e)
		{
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				await CreateOrShowPdfLinkAsync(ActiveReference.Abstract, false, MainFormReferencesTabPage.Content);
			}
			finally
			{
				Cursor = cursor;
			}
		}

		/// <summary>
		/// Marks the abstract as changed so that the next Validating writes it back.
		/// </summary>
		private void abstractEditor_Modified(object Sender)
		{
			_abstractEditorModified = true;
		}
		private void abstractEditor_Enter(object sender, System.EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.Abstract);
		}

		/// <summary>
		/// RTF is written back only after a change, so moving focus through the editor without
		/// typing leaves the reference untouched; the flag is cleared before the write.
		/// </summary>
		private void abstractEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!_abstractEditorModified) return;
			_abstractEditorModified = false;
			ActiveReference.Abstract.TextRtf = abstractEditor.Editor.Rtf;
		}

		private void abstractLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditAbstract();
		}

		private void evaluationEditor_Enter(object sender, System.EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.Evaluation);
		}

		private void evaluationEditor_Modified(object Sender)
		{
			_evaluationEditorModified = true;
		}

		private void evaluationEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!_evaluationEditorModified) return;
			_evaluationEditorModified = false;
			_activeReference.Evaluation.TextRtf = evaluationEditor.Editor.Rtf;
		}

		private void evaluationLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditEvaluation();
		}

		/// <summary>
		/// The rating is written to the reference on every change, without waiting for validation.
		/// </summary>
		private void ratingEditor_ValueChanged(object sender, EventArgs e)
		{
			_activeReference.Rating = ratingEditor.Value;
		}

		/// <summary>
		/// Works like the abstract chain button, but for the table of contents.
		/// </summary>
		private async void tableOfContentsChainButton_Click(object sender, EventArgs e)
		{
			var cursor = Cursor;
			try
			{
				Cursor = Cursors.WaitCursor;
				await CreateOrShowPdfLinkAsync(ActiveReference.TableOfContents, false, MainFormReferencesTabPage.Content);
			}
			finally
			{
				Cursor = cursor;
			}
		}

		private void tableOfContentsEditor_Modified(object sender)
		{
			_tableOfContentsEditorModified = true;
		}
		private void tableOfContentsEditor_Enter(object sender, System.EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.TableOfContents);
		}

		/// <summary>
		/// Uses the same flag pattern as the abstract editor: the RTF is written back only after a
		/// change.
		/// </summary>
		private void tableOfContentsEditor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!_tableOfContentsEditorModified) return;
			_tableOfContentsEditorModified = false;
			ActiveReference.TableOfContents.TextRtf = tableOfContentsEditor.Editor.Rtf;
		}

		private void tableOfContentsLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			EditTableOfContents();
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Chart list tools suspend their updates around the chart refresh. Because the method is
		/// async void, the caller goes on at the first await, and the base call runs only after the
		/// chart update has finished.
		/// </summary>
		protected override async void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
		{
			if (e.Tool is ListTool listTool)
			{
				switch (listTool.Key)
				{
					case CommandIdentifier.CurrentCollectionPieChart:
						listTool.BeginUpdate();
						await UpdateChartAsync(MainFormTableVisualizationControlPageID.CurrentCollectionPieChart);
						listTool.EndUpdate();
						break;
					case CommandIdentifier.CurrentCollectionBarChart:
						listTool.BeginUpdate();
						await UpdateChartAsync(MainFormTableVisualizationControlPageID.CurrentCollectionBarChart);
						listTool.EndUpdate();
						break;
					case CommandIdentifier.ReferenceCitationsPieChart:
						listTool.BeginUpdate();
						await UpdateChartAsync(MainFormTableVisualizationControlPageID.ReferenceCitationsPieChart);
						listTool.EndUpdate();
						break;
					case CommandIdentifier.ReferenceCitationsBarChart:
						listTool.BeginUpdate();
						await UpdateChartAsync(MainFormTableVisualizationControlPageID.ReferenceCitationsBarChart);
						listTool.EndUpdate();
						break;
					case CommandIdentifier.ReferenceCitationsTreeChart:
						listTool.BeginUpdate();
						await UpdateChartAsync(MainFormTableVisualizationControlPageID.ReferenceCitationsTreeChart);
						listTool.EndUpdate();
						break;
				}
			}

			base.OnBeforeToolDropDown(e);
		}

		/// <summary>
		/// All shortcuts are cancelled while the chat is open. The early returns below skip the
		/// base call, while every other path reaches it.
		/// </summary>
		protected override void OnBeforeShortcutKeyProcessed(BeforeShortcutKeyProcessedEventArgs e)
		{
			if (ProjectShell.IsChatOpen)
			{
				e.Cancel = true;
				return;
			}

			switch (e.Tool.Key)
			{
				case "Delete":
					// Delete is handled only for the main and knowledge-organizer group toolbars;
					// in the cases below it is cancelled so the key goes to the focused control
					// instead.
					if (e.Tool.ToolbarsManager != MainTBM && e.Tool.ToolbarsManager != KnowledgeOrganizerGroupsTBM)
					{
						e.Cancel = true;
						return;
					}
					else
					{
						var activeTextEditor = this.GetActiveControlResolved() as ITextEditor;
						if (activeTextEditor != null)
						{
							e.Cancel = true;
							return;
						}

						// In the preview, Delete applies only to knowledge items and reference
						// quotations.
						if (PreviewControl.ContainsFocus)
						{
							switch (PreviewControl.ActivePreviewType)
							{
								case PreviewType.KnowledgeItems:
								case PreviewType.ReferenceQuotations:
									break;
								default:
									e.Cancel = true;
									return;
							}
						}

						if (Form.ActiveForm?.Name == "ModificationInfoForm")
						{
							e.Cancel = true;
							return;
						}

						if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && referenceEditorCategoriesEditor.ContainsFocus && referenceEditorCategoriesEditor.IsEditingLabel)
						{
							e.Cancel = true;
							return;
						}

						if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer && knowledgeOrganizerCategoriesEditor.ContainsFocus && knowledgeOrganizerCategoriesEditor.IsEditingLabel)
						{
							e.Cancel = true;
							return;
						}

						// A task planner cell that is being edited keeps Delete for its own text.
						if (ActiveWorkspace == MainFormWorkspace.TaskPlanner && taskPlannerGrid.ContainsFocus && taskPlannerGrid.ActiveCell != null && taskPlannerGrid.ActiveCell.IsInEditMode)
						{
							e.Cancel = true;
							return;
						}

						break;
					}
				case "EditItem":
					// The tool's Tag is set to mark this shortcut press and keeps that value after
					// this method returns.
					e.Tool.Tag = "EditItemShortcutKey";
					break;
				// These keys pass unchanged to the command-enabled check below.
				case "Copy":
				case "Cut":
				case "Paste":
				case "OpenAssignedReference":
				case "OpenAssignedReferenceInNewWindow":
				case "SelectAll":
					break;
				case "ShowFieldEditorDialog":
					// Commit pending changes to the current entity before opening the field editor dialog.
					Validate(true);
					break;
			}

			try
			{
				// Keys that name a MainFormCommand are cancelled when that command is disabled;
				// any exception from parsing or the check is ignored, so the shortcut then goes
				// ahead unchanged.
				if (StringUtility.TryParseEnum(e.Tool.Key, out MainFormCommand command, false))
				{
					e.Cancel = !IsCommandEnabled(command);
				}
			}
			catch (Exception)
			{
			}
			base.OnBeforeShortcutKeyProcessed(e);
		}
		#endregion
	}
}
