/*
 * Computes and persists the main form's UI state and raises its desktop alerts.
 * RefreshTabForeColor colours reference-editor tabs by whether the active reference has data
 * behind them. SaveLayout and SaveSettings capture sizes, splitter positions and editor settings,
 * reading only the controls whose tab pages report initialization. SetUIProperties applies a
 * requested workspace, pane and tab. Most alert methods share one desktopAlert component and the
 * same steps: return if the active project shell is closing, reset it via SetDefaultDesktopAlert
 * with an auto-close delay, set which parts render as links, close any open alert with the same
 * key, show, and track rather than rethrow exceptions.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Search;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Logging;
using ZenlaNia.Net;
using ZenlaNia.Resources;
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
	{
		#region Fields

		#endregion Fields

		#region Instance fields

		#endregion Instance fields

		#region Properties

		#endregion Properties

		#region Methods

		/// <summary>
		/// Sets each tab's fore colour to LinkBlue when the active reference has data for that tab
		/// and to FontBlack otherwise; with no active reference the colours are left as they are.
		/// </summary>
		void RefreshTabForeColor()
		{
			if (_activeReference is null) return;
			// Content stays black only when abstract, table of contents and evaluation all have
			// empty plain text and, for each, either no formats exist or its RTF has no content.
			// Example: an abstract with empty Text but formatted RTF content turns the tab blue.
			if (string.IsNullOrEmpty(_activeReference.Abstract.Text) && string.IsNullOrEmpty(_activeReference.TableOfContents.Text) && string.IsNullOrEmpty(_activeReference.Evaluation.Text)
				&& (!_activeReference.HasFormatsForProperty(ReferencePropertyDescriptor.Abstract) || !_activeReference.Abstract.TextRtf.HasRtfContent())
				&& (!_activeReference.HasFormatsForProperty(ReferencePropertyDescriptor.Evaluation) || !_activeReference.Evaluation.TextRtf.HasRtfContent())
				&& (!_activeReference.HasFormatsForProperty(ReferencePropertyDescriptor.TableOfContents) || !_activeReference.TableOfContents.TextRtf.HasRtfContent()))
			{
				referenceEditorTabControl.Tabs["Content"].Appearance.ForeColor = KnownColors.FontBlack;
			}
			else
			{
				referenceEditorTabControl.Tabs["Content"].Appearance.ForeColor = KnownColors.LinkBlue;
			}
			// Only entity links whose Indication equals "ReferenceLink" by ordinal, case-sensitive
			// comparison count here; links with any other indication leave the Context tab black.
			if (!_activeReference.Keywords.Any() && !_activeReference.Categories.Any() && !_activeReference.EntityLinks.Any(item => item.Indication.Equals("ReferenceLink", StringComparison.Ordinal)) &&
				!_activeReference.Groups.Any() && string.IsNullOrEmpty(_activeReference.TextLinks))
			{
				referenceEditorTabControl.Tabs["Context"].Appearance.ForeColor = KnownColors.FontBlack;
			}
			else
			{
				referenceEditorTabControl.Tabs["Context"].Appearance.ForeColor = KnownColors.LinkBlue;
			}
			// Uses the filtered quotation collection, so a reference whose quotations are all
			// filtered out shows a black tab.
			referenceEditorTabControl.Tabs["Quotations"].Appearance.ForeColor = _activeReference.QuotationsFiltered.Any() ? KnownColors.LinkBlue : KnownColors.FontBlack;
			if (!_activeReference.Tasks.Any() && !_activeReference.Locations.Any())
			{
				referenceEditorTabControl.Tabs["TasksAndLocations"].Appearance.ForeColor = KnownColors.FontBlack;
			}
			else
			{
				referenceEditorTabControl.Tabs["TasksAndLocations"].Appearance.ForeColor = KnownColors.LinkBlue;
			}
		}

		/// <summary>
		/// Rejects null with ArgumentNullException before delegating to Reset, so the failure
		/// surfaces here rather than as a null dereference.
		/// </summary>
		internal static void ResetOverviewBibliographyComposition(BibliographyComposition bibliographyComposition)
		{
			if (bibliographyComposition is null) throw new ArgumentNullException(nameof(bibliographyComposition));
			bibliographyComposition.Reset();
		}

		/// <summary>
		/// Builds a fresh layout snapshot; panel widths, tab pages and splitter distances are
		/// filled only for the reference editor and knowledge organizer workspaces, and the task
		/// planner case adds nothing beyond the common fields set after the switch.
		/// </summary>
		internal MainFormLayout SaveLayout()
		{
			var layout = new MainFormLayout();
			switch (ActiveWorkspace)
			{
				case MainFormWorkspace.ReferenceEditor:
					layout.CenterPanelWidth = centerPanel.Width;
					layout.ExplorerBarWidth = mainExplorerBar.Width;
					layout.ReferenceEditorFilterTabsVisible = Program.Settings.MainForm.ReferenceEditorFilterTabsVisible;
					// The active filter tab is recorded only while filter tabs are visible;
					// otherwise that layout field keeps whatever default MainFormLayout gives it.
					if (layout.ReferenceEditorFilterTabsVisible)
						layout.ReferenceEditorActiveFilterTab = Program.Settings.MainForm.ReferenceEditorActiveFilterTab;
					layout.ReferenceEditorTabPage = ActiveReferenceEditorTabPage;
					// Splitter distances are read only for tab pages flagged as initialized; for
					// the others the layout fields remain at their defaults.
					if (_contentTabPageInitialized)
					{
						layout.ContentSplitContainerSplitterDistance = contentSplitContainer.SplitterDistance;
						layout.TableOfContentsEvaluationSplitContainerSplitterDistance = tableOfContentsEvaluationSplitContainer.SplitterDistance;
					}
					if (_contextTabPageInitialized)
					{
						layout.ContextSplitContainerSplitterDistance = contextSplitContainer.SplitterDistance;
						layout.KeywordsCategoriesSplitContainerSplitterDistance = keywordsCategoriesSplitContainer.SplitterDistance;
						layout.EntityLinksTextLinksSplitContainerSplitterDistance = entityLinksTextLinksSplitContainer.SplitterDistance;
					}
					if (_tasksAndLocationsTabPageInitialized)
					{
						layout.TasksAndLocationsSplitContainerSplitterDistance = tasksAndLocationsSplitContainer.SplitterDistance;
					}
					layout.RightPaneTab = ActiveRightPaneTab;
					break;
				case MainFormWorkspace.KnowledgeOrganizer:
					layout.CenterPanelWidth = centerPanel.Width;
					layout.ExplorerBarWidth = mainExplorerBar.Width;
					layout.KnowledgeOrganizerActiveFilterTab = Program.Settings.MainForm.KnowledgeOrganizerActiveFilterTab;
					layout.RightPaneTab = ActiveRightPaneTab;
					break;
				case MainFormWorkspace.TaskPlanner:
					break;
			}
			// Size, window state and workspace are stored for every workspace, including the task
			// planner.
			layout.Size = Size;
			layout.WindowState = WindowState;
			layout.Workspace = ActiveWorkspace;
			return layout;
		}

		/// <summary>
		/// Writes current UI state into Program.Settings.MainForm and Program.Settings.Preview,
		/// reading each tab page's controls only when its initialized flag is set.
		/// </summary>
		internal void SaveSettings()
		{
			Program.Settings.MainForm.ExplorerBarNavigationMaxGroupHeaders = mainExplorerBar.NavigationMaxGroupHeaders;
			if (_contentTabPageInitialized)
			{
				// Splitter positions are stored as a fraction of the container height. Example:
				// SplitterDistance 150 in a container 600 high stores 0.25. Because the division
				// is in float, a height of 0 yields Infinity or NaN rather than an exception.
				Program.Settings.MainForm.ContentSplitterRelativeDistance = Convert.ToSingle(contentSplitContainer.SplitterDistance) / Convert.ToSingle(contentSplitContainer.Height);
				Program.Settings.MainForm.TableOfContentsEvaluationSplitterRelativeDistance = Convert.ToSingle(tableOfContentsEvaluationSplitContainer.SplitterDistance) / Convert.ToSingle(tableOfContentsEvaluationSplitContainer.Height);
			}
			if (_contextTabPageInitialized)
			{
				Program.Settings.MainForm.ContextSplitterRelativeDistance = Convert.ToSingle(contextSplitContainer.SplitterDistance) / Convert.ToSingle(contextSplitContainer.Height);
				Program.Settings.MainForm.KeywordsCategoriesSplitterRelativeDistance = Convert.ToSingle(keywordsCategoriesSplitContainer.SplitterDistance) / Convert.ToSingle(keywordsCategoriesSplitContainer.Height);
				Program.Settings.MainForm.EntityLinksTextLinksSplitterRelativeDistance = Convert.ToSingle(entityLinksSplitContainer.SplitterDistance) / Convert.ToSingle(entityLinksSplitContainer.Height);
			}
			if (_overviewTabPageInitialized)
			{
				// The overview repeater's bibliography composition object is handed to settings as
				// is; SaveLayout does not capture it.
				Program.Settings.MainForm.OverviewBibliographyComposition = overviewSmartRepeater.BibliographyComposition;
			}
			if (_tasksAndLocationsTabPageInitialized)
			{
				Program.Settings.MainForm.TasksAndLocationsSplitterRelativeDistance = Convert.ToSingle(tasksAndLocationsSplitContainer.SplitterDistance) / Convert.ToSingle(tasksAndLocationsSplitContainer.Height);
			}
			// Runs after the per-tab splitter values have been written.
			SaveSplitterSettings();
			// Category editor settings are saved only for the workspace currently active; the
			// reference editor's editor also requires its filter tabs to have been initialized.
			if (ActiveWorkspace == MainFormWorkspace.ReferenceEditor && _referenceEditorFilterTabsInitialized) referenceEditorCategoriesEditor.SaveSettings();
			if (ActiveWorkspace == MainFormWorkspace.KnowledgeOrganizer) knowledgeOrganizerCategoriesEditor.SaveSettings();
			// Task planner grid columns are saved whenever the planner was initialized, regardless
			// of the active workspace.
			if (_taskPlannerInitialized) SaveTaskPlannerGridColumnDescriptors();
			// Sidebar and bitmap scaling are read from the PDF view control only once the WPF PDF
			// viewer reports it is initialized.
			if (PreviewControl.IsPdfWpfViewerInitialized)
			{
				Program.Settings.Preview.IsSidebarVisible = PreviewControl.PdfViewControl.IsSidebarVisible;
				Program.Settings.Preview.IsBitmapScalingActive = PreviewControl.PdfViewControl.IsBitmapScalingActive;
			}
		}

		/// <summary>
		/// Every parameter has a default, so a call with no arguments selects the reference editor,
		/// the preview tab and the overview page. A null reference keeps the current
		/// ActiveReference; a non-null one is assigned first, before workspace and tabs.
		/// </summary>
		internal void SetUIProperties(MainFormWorkspace activeWorkSpace = MainFormWorkspace.ReferenceEditor, RightPaneTab activeRightPaneTab = RightPaneTab.Preview, Reference activeReference = null, MainFormReferencesTabPage activeReferenceEditorTabPage = MainFormReferencesTabPage.Overview)
		{
			if (activeReference is not null) ActiveReference = activeReference;
			ActiveWorkspace = activeWorkSpace;
			ActiveRightPaneTab = activeRightPaneTab;
			ActiveReferenceEditorTabPage = activeReferenceEditorTabPage;

			// Only one branch runs: a collapsed center pane re-applies the HideLeftPane layout,
			// and only otherwise is a collapsed right pane expanded.
			if (IsCenterPaneCollapsed)
			{
				ChangeSplitterLayout(MainFormSplitterLayout.HideLeftPane);
			}
			else if (IsRightPaneCollapsed)
			{
				IsRightPaneCollapsed = false;
			}
		}

		/// <summary>
		/// Maps a context value to caption, text and footer and passes the result to the info-based
		/// overload; the context is carried in Data. A context not handled by the switch is shown
		/// with only Data set.
		/// </summary>
		internal void ShowDesktopAlert(DesktopAlertContext context)
		{
			var info = new UltraDesktopAlertShowWindowInfo
			{
				Data = context
			};
			switch (context)
			{
				// The six lazy-update cases share the hint caption and the "don't show this
				// message again" footer and differ only in text.
				case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoCategory:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					info.Text = Strings.LazyUpdateOfKnowledgeItemsWithNoCategories;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoKeyword:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					info.Text = Strings.LazyUpdateOfKnowledgeItemsWithNoKeywords;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LazyUpdateOfKnowledgeItemsWithNoGroup:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					info.Text = Strings.LazyUpdateOfKnowledgeItemsWithNoGroup;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LazyUpdateOfReferencesWithNoCategory:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					info.Text = Strings.LazyUpdateOfReferencesWithNoCategories;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LazyUpdateOfReferencesWithNoKeyword:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					// Only the reference keyword and group cases pin the alert to screen point
					// (200, 200); the other lazy-update cases leave ScreenLocation unset.
					info.ScreenLocation = new Point(200, 200);
					info.Text = Strings.LazyUpdateOfReferencesWithNoKeywords;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LazyUpdateOfReferencesWithNoGroup:
					info.Caption = ZenlaNia.Resources.Strings.DesktopAlertCaption_Hint;
					info.ScreenLocation = new Point(200, 200);
					info.Text = Strings.LazyUpdateOfReferencesWithNoGroup;
					info.FooterText = ZenlaNia.Resources.ControlTexts.CitaviMessageBox_dontShowMessageAgainCheckBox;
					break;
				case DesktopAlertContext.LostConnectionToCloud:
					// Lost connection is delegated entirely and returns, so the info built above
					// is never shown.
					ShowDesktopAlertLostCloudConnection();
					return;
				case DesktopAlertContext.ReconnectedToCloud:
					// Any open lost-connection alert, which uses the same key, is closed before
					// the reconnect message appears, and IsExportingCommon is cleared.
					if (desktopAlert.IsOpen(CloudConnectivityAlertKey)) desktopAlert.Close(CloudConnectivityAlertKey);
					info.Caption = Strings.DesktopAlert_ReconnectedToCloud_Caption;
					info.Text = Strings.DesktopAlert_ReconnectedToCloud_Text;
					IsExportingCommon = false;
					break;
			}
			ShowDesktopAlert(info);
		}

		/// <summary>
		/// Default delay is 7000 ms. Unlike the specialised methods, this one neither closes an
		/// alert by key nor changes link flags beyond what SetDefaultDesktopAlert does.
		/// </summary>
		internal void ShowDesktopAlert(UltraDesktopAlertShowWindowInfo info, int autoCloseDelay = 7000)
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				SetDefaultDesktopAlert(autoCloseDelay);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				// The alert text is attached as a "Description" property to the tracked exception;
				// nothing is rethrown.
				exception.TrackException(properties: ("Description", info.Text));
			}
		}

		/// <summary>
		/// Shows the chat message text with caption, footer and text all rendered as links.
		/// </summary>
		internal void ShowDesktopAlertNewChatMessage(ChatMessage message, int autoCloseDelay = 7000)
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.NewChatMessageReceived,
					FooterText = Strings.ClickToShowChat,
					Text = message.Text,
					Key = NewChatMessageAlertKey
				};
				SetDefaultDesktopAlert(autoCloseDelay);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.True;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.True;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.True;
				// Closing an alert with the same key first means at most one new-chat alert is
				// open at a time through this method.
				if (desktopAlert.IsOpen(NewChatMessageAlertKey)) desktopAlert.Close(NewChatMessageAlertKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		internal void ShowDesktopAlertLostCloudConnection()
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.DesktopAlert_LostCloudConnection_Caption,
					Text = Strings.DesktopAlert_LostCloudConnection_Text,
					Key = CloudConnectivityAlertKey,
					FooterText = Strings.DesktopAlertCloudConnectivityFooter_moreInfo
				};
				// Passes -1 instead of a positive delay, the same value used for the cloud alert
				// and for PDF exports with errors.
				SetDefaultDesktopAlert(-1);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.True;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;
				if (desktopAlert.IsOpen(CloudConnectivityAlertKey)) desktopAlert.Close(CloudConnectivityAlertKey);
				desktopAlert.Show(info);

			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		/// <summary>
		/// Footer text and its link flag are set only when the export logger has any entries; body
		/// text and its link flag only when the export did not go to the same file. Flags not set
		/// here stay as SetDefaultDesktopAlert leaves them.
		/// </summary>
		internal void ShowDesktopAlertPdfExportFinished(PdfExportBackgroundTask backgroundTask)
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.DesktopAlert_PdfExportFinished_Caption,
				};
				if (backgroundTask.Logger.HasAny)
				{
					info.FooterText = Strings.DesktopAlert_PdfExportFinished_Footer;

				}
				if (!backgroundTask.ExportInfo.ExportToSameFile)
				{
					info.Text = Strings.DesktopAlert_PdfExportFinished_Text;

				}
				info.Key = PdfExportFinishedAlertKey;
				// Example: a log with warnings but no errors has HasAny true and HasErrors false,
				// so the footer shows and the alert uses 3000 ms; any error switches the delay to
				// -1.
				SetDefaultDesktopAlert(backgroundTask.Logger.HasErrors ? -1 : 3000);
				if (backgroundTask.Logger.HasAny)
				{
					desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.True;
				}
				if (!backgroundTask.ExportInfo.ExportToSameFile)
				{
					desktopAlert.TreatTextAsLink = DefaultableBoolean.True;
				}
				// The background task is stored in Data, so the alert carries the task it reports
				// on.
				info.Data = backgroundTask;
				if (desktopAlert.IsOpen(PdfExportFinishedAlertKey)) desktopAlert.Close(PdfExportFinishedAlertKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		/// <summary>
		/// Fixed 7000 ms delay; only the footer renders as a link.
		/// </summary>
		internal void ShowDesktopAlertAttachmentCachingStarted()
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.DesktopAlertAttachmentCachingStartedCaption,
					Text = Strings.DesktopAlertAttachmentCachingStartedText,
					FooterText = Strings.DesktopAlertAttachmentCachingStartedFooter,
					Key = AttachmentCachingStartedAlertKey
				};
				SetDefaultDesktopAlert(7000);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.True;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;
				if (desktopAlert.IsOpen(AttachmentCachingStartedAlertKey)) desktopAlert.Close(AttachmentCachingStartedAlertKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		/// <summary>
		/// Same pattern as the caching alert, with its own key so the two can be open at once.
		/// </summary>
		internal void ShowDesktopAlertSaveFaulted()
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.DesktopAlertSaveFaultedCaption,
					Text = Strings.DesktopAlertSaveFaultedText,
					FooterText = Strings.DesktopAlertSaveFaultedFooter,
					Key = SaveFaultedAlertKey
				};
				SetDefaultDesktopAlert(7000);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.True;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.False;
				if (desktopAlert.IsOpen(SaveFaultedAlertKey)) desktopAlert.Close(SaveFaultedAlertKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		internal void ShowDesktopAlertCloudAlert()
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				// The text is produced by FormatSmart from a resource string and a URL; with
				// TreatTextAsLink on, only the body is a link and the alert gets the -1 delay.
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.CloudAlertHeaderText,
					Text = StringUtility.FormatSmart(Strings.CloudAlertText, "https://www.vendor.example/cloud-alert"),
					Key = DesktopAlertCloudAlertKey
				};
				SetDefaultDesktopAlert(-1);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.False;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.True;
				if (desktopAlert.IsOpen(DesktopAlertCloudAlertKey)) desktopAlert.Close(DesktopAlertCloudAlertKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		/// <summary>
		/// Short 3000 ms alert with no footer; only the text renders as a link.
		/// </summary>
		internal void ShowDesktopAlertElementCut()
		{
			if (Program.ActiveProjectShell.Closing)
				return;
			try
			{
				var info = new UltraDesktopAlertShowWindowInfo
				{
					Caption = Strings.DesktopAlertElementCutCaption,
					Text = Strings.DesktopAlertElementCutText,
					Key = ElementCutMessageKey
				};
				SetDefaultDesktopAlert(3000);
				desktopAlert.TreatFooterTextAsLink = DefaultableBoolean.False;
				desktopAlert.TreatCaptionAsLink = DefaultableBoolean.False;
				desktopAlert.TreatTextAsLink = DefaultableBoolean.True;
				if (desktopAlert.IsOpen(ElementCutMessageKey)) desktopAlert.Close(ElementCutMessageKey);
				desktopAlert.Show(info);
			}
			catch (Exception exception)
			{
				exception.TrackException();
			}
		}

		#endregion Methods
	}
}
