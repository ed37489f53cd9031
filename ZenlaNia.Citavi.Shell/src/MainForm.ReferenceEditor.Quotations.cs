using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ISupportReferenceSelection
	{
		#region Properties

		/// <summary>
		/// Gets the <see cref="KnowledgeItemFilter"/> that is used to filter the visible quotations.
		/// </summary>
		/// <value>The quotation filter.</value>

		public KnowledgeItemFilterSet ReferenceEditorQuotationsFilterSet
		{
			get
			{
				return _referenceEditorQuotationsFilterSet;
			}
			set
			{
				// Null is ignored, and setting the same instance again is a no-op. Otherwise the
				// old set is unobserved before the swap and the new one observed after it, so only
				// one set is ever observed. A synthetic Reset then re-applies filtering for the
				// new set.
				if(value != null && value != _referenceEditorQuotationsFilterSet)
				{
					ObserveReferenceEditorQuotationsFilterSet(false);
					_referenceEditorQuotationsFilterSet = value;
					ObserveReferenceEditorQuotationsFilterSet(true);
					referenceEditorQuotationsFilters_CollectionChanged(this, CollectionChangedEventArgs<KnowledgeItemFilter>.Reset());
				}
			}
		}
	#endregion

		#region Methods

		/// <summary>
		/// Shows the PDF link of a knowledge item, or creates one from the current PDF selection if
		/// none exists. Returns the form that shows it, this form after an attempt to create a
		/// link, or null when the PDF viewer is not ready.
		/// </summary>
		internal async Task<MainForm> CreateOrShowPdfLinkAsync(KnowledgeItem knowledgeItem, bool ensureVisibleAndSelect = false, MainFormReferencesTabPage activeReferenceEditorTabPage = MainFormReferencesTabPage.Quotations)
		{
			// Items without a reference cannot be linked to a PDF, so this throws instead of
			// returning.
			if (knowledgeItem.Reference == null)
			{
				throw new ApplicationException("Cannot link a thought knowledgeitem to a PDF selection");
			}

			// check whether PDF link already exists (no matter of the type of the linked item)
			EntityLink existingEntityLink;
			// Abstracts and tables of contents are linked from the reference with their own
			// indication. Quotations are linked from the item itself. Only the first matching link
			// is used.
			switch (knowledgeItem.MirrorsReferencePropertyId)
			{
				case ReferencePropertyId.Abstract: //knowledgeItem is an abstract
					existingEntityLink = Project.EntityLinks.Where(entityLink => entityLink.Source == knowledgeItem.Reference && entityLink.Indication.Equals("PdfAbstract", StringComparison.Ordinal)).FirstOrDefault();
					break;
				case ReferencePropertyId.TableOfContents: //knowledgeItem is a TOC
					existingEntityLink = Project.EntityLinks.Where(entityLink => entityLink.Source == knowledgeItem.Reference && entityLink.Indication.Equals("PdfTableOfContents", StringComparison.Ordinal)).FirstOrDefault();
					break;
				default: //knowledgeItem is a quotation
					existingEntityLink = Project.EntityLinks.Where(entityLink => entityLink.Source == knowledgeItem && entityLink.Indication.Equals("PdfKnowledgeItem", StringComparison.Ordinal)).FirstOrDefault();
					break;
			}

			if (existingEntityLink != null) //PDF link exists already --> show it
			{
				MainForm resultMainForm = null;

				//Check for active full screen form with selection (don't care about Ctrl or the state of the object panel)
				if (existingEntityLink.Target is Annotation existingAnnotation)
				{
					// A visible full-screen preview already showing the annotation's location is
					// reused before any new window is opened.
					var activeFullScreenForm = ProjectShell._previewFullScreenForms.Where(item => item.Visible && item.PreviewControl.ActiveLocation == existingAnnotation.Location).FirstOrDefault();

					if (activeFullScreenForm != null)
					{
						//If the active full screen form is minimized, then maximize it
						if (activeFullScreenForm.WindowState == FormWindowState.Minimized)
						{
							activeFullScreenForm.WindowState = FormWindowState.Maximized;
						}

						//Set as result
						resultMainForm = activeFullScreenForm;
					}
				}

				//If the object panel is collapsed or Ctrl is pressed, then show the new full screen form
				if (resultMainForm == null && (IsRightPaneCollapsed || (ModifierKeys & Keys.Control) == Keys.Control))
				{
					//Show PDF in new full screen view if no Shift is pressed; don't ensure switch to Preview tab
					if (existingEntityLink.Target is Annotation annotation)
					{
						// Holding Shift opens a separate window instead of reusing one.
						var options = new PreviewFullScreenOptions() { NewWindow = (Control.ModifierKeys & Keys.Shift) == Keys.Shift };
						resultMainForm = ProjectShell.ShowPreviewFullScreenForm(annotation.Location, null, options);
					}
				}

				//Fallback: Display in main form and exit
				if (resultMainForm == null)
				{
					resultMainForm = this;

					// Image quotations skip switching tabs and selecting in the list.
					if (knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
					{
						//Set MainForm UI properties
						SetUIProperties(MainFormWorkspace.ReferenceEditor, RightPaneTab.Preview, knowledgeItem.Reference, activeReferenceEditorTabPage);
					}

					//Ensure update UI (important for SelectKnowledgeItemInListView)
					Application.DoEvents();

					//PDF
					await resultMainForm.PreviewControl.ShowPdfLinkAsync(resultMainForm, knowledgeItem);

					//Ensure Selection in list view
					if (ensureVisibleAndSelect && knowledgeItem.KnowledgeItemType != KnowledgeItemType.File)
					{
						//Select and Activate
						if (quotationSmartRepeater.DataSource.Contains(knowledgeItem))
						{
							SelectKnowledgeItemInListView(knowledgeItem);
						}
						else
						{
							ProjectShell.ShowCitaviEntity(knowledgeItem);
						}
					}
				}
				else
				{
					await resultMainForm.PreviewControl.ShowPdfLinkAsync(resultMainForm, knowledgeItem);
				}

				return resultMainForm;
			}
			else //PDF link doesn't exist yet --> create it
			{
				//Check whether new knowledgeitemlink can be created and create it
				if (_previewControl != null && _previewControl.IsPdfWpfViewerInitialized && ActiveRightPaneTab == RightPaneTab.Preview && PreviewControl.ActivePreviewType == Shell.Controls.Preview.PreviewType.Pdf)
				{
					var selectedContentType = PreviewControl.PdfViewControl.GetSelectedContentType();
					switch (selectedContentType)
					{
						case Citavi.Controls.Wpf.ContentType.None:
							// With nothing selected, only text and direct-citation items get a
							// link, and ink items get a message. Other types are ignored silently.
							switch (knowledgeItem.KnowledgeItemType)
							{
								case KnowledgeItemType.Text:
								case KnowledgeItemType.Subheading:
									PreviewControl.CreateKnowledgeItemPdfLink(knowledgeItem, selectedContentType);
									break;
								case KnowledgeItemType.File:
									MessageBox.Show(this, Resources.Strings.SelectionUnsupportedForPdfLinking, ProductName);
									break;
							}
							break;

						case Citavi.Controls.Wpf.ContentType.Image:
							switch (knowledgeItem.KnowledgeItemType)
							{
								case KnowledgeItemType.Text:
								case KnowledgeItemType.File:
									PreviewControl.CreateKnowledgeItemPdfLink(knowledgeItem, selectedContentType);
									break;
								case KnowledgeItemType.Subheading:
									// An image selection is accepted for a direct citation only
									// when it is the reference's abstract or table of contents.
									if (knowledgeItem == knowledgeItem.Reference.Abstract || knowledgeItem == knowledgeItem.Reference.TableOfContents)
									{
										PreviewControl.CreateKnowledgeItemPdfLink(knowledgeItem, selectedContentType);
									}
									else
									{
										MessageBox.Show(this, Resources.Strings.ImageSelectionNotSupportedForItem, ProductName);
									}
									break;
								default:
									MessageBox.Show(this, Resources.Strings.ImageSelectionNotSupportedForItem, ProductName);
									break;
							}
							break;
						case Citavi.Controls.Wpf.ContentType.Object:
							switch (knowledgeItem.KnowledgeItemType)
							{
								case KnowledgeItemType.Text:
								case KnowledgeItemType.File:
									MessageBox.Show(this, Resources.Strings.SelectSingleValueForPdfLink, ProductName);
									break;
							}
							break;
						case Citavi.Controls.Wpf.ContentType.Unknown:
							MessageBox.Show(this, Resources.Strings.NoSelectionFoundInPdfControl, ProductName);
							break;
						case Citavi.Controls.Wpf.ContentType.Text:
						case Citavi.Controls.Wpf.ContentType.TextOrImage:
							switch (knowledgeItem.KnowledgeItemType)
							{
								case KnowledgeItemType.Text:
								case KnowledgeItemType.Subheading:
									PreviewControl.CreateKnowledgeItemPdfLink(knowledgeItem, selectedContentType);
									break;
								default:
									MessageBox.Show(this, Resources.Strings.SelectionUnsupportedForPdfLinking, ProductName);
									break;
							}
							break;
					}
					// This form is returned even when a message refused the link, so callers
					// cannot use the return value to tell whether a link was created.
					return this;
				}
				else
				{
					MessageBox.Show(this, Resources.Strings.ControlNotActivateForPdfLinking, ProductName);
					return null;
				}
			}
		}

		/// <summary>
		/// Gets the selected quotations.
		/// </summary>
		/// <returns>List&lt;KnowledgeItem&gt;.</returns>
		public List<KnowledgeItem> GetSelectedQuotations()
		{
			// A null selection becomes an empty list, so callers never receive null.
			return quotationSmartRepeater.SelectedItems == null ? new List<KnowledgeItem>() : quotationSmartRepeater.SelectedItems.ToList();
		}

		/// <summary>
		/// Determines whether the specified event arguments are a valid drag.
		/// </summary>
		/// <param name="e">The <see cref="DragItemsEventArgs{KnowledgeItem}"/> instance containing the event data.</param>
		/// <returns><c>true</c> if the specified event contains a valid drag; otherwise, <c>false</c>.</returns>
		private bool IsValidDrag(DragItemsEventArgs<KnowledgeItem> e)
		{
			// Reordering is allowed only in read-write projects.
			if (!(Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite)) return false;

			if (!e.AllowedEffect.HasFlag(DragDropEffects.Move)
			    || !e.Data.GetDataPresent(quotationSmartRepeater.SelectedItems.GetType())) return false;

			var listItem = quotationSmartRepeater.ActiveListItem;
			// Only a drag of the repeater's own current selection is accepted, checked by
			// reference equality, and it must contain the active item. Dropping right next to the
			// active item is rejected, because it would not move anything.
			if (!(e.Data.GetData(quotationSmartRepeater.SelectedItems.GetType()) is IList<KnowledgeItem> dragItems) ||
			    !dragItems.Any()                       ||
			    dragItems                != quotationSmartRepeater.SelectedItems ||
			    listItem                 == null        ||
			    !dragItems.Contains(listItem) ||
			    e.ItemAfter == listItem ||
			    e.ItemBefore == listItem) return false;

			var startPageCount  = dragItems.Select(item => item.PageRange.StartPage).Distinct();
			var numberingType   = dragItems.Select(item => item.PageRange.NumberingType).Distinct();
			var numeralSystem   = dragItems.Select(item => item.PageRange.NumeralSystem).Distinct();

			// No mixed page numbers, numbering types and numeral system possible
			var checkSameNumerals = startPageCount.Count() == 1 && numberingType.Count() == 1 && numeralSystem.Count() == 1;
			if (!checkSameNumerals) return false;

			// The drop is valid only if a neighbour at the drop point has the same start page,
			// numbering type and numeral system. This keeps moves within one page's group.
			var checkPrevious = e.ItemBefore != null && e.ItemBefore.PageRange.StartPage.Equals(startPageCount.First()) && e.ItemBefore.PageRange.NumberingType == numberingType.First() && e.ItemBefore.PageRange.NumeralSystem == numeralSystem.First();
			var checkAfter = e.ItemAfter != null && e.ItemAfter.PageRange.StartPage.Equals(startPageCount.First()) && e.ItemAfter.PageRange.NumberingType == numberingType.First() && e.ItemAfter.PageRange.NumeralSystem == numeralSystem.First();

			// Check previous or next item
			return checkPrevious || checkAfter;
		}

		/// <summary>
		/// Refreshes the quick tools of the reference editor.
		/// </summary>
		internal void RefreshReferenceEditorQuotationsTBMQuickTools()
		{
			try
			{
				// Events are switched off and updates batched while the tools are rebuilt. The
				// finally block always turns them back on, even if the rebuild throws.
				ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = false;
				ReferenceEditorQuotationsTBM.BeginUpdate();

				UltraToolbar toolBar = ReferenceEditorQuotationsTBM.Toolbars["Standard"];

				// Remove old buttons
				foreach (var tool in ((PopupMenuTool)toolBar.Tools["NewQuotationMenu"]).Tools)
				{
					if (toolBar.Tools.Exists(tool.Key))
						toolBar.Tools.Remove(tool);
				}

				// Add new buttons at the right place
				int index = 1;
				foreach (var key in Program.Settings.MainForm.ReferenceEditorQuotationsTBMQuickTools)
				{
					// Ignore keys that are not part of the quotation menu
					if (!((PopupMenuTool)toolBar.Tools["NewQuotationMenu"]).Tools.Exists(key))
						continue;

					toolBar.Tools.InsertTool(index, key);
					index++;
				}
			}
			finally
			{
				ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = true;
				ReferenceEditorQuotationsTBM.EndUpdate();
			}
		}

		/// <summary>
		/// Refreshes the list of quotations.
		/// </summary>
		internal void RefreshQuotations()
		{
			_refreshQuotationsPending = false;
			// The previous filtered wrapper releases its events before it is replaced, so stale
			// views stop listening to the quotations.
			if (_quotationDataSourceIsFiltered)
			{
				quotationSmartRepeater.DataSource.ReleaseEvents();
			}
			quotationSmartRepeater.DataSource = QuotationFilter == null ? _activeReference.QuotationsFiltered : _activeReference.QuotationsFiltered.AsFiltered(QuotationFilter);
			_quotationDataSourceIsFiltered    = QuotationFilter != null;
		}

		internal void SelectKnowledgeItemInListView(KnowledgeItem knowledgeItem)
		{
			switch (knowledgeItem.MirrorsReferencePropertyId)
			{
				case ReferencePropertyId.None:
					ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Quotations;
					quotationSmartRepeater.SelectAndActivate(knowledgeItem, true);
					break;
				case ReferencePropertyId.Abstract:
					ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Content;
					abstractEditor.Focus();
					break;
				case ReferencePropertyId.TableOfContents:
					ActiveReferenceEditorTabPage = MainFormReferencesTabPage.Content;
					tableOfContentsEditor.Focus();
					break;
			}  
		}

		#endregion

		#region Events

		/// <summary>
		/// Handles the DragItems event of the quotationSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Controls.SmartRepeaters.DragItemsEventArgs{KnowledgeItem}"/> instance containing the event data.</param>
		private void quotationSmartRepeater_DragItems(object sender, Controls.SmartRepeaters.DragItemsEventArgs<KnowledgeItem> e)
		{
			e.Effect = IsValidDrag(e) ? DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Handles the DragDropItems event of the quotationSmartRepeater control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Controls.SmartRepeaters.DragItemsEventArgs{KnowledgeItem}"/> instance containing the event data.</param>
		private void quotationSmartRepeater_DragDropItems(object sender, Controls.SmartRepeaters.DragItemsEventArgs<KnowledgeItem> e)
		{
			if (!IsValidDrag(e)) return;
			// The validity check runs again at drop time, because the state may have changed since
			// the drag-over check. The active item is then re-selected so the list follows the
			// moved block.
			_activeReference.Quotations.MoveRange(quotationSmartRepeater.SelectedItems, e.ItemBefore);
			quotationSmartRepeater.SelectAndActivate(quotationSmartRepeater.ActiveListItem);
		}

		#endregion
	}
}
