/*
 * Sets up the preview control's zoom toolbar and its zoom preset buttons, its tab control (one
 * keyed tab per preview page, with a shared page) and its main toolbar.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using OptionSet = Infragistics.Win.UltraWinToolbars.OptionSet;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, IObserveChildControls
	{
		/// <summary>
		/// The PdfTools option set sets AllowAllUp to false, so one of the Pan, selection,
		/// screenshot and marker buttons always stays pressed.
		/// </summary>
		private void InitializeComponentPart3()
		{
			#region zoomToolbar
			PopupMenuTool popupMenuTool1 = new PopupMenuTool("ZoomValue");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool1 = new ButtonTool("FitWidth");
			ButtonTool buttonTool2 = new ButtonTool("FitHeight");
			ButtonTool buttonTool3 = new ButtonTool("Fifty");
			ButtonTool buttonTool4 = new ButtonTool("SeventyFive");
			ButtonTool buttonTool5 = new ButtonTool("Hundred");
			ButtonTool buttonTool6 = new ButtonTool("HundredTwentyFive");
			ButtonTool buttonTool30 = new ButtonTool("HundredFifty");
			ButtonTool buttonTool31 = new ButtonTool("TwoHundred");
			ButtonTool buttonTool32 = new ButtonTool("FiveHundred");
			ButtonTool buttonTool33 = new ButtonTool("Thousand");
			ButtonTool buttonTool34 = new ButtonTool("Hundred");
			ButtonTool buttonTool35 = new ButtonTool("HundredTwentyFive");
			ButtonTool buttonTool36 = new ButtonTool("HundredFifty");
			ButtonTool buttonTool37 = new ButtonTool("TwoHundred");
			ButtonTool buttonTool38 = new ButtonTool("SeventyFive");
			ButtonTool buttonTool39 = new ButtonTool("Fifty");
			ButtonTool buttonTool40 = new ButtonTool("FitWidth");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool41 = new ButtonTool("FitHeight");
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			ButtonTool buttonTool42 = new ButtonTool("Thousand");
			ButtonTool buttonTool43 = new ButtonTool("FiveHundred");
			((PopupToolBase)(popupMenuTool1)).DropDownArrowStyle = DropDownArrowStyle.None;
			// 
			// zoomToolbar
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.BorderColor = System.Drawing.Color.White;
			popupMenuTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			popupMenuTool1.SharedPropsInternal.Caption = "ZoomValue";
			popupMenuTool1.Tools.AddRange(new ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5,
			buttonTool6,
			buttonTool30,
			buttonTool31,
			buttonTool32,
			buttonTool33});
			buttonTool34.SharedPropsInternal.Caption = "Hundred";
			buttonTool35.SharedPropsInternal.Caption = "HundredTwentyFive";
			buttonTool36.SharedPropsInternal.Caption = "HundredFifty";
			buttonTool37.SharedPropsInternal.Caption = "TwoHundred";
			buttonTool38.SharedPropsInternal.Caption = "SeventyFive";
			buttonTool39.SharedPropsInternal.Caption = "Fifty";
			appearance2.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FitWidth;
			buttonTool40.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
			buttonTool40.SharedPropsInternal.Caption = "FitWidth";
			appearance3.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FitHeight;
			buttonTool41.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
			buttonTool41.SharedPropsInternal.Caption = "FitHeight";
			buttonTool42.SharedPropsInternal.Caption = "Thousand";
			buttonTool43.SharedPropsInternal.Caption = "FiveHundred";
			this.zoomToolbar.Tools.AddRange(new ToolBase[] {
			popupMenuTool1,
			buttonTool34,
			buttonTool35,
			buttonTool36,
			buttonTool37,
			buttonTool38,
			buttonTool39,
			buttonTool40,
			buttonTool41,
			buttonTool42,
			buttonTool43});
			this.zoomToolbar.UseLargeImagesOnToolbar = true;
			this.zoomToolbar.ToolClick += new ToolClickEventHandler(this.zoomToolbar_ToolClick);
			// 
			// _zoomValuePanel_Toolbars_Dock_Area_Right
			// 
			this._zoomValuePanel_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._zoomValuePanel_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._zoomValuePanel_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._zoomValuePanel_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(20)))), ((int)(((byte)(120)))));
			this._zoomValuePanel_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(40, 21);
			this._zoomValuePanel_Toolbars_Dock_Area_Right.Name = "_zoomValuePanel_Toolbars_Dock_Area_Right";
			this._zoomValuePanel_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 3);
			this._zoomValuePanel_Toolbars_Dock_Area_Right.ToolbarsManager = this.zoomToolbar;
			// 
			// _zoomValuePanel_Toolbars_Dock_Area_Bottom
			// 
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(20)))), ((int)(((byte)(120)))));
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 24);
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.Name = "_zoomValuePanel_Toolbars_Dock_Area_Bottom";
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(40, 0);
			this._zoomValuePanel_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.zoomToolbar;
			// 
			// _zoomValuePanel_Toolbars_Dock_Area_Top
			// 
			this._zoomValuePanel_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._zoomValuePanel_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._zoomValuePanel_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._zoomValuePanel_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(103)))), ((int)(((byte)(20)))), ((int)(((byte)(120)))));
			this._zoomValuePanel_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._zoomValuePanel_Toolbars_Dock_Area_Top.Name = "_zoomValuePanel_Toolbars_Dock_Area_Top";
			this._zoomValuePanel_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(40, 21);
			this._zoomValuePanel_Toolbars_Dock_Area_Top.ToolbarsManager = this.zoomToolbar;
			#endregion

			#region zoomInButton
			// 
			// zoomInButton
			// 
			this.zoomInButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.zoomInButton.BackColor = System.Drawing.Color.Transparent;
			this.zoomInButton.CausesValidation = false;
			this.zoomInButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Zoom;
			this.zoomInButton.Location = new System.Drawing.Point(767, 2);
			this.zoomInButton.Name = "zoomInButton";
			this.zoomInButton.Size = new System.Drawing.Size(36, 24);
			this.zoomInButton.TabIndex = 25;
			this.zoomInButton.UseVisualStyleBackColor = false;
			this.zoomInButton.Visible = false;
			this.zoomInButton.Click += new System.EventHandler(this.zoomInButton_Click);
			#endregion

			#region mainTabControl
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			UltraTab ultraTab24 = new UltraTab();
			UltraTab ultraTab20 = new UltraTab();
			UltraTab ultraTab5 = new UltraTab();
			UltraTab ultraTab13 = new UltraTab();
			UltraTab ultraTab6 = new UltraTab();
			UltraTab ultraTab12 = new UltraTab();
			UltraTab ultraTab25 = new UltraTab();
			UltraTab ultraTab29 = new UltraTab();
			UltraTab ultraTab22 = new UltraTab();
			UltraTab ultraTab4 = new UltraTab();
			UltraTab ultraTab7 = new UltraTab();
			UltraTab ultraTab9 = new UltraTab();
			UltraTab ultraTab10 = new UltraTab();
			UltraTab ultraTab16 = new UltraTab();
			UltraTab ultraTab11 = new UltraTab();
			UltraTab ultraTab8 = new UltraTab();
			UltraTab ultraTab17 = new UltraTab();
			UltraTab ultraTab18 = new UltraTab();
			UltraTab ultraTab15 = new UltraTab();
			UltraTab ultraTab19 = new UltraTab();
			UltraTab ultraTab21 = new UltraTab();
			UltraTab ultraTab27 = new UltraTab();
			UltraTab ultraTab3 = new UltraTab();
			UltraTab ultraTab37 = new UltraTab();
			UltraTab ultraTab38 = new UltraTab();
			UltraTab ultraTab31 = new UltraTab();
			UltraTab ultraTab34 = new UltraTab();
			UltraTab ultraTab32 = new UltraTab();
			appearance4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(180)))), ((int)(((byte)(176)))));
			this.mainTabControl.Appearance = appearance4;
			this.mainTabControl.Controls.Add(this.sharedTabControlPage);
			this.mainTabControl.Controls.Add(this.browserTabControlPage);
			this.mainTabControl.Controls.Add(this.referenceContentTabControlPage);
			this.mainTabControl.Controls.Add(this.knowledgeItemsTabControlPage);
			this.mainTabControl.Controls.Add(this.knowledgeOrganizerReferencesTabControlPage);
			this.mainTabControl.Controls.Add(this.referenceCoverTabControlPage);
			this.mainTabControl.Controls.Add(this.windowsPreviewTabControlPage);
			this.mainTabControl.Controls.Add(this.referenceHasNoLocationsTabControlPage);
			this.mainTabControl.Controls.Add(this.locationHasInvalidAddressTabControlPage);
			this.mainTabControl.Controls.Add(this.knowledgeOrganizerKnowledgeItemsTabControlPage);
			this.mainTabControl.Controls.Add(this.referenceQuotationsTabControlPage);
			this.mainTabControl.Controls.Add(this.fileNotFoundTabControlPage);
			this.mainTabControl.Controls.Add(this.fileEntryPageTabControlPage);
			this.mainTabControl.Controls.Add(this.imageViewerTabControlPage);
			this.mainTabControl.Controls.Add(this.fileTypeNotSupportedTabControlPage);
			this.mainTabControl.Controls.Add(this.downloadTabControlPage);
			this.mainTabControl.Controls.Add(this.mediaPlayerTabControlPage);
			this.mainTabControl.Controls.Add(this.errorTabControlPage);
			this.mainTabControl.Controls.Add(this.noPreviewTabControlPage);
			this.mainTabControl.Controls.Add(this.notesTabControlPage);
			this.mainTabControl.Controls.Add(this.knowledgeItemHasNoFileTabControlPage);
			this.mainTabControl.Controls.Add(this.pdfWpfTabControlPage);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl1);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl2);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl3);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl4);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl5);
			this.mainTabControl.Controls.Add(this.referenceAffiliationTabControlPage);
			this.mainTabControl.Controls.Add(this.ultraTabPageControl6);
			this.mainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabControl.InterRowSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.InterTabSpacing = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Location = new System.Drawing.Point(0, 27);
			this.mainTabControl.MinTabWidth = 40;
			this.mainTabControl.Name = "mainTabControl";
			this.mainTabControl.SharedControlsPage = this.sharedTabControlPage;
			this.mainTabControl.Size = new System.Drawing.Size(803, 449);
			this.mainTabControl.SpaceAfterTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.SpaceBeforeTabs = new Infragistics.Win.DefaultableInteger(0);
			this.mainTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.BoxedAppFlat;
			this.mainTabControl.TabIndex = 0;
			this.mainTabControl.TabPadding = new System.Drawing.Size(5, 5);
			ultraTab24.Key = "Browser";
			ultraTab24.TabPage = this.browserTabControlPage;
			ultraTab24.Text = "tab1";
			ultraTab20.Key = "FileNotFound";
			ultraTab20.TabPage = this.fileNotFoundTabControlPage;
			ultraTab20.Text = "tab11";
			ultraTab5.Key = "KnowledgeItems";
			ultraTab5.TabPage = this.knowledgeItemsTabControlPage;
			ultraTab5.Text = "tab4";
			ultraTab13.Key = "KnowledgeOrganizerKnowledgeItems";
			ultraTab13.TabPage = this.knowledgeOrganizerKnowledgeItemsTabControlPage;
			ultraTab13.Text = "tab10";
			ultraTab6.Key = "KnowledgeOrganizerReferences";
			ultraTab6.TabPage = this.knowledgeOrganizerReferencesTabControlPage;
			ultraTab6.Text = "tab5";
			ultraTab12.Key = "LocationHasInvalidAddress";
			ultraTab12.TabPage = this.locationHasInvalidAddressTabControlPage;
			ultraTab12.Text = "tab9";
			ultraTab25.Key = "Pdf";
			ultraTab25.TabPage = this.pdfWpfTabControlPage;
			ultraTab25.Text = "Pdf";
			ultraTab29.Key = "ReferenceContent";
			ultraTab29.TabPage = this.referenceContentTabControlPage;
			ultraTab29.Text = "tab3";
			ultraTab22.Key = "ReferenceCover";
			ultraTab22.TabPage = this.referenceCoverTabControlPage;
			ultraTab22.Text = "tab6";
			ultraTab4.Key = "ReferenceHasNoLocations";
			ultraTab4.TabPage = this.referenceHasNoLocationsTabControlPage;
			ultraTab4.Text = "tab8";
			ultraTab7.Key = "ReferenceQuotations";
			ultraTab7.TabPage = this.referenceQuotationsTabControlPage;
			ultraTab7.Text = "tab12";
			ultraTab9.Key = "WindowsPreview";
			ultraTab9.TabPage = this.windowsPreviewTabControlPage;
			ultraTab9.Text = "tab7";
			ultraTab10.Key = "FileEntryPage";
			ultraTab10.TabPage = this.fileEntryPageTabControlPage;
			ultraTab10.Text = "tab13";
			ultraTab16.Key = "ImageViewer";
			ultraTab16.TabPage = this.imageViewerTabControlPage;
			ultraTab16.Text = "tab14";
			ultraTab11.Key = "FileTypeNotSupported";
			ultraTab11.TabPage = this.fileTypeNotSupportedTabControlPage;
			ultraTab11.Text = "tab15";
			ultraTab8.Key = "Download";
			ultraTab8.TabPage = this.downloadTabControlPage;
			ultraTab8.Text = "";
			ultraTab17.Key = "MediaPlayer";
			ultraTab17.TabPage = this.mediaPlayerTabControlPage;
			ultraTab17.Text = "tab16";
			ultraTab18.Key = "Error";
			ultraTab18.TabPage = this.errorTabControlPage;
			ultraTab18.Text = "tab17";
			ultraTab15.Key = "NoPreview";
			ultraTab15.TabPage = this.noPreviewTabControlPage;
			ultraTab15.Text = "tab18";
			ultraTab19.Key = "ReferenceNotes";
			ultraTab19.TabPage = this.notesTabControlPage;
			ultraTab19.Text = "tab19";
			ultraTab21.Key = "KnowledgeItemHasNoFile";
			ultraTab21.TabPage = this.knowledgeItemHasNoFileTabControlPage;
			ultraTab21.Text = "tab20";
			ultraTab27.Key = "CloudAttachmentDownload";
			ultraTab27.TabPage = this.ultraTabPageControl1;
			ultraTab27.Text = "tab2";
			ultraTab3.Key = "CloudAttachmentUpload";
			ultraTab3.TabPage = this.ultraTabPageControl2;
			ultraTab3.Text = "tab21";
			ultraTab37.Key = "CloudAttachmentProcessed";
			ultraTab37.TabPage = this.ultraTabPageControl3;
			ultraTab37.Text = "tab22";
			ultraTab38.Key = "CloudAttachmentError";
			ultraTab38.TabPage = this.ultraTabPageControl4;
			ultraTab38.Text = "tab23";
			ultraTab31.Key = "AttachmentAttaching";
			ultraTab31.TabPage = this.ultraTabPageControl5;
			ultraTab31.Text = "tab24";
			ultraTab34.Key = "ReferenceAffiliation";
			ultraTab34.TabPage = this.referenceAffiliationTabControlPage;
			ultraTab34.Text = "tab25";
			ultraTab32.Key = "CloudAttachmentOffline";
			ultraTab32.TabPage = this.ultraTabPageControl6;
			ultraTab32.Text = "tab26";
			this.mainTabControl.Tabs.AddRange(new UltraTab[] {
			ultraTab24,
			ultraTab20,
			ultraTab5,
			ultraTab13,
			ultraTab6,
			ultraTab12,
			ultraTab25,
			ultraTab29,
			ultraTab22,
			ultraTab4,
			ultraTab7,
			ultraTab9,
			ultraTab10,
			ultraTab16,
			ultraTab11,
			ultraTab8,
			ultraTab17,
			ultraTab18,
			ultraTab15,
			ultraTab19,
			ultraTab21,
			ultraTab27,
			ultraTab3,
			ultraTab37,
			ultraTab38,
			ultraTab31,
			ultraTab34,
			ultraTab32});
			this.mainTabControl.TabStop = false;
			this.mainTabControl.Resize += new System.EventHandler(this.mainTabControl_Resize);
			// 
			// sharedTabControlPage
			// 
			this.sharedTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.sharedTabControlPage.Name = "sharedTabControlPage";
			this.sharedTabControlPage.Size = new System.Drawing.Size(803, 449);
			// 
			// _WebBrowserPreviewControl_Toolbars_Dock_Area_Left
			// 
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.Name = "_WebBrowserPreviewControl_Toolbars_Dock_Area_Left";
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 449);
			this._WebBrowserPreviewControl_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			#endregion

			#region toolbarsManager
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			OptionSet optionSet1 = new OptionSet("PdfTools");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			appearance5.BackColor = System.Drawing.Color.White;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.toolbarsManager.MenuSettings.Appearance = appearance5;
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.SettingsKey = "PreviewControl.toolbarsManager";
			this.toolbarsManager.ShowFullMenusDelay = 500;
			UltraToolbar browserToolbar = new UltraToolbar("Browser");
			browserToolbar.DockedColumn = 0;
			browserToolbar.DockedRow = 0;
			PopupMenuTool toolsMenuTool = new PopupMenuTool("ToolsMenu");
			toolsMenuTool.InstanceProps.IsFirstInGroup = true;
			ButtonTool buttonTool16 = new ButtonTool("Back");
			buttonTool16.InstanceProps.IsFirstInGroup = true;
			ButtonTool buttonTool17 = new ButtonTool("Forward");
			ButtonTool buttonTool50 = new ButtonTool("browserSaveLocalCopyAsPdfLabel");
			buttonTool50.InstanceProps.IsFirstInGroup = true;
			ControlContainerTool progressBarContainer = new ControlContainerTool("progressBarContainer");
			progressBarContainer.ControlName = "browserSaveLocalCopyAsPdfProgressBar";
			progressBarContainer.InstanceProps.IsFirstInGroup = true;
			ButtonTool buttonTool18 = new ButtonTool("browserSaveLocalCopyAsPdfWaitLabel");
			StateButtonTool panTool = new StateButtonTool("Pan", "PdfTools");
			panTool.InstanceProps.IsFirstInGroup = true;
			StateButtonTool textSelectionPlusTool = new StateButtonTool("TextSelectionPlus", "PdfTools");
			StateButtonTool screenshotTool = new StateButtonTool("Screenshot", "PdfTools");
			StateButtonTool toolMark = new StateButtonTool("TextMarkerYellow", "PdfTools");
			StateButtonTool toolMarkRed = new StateButtonTool("TextMarkerRed", "PdfTools");
			ButtonTool sendToRtfEditor = new ButtonTool("NewQuotationDirect");
			sendToRtfEditor.InstanceProps.IsFirstInGroup = true;
			ButtonTool createNewQuotationIndirect = new ButtonTool("NewQuotationIndirect");
			ButtonTool createNewQuotationSummary = new ButtonTool("NewQuotationSummary");
			ButtonTool createNewQuotationAiSummary = new ButtonTool("NewQuotationAiSummary");
			ButtonTool createNewQuotationComment = new ButtonTool("NewQuotationComment");
			PopupMenuTool taskMenu = new PopupMenuTool("TaskMenu");
			PopupMenuTool moreMenu = new PopupMenuTool("MoreMenu");
			ButtonTool openWithoutEditingTool = new ButtonTool("SaveLocalPdfCopy");
			openWithoutEditingTool.InstanceProps.IsFirstInGroup = true;
			ButtonTool openFileTool = new ButtonTool("Open");
			LabelTool spacer = new LabelTool("SpringLabel");
			spacer.InstanceProps.Width = 94;
			ButtonTool showFullScreenTool = new ButtonTool("ShowNewFullScreen");
			ButtonTool showMaximizedWindowTool = new ButtonTool("ShowFullScreen");
			ButtonTool showMaximizedInPrimaryMainFormTool = new ButtonTool("ShowFullScreenReferenceInPrimaryMainForm");
			ButtonTool pasteFromClipboard = new ButtonTool("Paste");
			browserToolbar.NonInheritedTools.AddRange(new ToolBase[] {
			toolsMenuTool,
			buttonTool16,
			buttonTool17,
			buttonTool50,
			progressBarContainer,
			buttonTool18,
			panTool,
			textSelectionPlusTool,
			screenshotTool,
			toolMark,
			toolMarkRed,
			sendToRtfEditor,
			createNewQuotationIndirect,
			createNewQuotationSummary,
			createNewQuotationAiSummary,
			createNewQuotationComment,
			taskMenu,
			moreMenu,
			openWithoutEditingTool,
			openFileTool,
			spacer,
			showFullScreenTool,
			showMaximizedWindowTool,
			showMaximizedInPrimaryMainFormTool,
			pasteFromClipboard});
			browserToolbar.Text = "Standard";
			this.toolbarsManager.Toolbars.AddRange(new UltraToolbar[] {
			browserToolbar});
			this.toolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.toolbarsManager.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			#endregion
		}
	} // PreviewControl
} // namespace
