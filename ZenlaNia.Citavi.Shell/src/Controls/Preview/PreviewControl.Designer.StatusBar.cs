using System.CodeDom.Compiler;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinStatusBar;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl : CitaviUserControl, ZenlaNia.Controls.IObserveChildControls
	{
		#region Designer Code
		[GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponentPart5()
		{
			UltraStatusPanel ultraStatusPanel18 = new UltraStatusPanel();
			Appearance appearance17 = new Appearance();
			UltraStatusPanel ultraStatusPanel19 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel20 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel21 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel22 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel23 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel24 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel25 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel26 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel27 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel28 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel29 = new UltraStatusPanel();
			UltraStatusPanel ultraStatusPanel30 = new UltraStatusPanel();
			Appearance appearance18 = new Appearance();
			UltraStatusPanel ultraStatusPanel31 = new UltraStatusPanel();
			statusBar.Controls.Add(searchButton);
			statusBar.Controls.Add(pdfPageUpButton);
			statusBar.Controls.Add(pdfPageDownButton);
			statusBar.Controls.Add(pdfPageNumberEditor);
			statusBar.Controls.Add(progressBar);
			statusBar.Controls.Add(fitWidthButton);
			statusBar.Controls.Add(fitHeightButton);
			statusBar.Controls.Add(zoomOutButton);
			statusBar.Controls.Add(zoomValuePanel);
			statusBar.Controls.Add(zoomInButton);
			statusBar.Location = new Point(0, 476);
			statusBar.Name = "statusBar";
			statusBar.Padding = new UIElementMargins(5, 2, 0, 0);
			appearance17.Image = ZenlaNia.Citavi.Shell.Properties.Resources.Lock;
			appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
			ultraStatusPanel18.Appearance = appearance17;
			ultraStatusPanel18.Key = "PdfPermissionInfo";
			ultraStatusPanel18.Width = 24;
			ultraStatusPanel19.Control = searchButton;
			ultraStatusPanel19.Key = "Search";
			ultraStatusPanel19.Padding = new Size(10, 0);
			ultraStatusPanel19.SizingMode = PanelSizingMode.Fixed;
			ultraStatusPanel19.Style = PanelStyle.Control;
			ultraStatusPanel19.Text = "Suchen";
			ultraStatusPanel19.Width = 120;
			ultraStatusPanel20.Control = pdfPageUpButton;
			ultraStatusPanel20.Key = "PdfPageUp";
			ultraStatusPanel20.Style = PanelStyle.Control;
			ultraStatusPanel20.Width = 24;
			ultraStatusPanel21.Control = pdfPageDownButton;
			ultraStatusPanel21.Key = "PdfPageDown";
			ultraStatusPanel21.Style = PanelStyle.Control;
			ultraStatusPanel21.Width = 24;
			ultraStatusPanel22.Key = "PdfLogicalPageNumber";
			ultraStatusPanel22.SizingMode = PanelSizingMode.Fixed;
			ultraStatusPanel22.Text = "    (S. 221)";
			ultraStatusPanel23.Control = pdfPageNumberEditor;
			ultraStatusPanel23.Key = "PdfPageNumber";
			ultraStatusPanel23.Padding = new Size(5, 0);
			ultraStatusPanel23.Style = PanelStyle.Control;
			ultraStatusPanel23.Width = 45;
			ultraStatusPanel24.Key = "PdfPageInfo";
			ultraStatusPanel24.SizingMode = PanelSizingMode.Fixed;
			ultraStatusPanel24.Text = "/1565";
			ultraStatusPanel25.Key = "StatusText";
			ultraStatusPanel25.SizingMode = PanelSizingMode.Spring;
			ultraStatusPanel25.Width = 200;
			ultraStatusPanel26.Control = progressBar;
			ultraStatusPanel26.Key = "Progress";
			ultraStatusPanel26.Style = PanelStyle.Control;
			ultraStatusPanel27.Control = fitWidthButton;
			ultraStatusPanel27.Key = "FitWidth";
			ultraStatusPanel27.Style = PanelStyle.Control;
			ultraStatusPanel27.Width = 36;
			ultraStatusPanel28.Control = fitHeightButton;
			ultraStatusPanel28.Key = "FitHeight";
			ultraStatusPanel28.Style = PanelStyle.Control;
			ultraStatusPanel28.Width = 36;
			ultraStatusPanel29.Control = zoomOutButton;
			ultraStatusPanel29.Key = "ZoomOut";
			ultraStatusPanel29.Style = PanelStyle.Control;
			ultraStatusPanel29.Width = 36;
			appearance18.BackColor = Color.White;
			ultraStatusPanel30.Appearance = appearance18;
			ultraStatusPanel30.Control = zoomValuePanel;
			ultraStatusPanel30.Key = "ZoomValue";
			ultraStatusPanel30.Style = PanelStyle.Control;
			ultraStatusPanel30.Width = 40;
			ultraStatusPanel31.Control = zoomInButton;
			ultraStatusPanel31.Key = "ZoomIn";
			ultraStatusPanel31.Style = PanelStyle.Control;
			ultraStatusPanel31.Width = 36;
			statusBar.Panels.AddRange(new UltraStatusPanel[]
				{
						ultraStatusPanel18,
						ultraStatusPanel19,
						ultraStatusPanel20,
						ultraStatusPanel21,
						ultraStatusPanel22,
						ultraStatusPanel23,
						ultraStatusPanel24,
						ultraStatusPanel25,
						ultraStatusPanel26,
						ultraStatusPanel27,
						ultraStatusPanel28,
						ultraStatusPanel29,
						ultraStatusPanel30,
						ultraStatusPanel31
				});
			statusBar.Size = new Size(803, 26);
			statusBar.TabIndex = 1;
			statusBar.Text = "statusBar1";
			statusBar.UseFlatMode = DefaultableBoolean.True;
			statusBar.UseOsThemes = DefaultableBoolean.False;
			statusBar.WrapText = false;
			toolTipManager.ContainingControl = this;
			toolTipManager.DisplayStyle = ToolTipDisplayStyle.Default;
			Controls.Add(mainTabControl);
			Controls.Add(_WebBrowserPreviewControl_Toolbars_Dock_Area_Left);
			Controls.Add(_WebBrowserPreviewControl_Toolbars_Dock_Area_Right);
			Controls.Add(_WebBrowserPreviewControl_Toolbars_Dock_Area_Bottom);
			Controls.Add(statusBar);
			Controls.Add(_WebBrowserPreviewControl_Toolbars_Dock_Area_Top);
			Name = "PreviewControl";
			Size = new Size(803, 502);
			browserBookmarksTabPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(browserBookmarksTreeView)).EndInit();
			browserSearchTabPage.ResumeLayout(false);
			browserSearchTabPage.PerformLayout();
			browserTabControlPage.ResumeLayout(false);
			browserSplitContainer.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(browserSplitContainer)).EndInit();
			browserSplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(browserNavigationTabControl)).EndInit();
			browserNavigationTabControl.ResumeLayout(false);
			fileNotFoundTabControlPage.ResumeLayout(false);
			fileNotFoundTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(fileNotFoundPictureBox)).EndInit();
			locationHasInvalidAddressTabControlPage.ResumeLayout(false);
			locationHasInvalidAddressTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(locationHasInvalidAddressPictureBox)).EndInit();
			pdfWpfTabControlPage.ResumeLayout(false);
			referenceHasNoLocationsTabControlPage.ResumeLayout(false);
			referenceHasNoLocationsTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(referenceHasNoLocationsRemoteUriAddPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(referenceHasNoLocationsLocalFileAddPictureBox)).EndInit();
			referenceQuotationsTabControlPage.ResumeLayout(false);
			referenceQuotationsTabControlPage.PerformLayout();
			windowsPreviewTabControlPage.ResumeLayout(false);
			windowsPreviewTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(windowsPreviewPictureBox)).EndInit();
			fileEntryPageTabControlPage.ResumeLayout(false);
			fileEntryPageTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(showFilePictureBox)).EndInit();
			imageViewerTabControlPage.ResumeLayout(false);
			imageViewerTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(imageViewerPictureBox)).EndInit();
			fileTypeNotSupportedTabControlPage.ResumeLayout(false);
			fileTypeNotSupportedTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(fileTypeNotSupportedPictureBox)).EndInit();
			downloadTabControlPage.ResumeLayout(false);
			downloadTabControlPage.PerformLayout();
			mediaPlayerTabControlPage.ResumeLayout(false);
			mediaPlayerTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(mediaPlayerPictureBox)).EndInit();
			errorTabControlPage.ResumeLayout(false);
			errorTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(errorPictureBox)).EndInit();
			noPreviewTabControlPage.ResumeLayout(false);
			knowledgeItemHasNoFileTabControlPage.ResumeLayout(false);
			knowledgeItemHasNoFileTabControlPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(knowledgeItemHasNoFileAddPictureBox)).EndInit();
			ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cloudAttachmendDownloadPictureBox)).EndInit();
			ultraTabPageControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cloudAttachmentUploadPictureBox)).EndInit();
			ultraTabPageControl3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cloudAttachmentProcessedPictureBox)).EndInit();
			ultraTabPageControl4.ResumeLayout(false);
			ultraTabPageControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(cloudAttachmentErrorPictureBox)).EndInit();
			ultraTabPageControl5.ResumeLayout(false);
			ultraTabPageControl6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cloudAttachmentOfflinePictureBox)).EndInit();
			zoomValuePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(zoomToolbar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(mainTabControl)).EndInit();
			mainTabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(toolbarsManager)).EndInit();
			((System.ComponentModel.ISupportInitialize)(statusBar)).EndInit();
			statusBar.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
