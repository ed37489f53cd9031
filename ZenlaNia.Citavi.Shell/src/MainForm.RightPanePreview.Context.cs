/*
 * Keeps the right-pane preview toolbar in step with the active workspace and preview, and sends
 * requests to show a location's preview into the reference editor or AI assistant workspace. The
 * two show methods switch workspace, pane and tab, then either show the location at once or store
 * it in _tempDefaultLocation and _tempPreviewBehaviour before changing the active reference or
 * list selection. The preview control's change handlers call RefreshRightPanePreviewTools, which
 * sets visibility and captions of the ShowPreview, PreviewInfoLabel, PreviewInfo and Spacer tools
 * inside one toolbar update batch. The groups and keywords editors are refilled only while their
 * pending flags are set, and each flag is cleared after its refill.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.ApplicationInsights;
using Microsoft.WindowsAPICodePack.Shell;

namespace ZenlaNia.Citavi.Shell
{
	#region Partial Class MainForm
	public partial class MainForm
	{
		#region Methods

		#region User Interface

		#region Right pane

		#region Preview Tools

		/// <summary>
		/// Rebuilds the preview toolbar from the active workspace, the right-pane tab, the active
		/// reference and the preview type; every workspace branch decides Spacer and info-tool
		/// visibility on its own.
		/// </summary>
		private void RefreshRightPanePreviewTools()
		{
			if (_previewControl is null)
				return;

			// Remembers whether a batch update is already open, so a nested call neither opens a
			// second batch nor ends the caller's batch in the finally block.
			var isUpdating = RightPaneTBM.IsUpdating;

			try
			{
				if (!isUpdating)
					RightPaneTBM.BeginUpdate();

				// The cast requires the ShowPreview tool to be a PopupMenuTool; a missing key or
				// another tool type throws, and the finally block still closes the batch.
				var showPreviewPopupMenuTool = (PopupMenuTool)RightPaneTBM.Tools["ShowPreview"];

				switch (ActiveWorkspace)
				{
					case MainFormWorkspace.ReferenceEditor:
						showPreviewPopupMenuTool.SharedProps.Visible = true;
						showPreviewPopupMenuTool.DropDownArrowStyle = DropDownArrowStyle.Default;

						if (ActiveRightPaneTab == RightPaneTab.Preview && ActiveReference != null)
						{
							// Counts only locations of type ElectronicAddress; for example, a
							// reference with two electronic addresses and one other location
							// formats the caption with 2.
							showPreviewPopupMenuTool.SharedProps.Caption = StringUtility.FormatSmart(Resources.Tools.MainForm_ShowPreviewNumberOfFiles, ActiveReference.Locations.Where(location => location.LocationType == LocationType.ElectronicAddress).Count());

							// The five reference-level preview types each hide the label, show the
							// PreviewInfo text box with a fixed text and hide the spacer; any
							// other type goes to default, which depends on the active location.
							switch (PreviewControl.ActivePreviewType)
							{
								case PreviewType.ReferenceContent:
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).Text = Resources.Tools.MainForm_PreviewShowContent;
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = false;
									break;
								case PreviewType.ReferenceCover:
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).Text = Resources.Tools.MainForm_PreviewShowCover;
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = false;
									break;
								case PreviewType.ReferenceAffiliation:
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).Text = Resources.Tools.MainForm_PreviewShowAffiliation;
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = false;
									break;
								case PreviewType.ReferenceNotes:
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).Text = Resources.Tools.MainForm_PreviewShowNotes;
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = false;
									break;
								case PreviewType.ReferenceQuotations:
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).Text = Resources.Tools.MainForm_PreviewShowQuotations;
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = false;
									break;
								default:
									// With no active location, both info tools are hidden and the
									// spacer takes their place.
									if (PreviewControl.ActiveLocation is null)
									{
										RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
										RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
										RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
									}
									else
									{
										var uri = PreviewControl.ActiveUri;

										if (uri is null)
										{
											// With a location but no URI, the label caption is
											// blanked while its visibility stays as an earlier
											// refresh left it.
											RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Caption = string.Empty;
											RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
										}
										else
										{
											RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
											RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = true;
											((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).SharedProps.Visible = false;

											if (PreviewFileCache.IsCacheFile(uri))
												uri = PreviewFileCache.TranslateToSource(uri);

											uri = UriUtility.RemoveReferrers(uri);

											// Brings the locations list into line with the
											// preview; comparing first avoids reselecting an item
											// that is already active.
											if (PreviewControl.ActiveLocation != uriLocationsSmartRepeater.ActiveListItem)
												uriLocationsSmartRepeater.SelectAndActivate(PreviewControl.ActiveLocation);

											// The label shows the location's address cast to
											// string.
											RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Caption = (string)PreviewControl.ActiveLocation.Address;
										}
									}
									break;
							}
						}
						else
						{
							// Outside the preview tab, or with no active reference, the popup
							// shows the plain caption and both info tools are hidden.
							showPreviewPopupMenuTool.SharedProps.Caption = Resources.Tools.MainForm_ShowPreview;
							RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
							RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
							RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
						}

						break;
					case MainFormWorkspace.KnowledgeOrganizer:
						showPreviewPopupMenuTool.SharedProps.Visible = true;
						// Only the knowledge organizer uses the segmented drop-down arrow; the
						// reference editor and AI paper search use the default style.
						showPreviewPopupMenuTool.DropDownArrowStyle = DropDownArrowStyle.Segmented;
						showPreviewPopupMenuTool.SharedProps.Caption = Resources.Tools.MainForm_ShowPreview;
						RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
						RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
						break;
					case MainFormWorkspace.TaskPlanner:
						showPreviewPopupMenuTool.SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
						RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
						break;
					case MainFormWorkspace.AiAssistant:
					{
						// Starts from everything hidden; the block below may show ShowPreview
						// again and fill the label.
						showPreviewPopupMenuTool.SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
						RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;

						// Entered when the preview tab is active or an AI reference exists, even
						// while another tab is active.
						if (ActiveRightPaneTab == RightPaneTab.Preview || ActiveAIReference != null)
						{
							if (ActiveAIReference != null)
							{
								RightPaneTBM.Tools["ShowPreview"].SharedProps.Visible = true;
								// The file count in the caption is fixed at 1 here, unlike the
								// location count used in the reference editor.
								showPreviewPopupMenuTool.SharedProps.Caption = StringUtility.FormatSmart(Resources.Tools.MainForm_ShowPreviewNumberOfFiles, 1);
							}

							if (PreviewControl.ActiveLocation is null)
							{
								RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
								RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
								RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
							}
							else
							{
								var activeUri = PreviewControl.ActiveUri;

								if (activeUri is null)
								{
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Caption = string.Empty;
									RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
								}
								else
								{
									RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = true;
									((TextBoxTool)RightPaneTBM.Toolbars["Standard"].Tools["PreviewInfo"]).SharedProps.Visible = false;

									if (PreviewFileCache.IsCacheFile(activeUri))
										activeUri = PreviewFileCache.TranslateToSource(activeUri);

									activeUri = UriUtility.RemoveReferrers(activeUri);

									RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Caption = (string)PreviewControl.ActiveLocation.Address;
								}
							}
						}

						break;
					}
					case MainFormWorkspace.AiPaperSearch:
					{
						// ShowPreview is visible only while paper search has an active reference;
						// its caption then depends on whether the preview type is
						// ReferenceContent.
						var hasActiveReference = _aiPaperSearchActiveReference != null;

						showPreviewPopupMenuTool.SharedProps.Visible = hasActiveReference;
						showPreviewPopupMenuTool.DropDownArrowStyle = DropDownArrowStyle.Default;

						if (hasActiveReference)
						{
							showPreviewPopupMenuTool.SharedProps.Caption = PreviewControl.ActivePreviewType == PreviewType.ReferenceContent
								? Resources.Tools.MainForm_PreviewShowContent
								: Resources.Tools.MainForm_ShowPreview;
						}

						RightPaneTBM.Tools["PreviewInfoLabel"].SharedProps.Visible = false;
						RightPaneTBM.Tools["PreviewInfo"].SharedProps.Visible = false;
						RightPaneTBM.Tools["Spacer"].SharedProps.Visible = true;
						break;
					}
				}
			}
			finally
			{
				// Closes only the batch this call opened.
				if (!isUpdating)
					RightPaneTBM.EndUpdate();
			}
		}
		#endregion

		#endregion

		#region Reference editor

		/// <summary>
		/// Opens the preview of a location in the reference editor, ending in one of three ways:
		/// showing it directly, selecting it in the locations list, or making its reference active.
		/// </summary>
		public void ShowLocationPreview(Location location, PreviewBehaviour previewBehaviour)
		{
			if (location is null || location.Reference is null)
				return;

			if (location.Reference == ActiveReference)
			{
				// A location of the active reference that is missing from the locations list
				// returns before any workspace, pane or setting changes.
				if (!uriLocationsSmartRepeater.DataSource.Contains(location))
					return;
			}

			ActiveWorkspace = MainFormWorkspace.ReferenceEditor;
			IsRightPaneCollapsed = false;
			ActiveRightPaneTab = RightPaneTab.Preview;
			// Persists that the reference editor preview shows a location.
			Program.Settings.MainForm.ReferenceEditorActivePreviewContentType = ReferenceEditorPreviewContentType.Location;

			if (location.Reference == ActiveReference)
			{
				if (location == uriLocationsSmartRepeater.ActiveListItem)
				{
					// The location is already the list's active item, so the preview control shows
					// it straight away.
					PreviewControl.ShowLocationPreview(location, previewBehaviour, true);
				}
				else
				{
					// The request is stored before the selection changes, so the fields already
					// hold it while the list activates the item; false is passed as the second
					// argument.
					_tempDefaultLocation = location;
					_tempPreviewBehaviour = previewBehaviour;
					uriLocationsSmartRepeater.SelectAndActivate(location, false);
				}
			}
			else
			{
				// The fields are written before the assignment, so they already hold this request
				// when the ActiveReference setter runs.
				_tempDefaultLocation = location;
				_tempPreviewBehaviour = previewBehaviour;
				ActiveReference = location.Reference;
			}
		}

		/// <summary>
		/// Shows the preview for a location inside the AI Assistant workspace.
		/// </summary>
		public void ShowLocationAIPreview(Location location, PreviewBehaviour previewBehaviour)
		{
			if (location is null || location.Reference is null)
				return;

			// Same workspace, pane and setting changes as ShowLocationPreview, but there is no
			// list membership check.
			ActiveWorkspace = MainFormWorkspace.AiAssistant;
			IsRightPaneCollapsed = false;
			ActiveRightPaneTab = RightPaneTab.Preview;
			Program.Settings.MainForm.ReferenceEditorActivePreviewContentType = ReferenceEditorPreviewContentType.Location;

			if (!location.Reference.IsBound && location.Address != null)
			{
				// Unbound reference: clear the preview and, if a valid original URL is known,
				// point the address at it as a remote link.
				PreviewControl.ShowNoPreview();

				// The address is rewritten only when a stored URL exists and parses as an absolute
				// URI; a relative string such as "docs/a.pdf" fails TryCreate and leaves the
				// address unchanged.
				if (_aiReferenceOriginalUrls.TryGetValue(location.Reference, out var originalUrl)
					&& Uri.TryCreate(originalUrl, UriKind.Absolute, out _))
				{
					location.Address.SetUriStringInternal(originalUrl);
					location.Address.SetLinkedResourceTypeInternal(LinkedResourceType.RemoteUri);
				}
			}

			if (location.Reference == ActiveReference)
			{
				// The active reference is shown directly; any other reference is stored and made
				// active, in the same order as ShowLocationPreview.
				PreviewControl.ShowLocationPreview(location, previewBehaviour, true);
			}
			else
			{
				_tempDefaultLocation = location;
				_tempPreviewBehaviour = previewBehaviour;
				ActiveReference = location.Reference;
			}
		}

		private void _previewControl_PreviewChanged(object sender, EventArgs e)
		{
			// Every preview change refreshes the toolbar; the full-screen form also has its text
			// localized again.
			RefreshRightPanePreviewTools();

			if (IsPreviewFullScreenForm)
				LocalizeFormText();
		}

		
		private void _previewControl_ActivePreviewTypeChanged(object sender, EventArgs e)
		{
			// Events are disabled while Checked is set so the state button's handler does not
			// fire; the saved value is restored rather than true, so a disable by an outer caller
			// stays in force.
			var isAllEventsEnabled = ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled;

			try
			{
				ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = false;

				((StateButtonTool)ReferenceEditorQuotationsTBM.Tools["PreviewShowQuotations"]).Checked = _previewControl.ActivePreviewType == PreviewType.ReferenceQuotations;
				// Quotation links are redrawn to match the new preview type.
				quotationSmartRepeater.Refresh(SmartRepeaterRefresh.RefreshLinks);

				RefreshRightPanePreviewTools();
			}
			finally
			{
				ReferenceEditorQuotationsTBM.EventManager.AllEventsEnabled = isAllEventsEnabled;
			}
		}

		private void _previewControl_BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Only Browser previews are handled; when the event carries no URL, the preview's
			// active URI is used instead.
			switch (PreviewControl.ActivePreviewType)
			{
				case PreviewType.Browser:
					var uri = e.Url == null ? PreviewControl.ActiveUri : e.Url;

					uri = UriUtility.RemoveReferrers(uri);

					break;
			}
		}
		#endregion

		#region Assigned entity links smart repeater

		/// <summary>
		/// Returns a new list, empty when nothing is selected, so callers can iterate without a
		/// null check.
		/// </summary>
		public List<EntityLink> GetSelectedSourceEntityLinks()
		{
			return sourceEntityLinksSmartRepeater.SelectedItems is null
				? new List<EntityLink>()
				: sourceEntityLinksSmartRepeater.SelectedItems.ToList();
		}

		/// <summary>
		/// Same as the source variant, for the target entity links list.
		/// </summary>
		public List<EntityLink> GetSelectedTargetEntityLinks()
		{
			return targetEntityLinksSmartRepeater.SelectedItems is null
				? new List<EntityLink>()
				: targetEntityLinksSmartRepeater.SelectedItems.ToList();
		}
		#endregion

		#region Subject and keywords editors

		/// <summary>
		/// Does nothing unless a refresh is pending; the flag is cleared only after the assignment,
		/// so an exception leaves it set and the next call tries again.
		/// </summary>
		private void RefreshGroupsEditor()
		{
			if (!_refreshGroupsEditorPending)
				return;

			// AutoSort is switched on with notifications suspended; ResumeNotification runs in
			// finally, so notifications resume even when enabling the sort throws.
			if (!Project.Groups.AutoSort)
			{
				try
				{
					Project.Groups.SuspendNotification();
					Project.Groups.AutoSort = true;
				}
				finally
				{
					Project.Groups.ResumeNotification(false, false);
				}
			}

			// Keeps groups whose display type is All or KnowledgeOrganizer; a group with any other
			// display type is left out of the editor.
			groupsEditor.ListItems = Project.Groups.Where(group => group.DisplayType == GroupDisplayType.All || group.DisplayType == GroupDisplayType.KnowledgeOrganizer).ToList();
			_refreshGroupsEditorPending = false;
		}

		private void RefreshKeywordsEditor()
		{
			if (!_refreshKeywordsEditorPending)
				return;

			if (!Project.Keywords.AutoSort)
			{
				try
				{
					Project.Keywords.SuspendNotification();
					Project.Keywords.AutoSort = true;
				}
				catch (Exception ex)
				{
					// Unlike the groups editor, an exception while enabling the sort is reported
					// and swallowed, and the keywords are loaded anyway.
					Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
				}
				finally
				{
					Project.Keywords.ResumeNotification(false, false);
				}
			}

			// All keywords are loaded without any filter.
			keywordsEditor.ListItems = Project.Keywords.ToList();
			_refreshKeywordsEditorPending = false;
		}
		#endregion

		#endregion

		#endregion
	}
	#endregion
}
