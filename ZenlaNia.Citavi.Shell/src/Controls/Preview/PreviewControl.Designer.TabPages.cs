using System.Windows.Forms;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
	public partial class PreviewControl
	{
		#region  Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewControl));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ZoomValue");
			this.fileEntryPageShowLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler ( this.showFileLabel_LinkClicked );
			
			this.imageViewerTabControlPage.Controls.Add(this.imageViewerSkipEntryPageLabel);
			this.imageViewerTabControlPage.Controls.Add(this.imageViewerInfoEditor);
			this.imageViewerTabControlPage.Controls.Add(this.imageViewerPictureBox);
			this.imageViewerTabControlPage.Controls.Add(this.imageViewerShowLabel);
			this.imageViewerTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.imageViewerTabControlPage.Name = "imageViewerTabControlPage";
			this.imageViewerTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// imageViewerSkipEntryPageLabel
			// 
			this.imageViewerSkipEntryPageLabel.Location = new System.Drawing.Point(83, 102);
			this.imageViewerSkipEntryPageLabel.Name = "imageViewerSkipEntryPageLabel";
			this.imageViewerSkipEntryPageLabel.Size = new System.Drawing.Size(218, 19);
			this.imageViewerSkipEntryPageLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.imageViewerSkipEntryPageLabel.TabIndex = 2;
			this.imageViewerSkipEntryPageLabel.TabStop = true;
			this.imageViewerSkipEntryPageLabel.Text = "Diese Datei immer direkt anzeigen";
			this.imageViewerSkipEntryPageLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.imageViewerSkipEntryPageLabel_LinkClicked);
			// 
			// imageViewerInfoEditor
			// 
			this.imageViewerInfoEditor.AllowCut = false;
			this.imageViewerInfoEditor.AllowPaste = false;
			this.imageViewerInfoEditor.AmbientBackColor = true;
			this.imageViewerInfoEditor.AutoHeight = true;
			this.imageViewerInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.imageViewerInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.imageViewerInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.imageViewerInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.imageViewerInfoEditor.Multiline = true;
			this.imageViewerInfoEditor.Name = "imageViewerInfoEditor";
			this.imageViewerInfoEditor.ReadOnly = true;
			this.imageViewerInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.imageViewerInfoEditor.Size = new System.Drawing.Size(422, 21);
			this.imageViewerInfoEditor.TabIndex = 1;
			this.imageViewerInfoEditor.Text = @"C:\image.jpg";
			// 
			// imageViewerPictureBox
			// 
			this.imageViewerPictureBox.Location = new System.Drawing.Point(35, 45);
			this.imageViewerPictureBox.Name = "imageViewerPictureBox";
			this.imageViewerPictureBox.Size = new System.Drawing.Size(32, 32);
			this.imageViewerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.imageViewerPictureBox.TabIndex = 7;
			this.imageViewerPictureBox.TabStop = false;
			// 
			// imageViewerShowLabel
			// 
			this.imageViewerShowLabel.Location = new System.Drawing.Point(83, 42);
			this.imageViewerShowLabel.Name = "imageViewerShowLabel";
			this.imageViewerShowLabel.Size = new System.Drawing.Size(89, 19);
			this.imageViewerShowLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.imageViewerShowLabel.TabIndex = 0;
			this.imageViewerShowLabel.TabStop = true;
			this.imageViewerShowLabel.Text = "Bild anzeigen";
			this.imageViewerShowLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.imageViewerShowLabel_LinkClicked);
			// 
			// fileTypeNotSupportedTabControlPage
			// 
			this.fileTypeNotSupportedTabControlPage.Controls.Add(this.fileTypeNotSupportedInfoEditor);
			this.fileTypeNotSupportedTabControlPage.Controls.Add(this.fileTypeNotSupportedPictureBox);
			this.fileTypeNotSupportedTabControlPage.Controls.Add(this.fileTypeNotSupportedOpenLabel);
			this.fileTypeNotSupportedTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.fileTypeNotSupportedTabControlPage.Name = "fileTypeNotSupportedTabControlPage";
			this.fileTypeNotSupportedTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// fileTypeNotSupportedInfoEditor
			// 
			this.fileTypeNotSupportedInfoEditor.AllowCut = false;
			this.fileTypeNotSupportedInfoEditor.AllowPaste = false;
			this.fileTypeNotSupportedInfoEditor.AmbientBackColor = true;
			this.fileTypeNotSupportedInfoEditor.AutoHeight = true;
			this.fileTypeNotSupportedInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.fileTypeNotSupportedInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.fileTypeNotSupportedInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fileTypeNotSupportedInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.fileTypeNotSupportedInfoEditor.Multiline = true;
			this.fileTypeNotSupportedInfoEditor.Name = "fileTypeNotSupportedInfoEditor";
			this.fileTypeNotSupportedInfoEditor.ReadOnly = true;
			this.fileTypeNotSupportedInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.fileTypeNotSupportedInfoEditor.Size = new System.Drawing.Size(422, 21);
			this.fileTypeNotSupportedInfoEditor.TabIndex = 1;
			this.fileTypeNotSupportedInfoEditor.Text = "XYZ-Dateien können nicht in der Vorschau angezeigt werden.";
			// 
			// fileTypeNotSupportedPictureBox
			// 
			this.fileTypeNotSupportedPictureBox.Location = new System.Drawing.Point(35, 45);
			this.fileTypeNotSupportedPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.fileTypeNotSupportedPictureBox.Name = "fileTypeNotSupportedPictureBox";
			this.fileTypeNotSupportedPictureBox.Size = new System.Drawing.Size(32, 32);
			this.fileTypeNotSupportedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.fileTypeNotSupportedPictureBox.TabIndex = 19;
			this.fileTypeNotSupportedPictureBox.TabStop = false;
			// 
			// fileTypeNotSupportedOpenLabel
			// 
			this.fileTypeNotSupportedOpenLabel.Location = new System.Drawing.Point(83, 42);
			this.fileTypeNotSupportedOpenLabel.Name = "fileTypeNotSupportedOpenLabel";
			this.fileTypeNotSupportedOpenLabel.Size = new System.Drawing.Size(122, 19);
			this.fileTypeNotSupportedOpenLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.fileTypeNotSupportedOpenLabel.TabIndex = 0;
			this.fileTypeNotSupportedOpenLabel.TabStop = true;
			this.fileTypeNotSupportedOpenLabel.Text = "In InDesign öffnen";
			this.fileTypeNotSupportedOpenLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.fileTypeNotSupportedOpenInAssociatedProgramLabel_LinkClicked);
			// 
			// downloadTabControlPage
			// 
			this.downloadTabControlPage.Controls.Add(this.cancelDownloadButton);
			this.downloadTabControlPage.Controls.Add(this.downloadInfoTextEditor);
			this.downloadTabControlPage.Controls.Add(this.downloadStatusLabel);
			this.downloadTabControlPage.Controls.Add(this.downloadProgressBar);
			this.downloadTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.downloadTabControlPage.Name = "downloadTabControlPage";
			this.downloadTabControlPage.Padding = new System.Windows.Forms.Padding(20);
			this.downloadTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// cancelDownloadButton
			// 
			this.cancelDownloadButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelDownloadButton.Image")));
			this.cancelDownloadButton.Location = new System.Drawing.Point(254, 41);
			this.cancelDownloadButton.Name = "cancelDownloadButton";
			this.cancelDownloadButton.Size = new System.Drawing.Size(22, 22);
			this.cancelDownloadButton.TabIndex = 2;
			this.cancelDownloadButton.Click+=new System.EventHandler(cancelDownloadButton_Click);
			// 
			// downloadInfoTextEditor
			// 
			this.downloadInfoTextEditor.AllowCut = false;
			this.downloadInfoTextEditor.AllowPaste = false;
			this.downloadInfoTextEditor.AmbientBackColor = true;
			this.downloadInfoTextEditor.AutoHeight = true;
			this.downloadInfoTextEditor.BackColor = System.Drawing.SystemColors.Control;
			this.downloadInfoTextEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.downloadInfoTextEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.downloadInfoTextEditor.Location = new System.Drawing.Point(83, 71);
			this.downloadInfoTextEditor.Multiline = true;
			this.downloadInfoTextEditor.Name = "downloadInfoTextEditor";
			this.downloadInfoTextEditor.ReadOnly = true;
			this.downloadInfoTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.downloadInfoTextEditor.Size = new System.Drawing.Size(296, 21);
			this.downloadInfoTextEditor.TabIndex = 0;
			this.downloadInfoTextEditor.Text = "{0} wird heruntergeladen";
			// 
			// downloadStatusLabel
			// 
			this.downloadStatusLabel.Location = new System.Drawing.Point(83, 97);
			this.downloadStatusLabel.Name = "downloadStatusLabel";
			this.downloadStatusLabel.Size = new System.Drawing.Size(39, 15);
			this.downloadStatusLabel.TabIndex = 3;
			this.downloadStatusLabel.Text = "Status";
			// 
			// downloadProgressBar
			// 
			this.downloadProgressBar.Location = new System.Drawing.Point(83, 42);
			this.downloadProgressBar.Name = "downloadProgressBar";
			this.downloadProgressBar.Size = new System.Drawing.Size(165, 19);
			this.downloadProgressBar.TabIndex = 1;
			// 
			// mediaPlayerTabControlPage
			// 
			this.mediaPlayerTabControlPage.Controls.Add(this.mediaPlayerSkipEntryPageLabel);
			this.mediaPlayerTabControlPage.Controls.Add(this.mediaPlayerInfoEditor);
			this.mediaPlayerTabControlPage.Controls.Add(this.mediaPlayerPictureBox);
			this.mediaPlayerTabControlPage.Controls.Add(this.mediaPlayerStartLabel);
			this.mediaPlayerTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.mediaPlayerTabControlPage.Name = "mediaPlayerTabControlPage";
			this.mediaPlayerTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// mediaPlayerSkipEntryPageLabel
			// 
			this.mediaPlayerSkipEntryPageLabel.Location = new System.Drawing.Point(83, 102);
			this.mediaPlayerSkipEntryPageLabel.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.mediaPlayerSkipEntryPageLabel.Name = "mediaPlayerSkipEntryPageLabel";
			this.mediaPlayerSkipEntryPageLabel.Size = new System.Drawing.Size(221, 19);
			this.mediaPlayerSkipEntryPageLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.mediaPlayerSkipEntryPageLabel.TabIndex = 2;
			this.mediaPlayerSkipEntryPageLabel.TabStop = true;
			this.mediaPlayerSkipEntryPageLabel.Text = "Diese Datei immer direkt abspielen";
			this.mediaPlayerSkipEntryPageLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mediaPlayerSkipEntryPageLabel_LinkClicked);
			// 
			// mediaPlayerInfoEditor
			// 
			this.mediaPlayerInfoEditor.AllowCut = false;
			this.mediaPlayerInfoEditor.AllowPaste = false;
			this.mediaPlayerInfoEditor.AmbientBackColor = true;
			this.mediaPlayerInfoEditor.AutoHeight = true;
			this.mediaPlayerInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.mediaPlayerInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.mediaPlayerInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.mediaPlayerInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.mediaPlayerInfoEditor.Multiline = true;
			this.mediaPlayerInfoEditor.Name = "mediaPlayerInfoEditor";
			this.mediaPlayerInfoEditor.ReadOnly = true;
			this.mediaPlayerInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.mediaPlayerInfoEditor.Size = new System.Drawing.Size(246, 21);
			this.mediaPlayerInfoEditor.TabIndex = 1;
			this.mediaPlayerInfoEditor.Text = "Beispiel.wmv";
			// 
			// mediaPlayerPictureBox
			// 
			this.mediaPlayerPictureBox.Location = new System.Drawing.Point(35, 45);
			this.mediaPlayerPictureBox.Name = "mediaPlayerPictureBox";
			this.mediaPlayerPictureBox.Size = new System.Drawing.Size(32, 32);
			this.mediaPlayerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.mediaPlayerPictureBox.TabIndex = 4;
			this.mediaPlayerPictureBox.TabStop = false;
			// 
			// mediaPlayerStartLabel
			// 
			this.mediaPlayerStartLabel.Location = new System.Drawing.Point(83, 42);
			this.mediaPlayerStartLabel.Name = "mediaPlayerStartLabel";
			this.mediaPlayerStartLabel.Size = new System.Drawing.Size(153, 19);
			this.mediaPlayerStartLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.mediaPlayerStartLabel.TabIndex = 0;
			this.mediaPlayerStartLabel.TabStop = true;
			this.mediaPlayerStartLabel.Text = "Film oder Ton abspielen";
			this.mediaPlayerStartLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mediaPlayerStartLabel_LinkClicked);
			// 
			// errorTabControlPage
			// 
			this.errorTabControlPage.Controls.Add(this.errorTitleLabel);
			this.errorTabControlPage.Controls.Add(this.errorInfoEditor);
			this.errorTabControlPage.Controls.Add(this.errorPictureBox);
			this.errorTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.errorTabControlPage.Name = "errorTabControlPage";
			this.errorTabControlPage.Padding = new System.Windows.Forms.Padding(20);
			this.errorTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// errorTitleLabel
			// 
			this.errorTitleLabel.Location = new System.Drawing.Point(83, 42);
			this.errorTitleLabel.Name = "errorTitleLabel";
			this.errorTitleLabel.Size = new System.Drawing.Size(178, 19);
			this.errorTitleLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL_Bold;
			this.errorTitleLabel.TabIndex = 9;
			this.errorTitleLabel.Text = "Es ist ein Fehler aufgetreten";
			// 
			// errorInfoEditor
			// 
			this.errorInfoEditor.AllowCut = false;
			this.errorInfoEditor.AllowPaste = false;
			this.errorInfoEditor.AmbientBackColor = true;
			this.errorInfoEditor.AutoHeight = true;
			this.errorInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.errorInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.errorInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.errorInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.errorInfoEditor.Multiline = true;
			this.errorInfoEditor.Name = "errorInfoEditor";
			this.errorInfoEditor.ReadOnly = true;
			this.errorInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.errorInfoEditor.Size = new System.Drawing.Size(413, 21);
			this.errorInfoEditor.TabIndex = 10;
			this.errorInfoEditor.Text = "Die Datei {0} ist möglicherweise defekt.";
			// 
			// errorPictureBox
			// 
			this.errorPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Exclamation32;
			this.errorPictureBox.Location = new System.Drawing.Point(35, 45);
			this.errorPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.errorPictureBox.Name = "errorPictureBox";
			this.errorPictureBox.Size = new System.Drawing.Size(32, 32);
			this.errorPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.errorPictureBox.TabIndex = 11;
			this.errorPictureBox.TabStop = false;
			// 
			// noPreviewTabControlPage
			// 
			this.noPreviewTabControlPage.Controls.Add(this.noPreviewTitleLabel);
			this.noPreviewTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.noPreviewTabControlPage.Name = "noPreviewTabControlPage";
			this.noPreviewTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// noPreviewTitleLabel
			// 
			this.noPreviewTitleLabel.AutoSize = false;
			this.noPreviewTitleLabel.Location = new System.Drawing.Point(83, 42);
			this.noPreviewTitleLabel.Margin = new System.Windows.Forms.Padding(0, 0, 10, 10);
			this.noPreviewTitleLabel.Name = "noPreviewTitleLabel";
			this.noPreviewTitleLabel.Size = new System.Drawing.Size(453, 430);
			this.noPreviewTitleLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL_Bold;
			this.noPreviewTitleLabel.TabIndex = 0;
			this.noPreviewTitleLabel.Text = "Keine Vorschau";
			// 
			// notesTabControlPage
			// 
			this.notesTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.notesTabControlPage.Name = "notesTabControlPage";
			this.notesTabControlPage.Padding = new System.Windows.Forms.Padding(10, PreviewTypeCacheExpirationSeconds, 10, 10);
			this.notesTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// knowledgeItemHasNoFileTabControlPage
			// 
			this.knowledgeItemHasNoFileTabControlPage.Controls.Add(this.knowledgeItemHasNoFileAddPictureBox);
			this.knowledgeItemHasNoFileTabControlPage.Controls.Add(this.knowledgeItemHasNoFileAddLabel);
			this.knowledgeItemHasNoFileTabControlPage.Controls.Add(this.knowledgeItemHasNoFileTitleLabel);
			this.knowledgeItemHasNoFileTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.knowledgeItemHasNoFileTabControlPage.Name = "knowledgeItemHasNoFileTabControlPage";
			this.knowledgeItemHasNoFileTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// knowledgeItemHasNoFileAddPictureBox
			// 
			this.knowledgeItemHasNoFileAddPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.LocationLocalFileAdd;
			this.knowledgeItemHasNoFileAddPictureBox.Location = new System.Drawing.Point(57, 73);
			this.knowledgeItemHasNoFileAddPictureBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.knowledgeItemHasNoFileAddPictureBox.Name = "knowledgeItemHasNoFileAddPictureBox";
			this.knowledgeItemHasNoFileAddPictureBox.Size = new System.Drawing.Size(16, 16);
			this.knowledgeItemHasNoFileAddPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.knowledgeItemHasNoFileAddPictureBox.TabIndex = 6;
			this.knowledgeItemHasNoFileAddPictureBox.TabStop = false;
			// 
			// knowledgeItemHasNoFileAddLabel
			// 
			this.knowledgeItemHasNoFileAddLabel.Location = new System.Drawing.Point(83, 71);
			this.knowledgeItemHasNoFileAddLabel.Name = "knowledgeItemHasNoFileAddLabel";
			this.knowledgeItemHasNoFileAddLabel.Size = new System.Drawing.Size(113, 19);
			this.knowledgeItemHasNoFileAddLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.knowledgeItemHasNoFileAddLabel.TabIndex = 4;
			this.knowledgeItemHasNoFileAddLabel.TabStop = true;
			this.knowledgeItemHasNoFileAddLabel.Text = "Datei hinzufügen";
			this.knowledgeItemHasNoFileAddLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.knowledgeItemHasNoFileAddLabel_LinkClicked);
			// 
			// knowledgeItemHasNoFileTitleLabel
			// 
			this.knowledgeItemHasNoFileTitleLabel.Location = new System.Drawing.Point(83, 42);
			this.knowledgeItemHasNoFileTitleLabel.Name = "knowledgeItemHasNoFileTitleLabel";
			this.knowledgeItemHasNoFileTitleLabel.Size = new System.Drawing.Size(335, 19);
			this.knowledgeItemHasNoFileTitleLabel.Style = ZenlaNia.Controls.LabelStyle.ContentTL_Bold;
			this.knowledgeItemHasNoFileTitleLabel.TabIndex = 3;
			this.knowledgeItemHasNoFileTitleLabel.Text = "Mit diesem Wissenselement ist keine Datei verknüpft.";
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.cloudAttachmendDownloadPictureBox);
			this.ultraTabPageControl1.Controls.Add(this.cloudDownloadInfoEditor);
			this.ultraTabPageControl1.Controls.Add(this.cloudDownloadProgressBar);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(803, 447);
			// 
			// cloudAttachmendDownloadPictureBox
			// 
			this.cloudAttachmendDownloadPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CloudFile_48;
			this.cloudAttachmendDownloadPictureBox.Location = new System.Drawing.Point(35, 45);
			this.cloudAttachmendDownloadPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.cloudAttachmendDownloadPictureBox.Name = "cloudAttachmendDownloadPictureBox";
			this.cloudAttachmendDownloadPictureBox.Size = new System.Drawing.Size(32, 32);
			this.cloudAttachmendDownloadPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.cloudAttachmendDownloadPictureBox.TabIndex = 12;
			this.cloudAttachmendDownloadPictureBox.TabStop = false;
			// 
			// cloudDownloadInfoEditor
			// 
			this.cloudDownloadInfoEditor.AllowCut = false;
			this.cloudDownloadInfoEditor.AllowPaste = false;
			this.cloudDownloadInfoEditor.AmbientBackColor = true;
			this.cloudDownloadInfoEditor.AutoHeight = true;
			this.cloudDownloadInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.cloudDownloadInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.cloudDownloadInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.cloudDownloadInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.cloudDownloadInfoEditor.Multiline = true;
			this.cloudDownloadInfoEditor.Name = "cloudDownloadInfoEditor";
			this.cloudDownloadInfoEditor.ReadOnly = true;
			this.cloudDownloadInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.cloudDownloadInfoEditor.Size = new System.Drawing.Size(296, 21);
			this.cloudDownloadInfoEditor.TabIndex = 2;
			this.cloudDownloadInfoEditor.Text = "{0} wird heruntergeladen";
			// 
			// cloudDownloadProgressBar
			// 
			this.cloudDownloadProgressBar.Location = new System.Drawing.Point(83, 42);
			this.cloudDownloadProgressBar.Name = "cloudDownloadProgressBar";
			this.cloudDownloadProgressBar.Size = new System.Drawing.Size(165, 19);
			this.cloudDownloadProgressBar.TabIndex = 3;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.cloudAttachmentUploadPictureBox);
			this.ultraTabPageControl2.Controls.Add(this.cloudUploadInfoEditor);
			this.ultraTabPageControl2.Controls.Add(this.cloudUploadProgressBar);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(803, 447);
			// 
			// cloudAttachmentUploadPictureBox
			// 
			this.cloudAttachmentUploadPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CloudFile_48;
			this.cloudAttachmentUploadPictureBox.Location = new System.Drawing.Point(35, 45);
			this.cloudAttachmentUploadPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.cloudAttachmentUploadPictureBox.Name = "cloudAttachmentUploadPictureBox";
			this.cloudAttachmentUploadPictureBox.Size = new System.Drawing.Size(32, 32);
			this.cloudAttachmentUploadPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.cloudAttachmentUploadPictureBox.TabIndex = 15;
			this.cloudAttachmentUploadPictureBox.TabStop = false;
			// 
			// cloudUploadInfoEditor
			// 
			this.cloudUploadInfoEditor.AllowCut = false;
			this.cloudUploadInfoEditor.AllowPaste = false;
			this.cloudUploadInfoEditor.AmbientBackColor = true;
			this.cloudUploadInfoEditor.AutoHeight = true;
			this.cloudUploadInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.cloudUploadInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.cloudUploadInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.cloudUploadInfoEditor.Location = new System.Drawing.Point(83, 71);
			this.cloudUploadInfoEditor.Multiline = true;
			this.cloudUploadInfoEditor.Name = "cloudUploadInfoEditor";
			this.cloudUploadInfoEditor.ReadOnly = true;
			this.cloudUploadInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.cloudUploadInfoEditor.Size = new System.Drawing.Size(296, 21);
			this.cloudUploadInfoEditor.TabIndex = 13;
			this.cloudUploadInfoEditor.Text = "{0} wird hochgeladen";
			// 
			// cloudUploadProgressBar
			// 
			this.cloudUploadProgressBar.Location = new System.Drawing.Point(83, 42);
			this.cloudUploadProgressBar.Name = "cloudUploadProgressBar";
			this.cloudUploadProgressBar.Size = new System.Drawing.Size(165, 19);
			this.cloudUploadProgressBar.TabIndex = 14;
			// 
			// ultraTabPageControl3
			// 
			this.ultraTabPageControl3.Controls.Add(this.cloudAttachmentProcessedInfoEditor);
			this.ultraTabPageControl3.Controls.Add(this.cloudAttachmentProcessedPictureBox);
			this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			this.ultraTabPageControl3.Size = new System.Drawing.Size(803, 447);
			// 
			// cloudAttachmentProcessedInfoEditor
			// 
			this.cloudAttachmentProcessedInfoEditor.AllowCut = false;
			this.cloudAttachmentProcessedInfoEditor.AllowPaste = false;
			this.cloudAttachmentProcessedInfoEditor.AmbientBackColor = true;
			this.cloudAttachmentProcessedInfoEditor.AutoHeight = true;
			this.cloudAttachmentProcessedInfoEditor.BackColor = System.Drawing.SystemColors.Control;
			this.cloudAttachmentProcessedInfoEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.cloudAttachmentProcessedInfoEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.cloudAttachmentProcessedInfoEditor.Location = new System.Drawing.Point(83, 52);
			this.cloudAttachmentProcessedInfoEditor.Multiline = true;
			this.cloudAttachmentProcessedInfoEditor.Name = "cloudAttachmentProcessedInfoEditor";
			this.cloudAttachmentProcessedInfoEditor.ReadOnly = true;
			this.cloudAttachmentProcessedInfoEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.cloudAttachmentProcessedInfoEditor.Size = new System.Drawing.Size(333, 21);
			this.cloudAttachmentProcessedInfoEditor.TabIndex = 17;
			this.cloudAttachmentProcessedInfoEditor.Text = "Das Attachment wartet auf die Verarbeitung auf dem Server ...";
			// 
			// cloudAttachmentProcessedPictureBox
			// 
			this.cloudAttachmentProcessedPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CloudServer_32;
			this.cloudAttachmentProcessedPictureBox.Location = new System.Drawing.Point(35, 45);
			this.cloudAttachmentProcessedPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.cloudAttachmentProcessedPictureBox.Name = "cloudAttachmentProcessedPictureBox";
			this.cloudAttachmentProcessedPictureBox.Size = new System.Drawing.Size(32, 32);
			this.cloudAttachmentProcessedPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.cloudAttachmentProcessedPictureBox.TabIndex = 16;
			this.cloudAttachmentProcessedPictureBox.TabStop = false;
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.cloudAttachmentErrorTryAgain);
			this.ultraTabPageControl4.Controls.Add(this.cloudAttachmentErrorEditor);
			this.ultraTabPageControl4.Controls.Add(this.cloudAttachmentErrorPictureBox);
			this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			this.ultraTabPageControl4.Size = new System.Drawing.Size(803, 447);
			// 
			// cloudAttachmentErrorTryAgain
			// 
			this.cloudAttachmentErrorTryAgain.Location = new System.Drawing.Point(79, 83);
			this.cloudAttachmentErrorTryAgain.Margin = new System.Windows.Forms.Padding(0, 10, 0, 10);
			this.cloudAttachmentErrorTryAgain.Name = "cloudAttachmentErrorTryAgain";
			this.cloudAttachmentErrorTryAgain.Size = new System.Drawing.Size(115, 19);
			this.cloudAttachmentErrorTryAgain.Style = ZenlaNia.Controls.LabelStyle.ContentTL;
			this.cloudAttachmentErrorTryAgain.TabIndex = 20;
			this.cloudAttachmentErrorTryAgain.TabStop = true;
			this.cloudAttachmentErrorTryAgain.Text = "Erneut versuchen";
			this.cloudAttachmentErrorTryAgain.LinkClicked += new LinkLabelLinkClickedEventHandler(this.TryAgainLinkClicked);
			// 
			// cloudAttachmentErrorEditor
			// 
			this.cloudAttachmentErrorEditor.AllowCut = false;
			this.cloudAttachmentErrorEditor.AllowPaste = false;
			this.cloudAttachmentErrorEditor.AmbientBackColor = true;
			this.cloudAttachmentErrorEditor.AutoHeight = true;
			this.cloudAttachmentErrorEditor.BackColor = System.Drawing.SystemColors.Control;
			this.cloudAttachmentErrorEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.cloudAttachmentErrorEditor.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.cloudAttachmentErrorEditor.Location = new System.Drawing.Point(83, 52);
			this.cloudAttachmentErrorEditor.Multiline = true;
			this.cloudAttachmentErrorEditor.Name = "cloudAttachmentErrorEditor";
			this.cloudAttachmentErrorEditor.ReadOnly = true;
			this.cloudAttachmentErrorEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.cloudAttachmentErrorEditor.Size = new System.Drawing.Size(413, 21);
			this.cloudAttachmentErrorEditor.TabIndex = 19;
			this.cloudAttachmentErrorEditor.Text = "Es ist ein Fehler aufgetreten.";
			// 
			// cloudAttachmentErrorPictureBox
			// 
			this.cloudAttachmentErrorPictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CloudError_32x;
			this.cloudAttachmentErrorPictureBox.Location = new System.Drawing.Point(35, 45);
			this.cloudAttachmentErrorPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.cloudAttachmentErrorPictureBox.Name = "cloudAttachmentErrorPictureBox";
			this.cloudAttachmentErrorPictureBox.Size = new System.Drawing.Size(32, 32);
			this.cloudAttachmentErrorPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.cloudAttachmentErrorPictureBox.TabIndex = 18;
			this.cloudAttachmentErrorPictureBox.TabStop = false;
			// 
			// ultraTabPageControl5
			// 
			this.ultraTabPageControl5.Controls.Add(this.textEditorAttaching);
			this.ultraTabPageControl5.Controls.Add(this.progressBarAttaching);
			this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl5.Name = "ultraTabPageControl5";
			this.ultraTabPageControl5.Size = new System.Drawing.Size(803, 447);
			// 
			// textEditorAttaching
			// 
			this.textEditorAttaching.AllowCut = false;
			this.textEditorAttaching.AllowPaste = false;
			this.textEditorAttaching.AmbientBackColor = true;
			this.textEditorAttaching.AutoHeight = true;
			this.textEditorAttaching.BackColor = System.Drawing.SystemColors.Control;
			this.textEditorAttaching.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.textEditorAttaching.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textEditorAttaching.Location = new System.Drawing.Point(83, 71);
			this.textEditorAttaching.Multiline = true;
			this.textEditorAttaching.Name = "textEditorAttaching";
			this.textEditorAttaching.ReadOnly = true;
			this.textEditorAttaching.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.textEditorAttaching.Size = new System.Drawing.Size(296, 21);
			this.textEditorAttaching.TabIndex = 15;
			this.textEditorAttaching.Text = "{0} wird angefügt";
			// 
			// progressBarAttaching
			// 
			this.progressBarAttaching.Location = new System.Drawing.Point(83, 42);
			this.progressBarAttaching.Name = "progressBarAttaching";
			this.progressBarAttaching.Size = new System.Drawing.Size(165, 19);
			this.progressBarAttaching.TabIndex = 16;
			// 
			// referenceAffiliationTabControlPage
			// 
			this.referenceAffiliationTabControlPage.Location = new System.Drawing.Point(-10000, -10000);
			this.referenceAffiliationTabControlPage.Name = "referenceAffiliationTabControlPage";
			this.referenceAffiliationTabControlPage.Padding = new System.Windows.Forms.Padding(10, PreviewTypeCacheExpirationSeconds, 10, 10);
			this.referenceAffiliationTabControlPage.Size = new System.Drawing.Size(803, 447);
			// 
			// ultraTabPageControl6
			// 
			this.ultraTabPageControl6.Controls.Add(this.cloudAttachmentOfflineLabel);
			this.ultraTabPageControl6.Controls.Add(this.cloudAttachmentOfflinePictureBox);
			this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl6.Name = "ultraTabPageControl6";
			this.ultraTabPageControl6.Size = new System.Drawing.Size(803, 447);
			// 
			// cloudAttachmentOfflineLabel
			// 
			this.cloudAttachmentOfflineLabel.AllowCut = false;
			this.cloudAttachmentOfflineLabel.AllowPaste = false;
			this.cloudAttachmentOfflineLabel.AmbientBackColor = true;
			this.cloudAttachmentOfflineLabel.AutoHeight = true;
			this.cloudAttachmentOfflineLabel.BackColor = System.Drawing.SystemColors.Control;
			this.cloudAttachmentOfflineLabel.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.cloudAttachmentOfflineLabel.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.cloudAttachmentOfflineLabel.Location = new System.Drawing.Point(83, 52);
			this.cloudAttachmentOfflineLabel.Multiline = true;
			this.cloudAttachmentOfflineLabel.Name = "cloudAttachmentOfflineLabel";
			this.cloudAttachmentOfflineLabel.ReadOnly = true;
			this.cloudAttachmentOfflineLabel.SelectionMode = ZenlaNia.Controls.SelectionMode.ReadingOnly;
			this.cloudAttachmentOfflineLabel.Size = new System.Drawing.Size(506, 21);
			this.cloudAttachmentOfflineLabel.TabIndex = 21;
			this.cloudAttachmentOfflineLabel.Text = "Das Attachment steht offline nicht zur Verfügung.";
			// 
			// cloudAttachmentOfflinePictureBox
			// 
			this.cloudAttachmentOfflinePictureBox.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.CloudWarning_32x;
			this.cloudAttachmentOfflinePictureBox.Location = new System.Drawing.Point(35, 45);
			this.cloudAttachmentOfflinePictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.cloudAttachmentOfflinePictureBox.Name = "cloudAttachmentOfflinePictureBox";
			this.cloudAttachmentOfflinePictureBox.Size = new System.Drawing.Size(32, 32);
			this.cloudAttachmentOfflinePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.cloudAttachmentOfflinePictureBox.TabIndex = 20;
			this.cloudAttachmentOfflinePictureBox.TabStop = false;
			// 
			// searchButton
			// 
			this.searchButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.searchButton.BackColor = System.Drawing.Color.Transparent;
			this.searchButton.CausesValidation = false;
			this.searchButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.SearchMagnifier;
			this.searchButton.Location = new System.Drawing.Point(41, 2);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(100, 24);
			this.searchButton.TabIndex = 25;
			this.searchButton.Text = "Suchen";
			this.searchButton.UseVisualStyleBackColor = false;
			this.searchButton.Visible = false;
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// pdfPageUpButton
			// 
			this.pdfPageUpButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pdfPageUpButton.BackColor = System.Drawing.Color.Transparent;
			this.pdfPageUpButton.CausesValidation = false;
			this.pdfPageUpButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowWhiteBlueUp;
			this.pdfPageUpButton.Location = new System.Drawing.Point(153, 2);
			this.pdfPageUpButton.Name = "pdfPageUpButton";
			this.pdfPageUpButton.Size = new System.Drawing.Size(24, 24);
			this.pdfPageUpButton.TabIndex = 25;
			this.pdfPageUpButton.UseVisualStyleBackColor = false;
			this.pdfPageUpButton.Visible = false;
			this.pdfPageUpButton.Click += new System.EventHandler(this.pdfPageUpButton_Click);
			// 
			// pdfPageDownButton
			// 
			this.pdfPageDownButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.pdfPageDownButton.BackColor = System.Drawing.Color.Transparent;
			this.pdfPageDownButton.CausesValidation = false;
			this.pdfPageDownButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ArrowWhiteBlueDown;
			this.pdfPageDownButton.Location = new System.Drawing.Point(179, 2);
			this.pdfPageDownButton.Name = "pdfPageDownButton";
			this.pdfPageDownButton.Size = new System.Drawing.Size(24, 24);
			this.pdfPageDownButton.TabIndex = 25;
			this.pdfPageDownButton.UseVisualStyleBackColor = false;
			this.pdfPageDownButton.Visible = false;
			this.pdfPageDownButton.Click += new System.EventHandler(this.pdfPageDownButton_Click);
			// 
			// pdfPageNumberEditor
			// 
			this.pdfPageNumberEditor.CausesValidation = false;
			this.pdfPageNumberEditor.EnterBehavior = ZenlaNia.Controls.TextEditorEnterBehavior.NextContolWithoutReturn;
			this.pdfPageNumberEditor.Location = new System.Drawing.Point(270, 2);
			this.pdfPageNumberEditor.Name = "pdfPageNumberEditor";
			this.pdfPageNumberEditor.Size = new System.Drawing.Size(35, 24);
			this.pdfPageNumberEditor.TabIndex = 5;
			this.pdfPageNumberEditor.TabStop = false;
			this.pdfPageNumberEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pdfPageNumberEditor_KeyDown);
			this.pdfPageNumberEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pdfPageNumberEditor_KeyPress);
			this.pdfPageNumberEditor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.pdfPageNumberEditor_KeyUp);
			this.pdfPageNumberEditor.Leave += new System.EventHandler(this.pdfPageNumberEditor_Leave);
			// 
			// progressBar
			// 
			this.progressBar.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
			this.progressBar.ForeColor = ZenlaNia.Drawing.KnownColors.DarkDarkBrown;
			this.progressBar.Location = new System.Drawing.Point(509, 2);
			this.progressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(100, 24);
			this.progressBar.TabIndex = 0;
			this.progressBar.Visible = false;
			// 
			// fitWidthButton
			// 
			this.fitWidthButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.fitWidthButton.BackColor = System.Drawing.Color.Transparent;
			this.fitWidthButton.CausesValidation = false;
			this.fitWidthButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FitWidth;
			this.fitWidthButton.Location = new System.Drawing.Point(611, 2);
			this.fitWidthButton.Name = "fitWidthButton";
			this.fitWidthButton.Size = new System.Drawing.Size(36, 24);
			this.fitWidthButton.TabIndex = 25;
			this.fitWidthButton.UseVisualStyleBackColor = false;
			this.fitWidthButton.Visible = false;
			this.fitWidthButton.Click += new System.EventHandler(this.fitWidthButton_Click);
			// 
			// fitHeightButton
			// 
			this.fitHeightButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.fitHeightButton.BackColor = System.Drawing.Color.Transparent;
			this.fitHeightButton.CausesValidation = false;
			this.fitHeightButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.FitHeight;
			this.fitHeightButton.Location = new System.Drawing.Point(649, 2);
			this.fitHeightButton.Name = "fitHeightButton";
			this.fitHeightButton.Size = new System.Drawing.Size(36, 24);
			this.fitHeightButton.TabIndex = 25;
			this.fitHeightButton.UseVisualStyleBackColor = false;
			this.fitHeightButton.Visible = false;
			this.fitHeightButton.Click += new System.EventHandler(this.fitHeightButton_Click);
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.zoomOutButton.BackColor = System.Drawing.Color.Transparent;
			this.zoomOutButton.CausesValidation = false;
			this.zoomOutButton.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.ZoomOut;
			this.zoomOutButton.Location = new System.Drawing.Point(687, 2);
			this.zoomOutButton.Name = "zoomOutButton";
			this.zoomOutButton.Size = new System.Drawing.Size(36, 24);
			this.zoomOutButton.TabIndex = 25;
			this.zoomOutButton.UseVisualStyleBackColor = false;
			this.zoomOutButton.Visible = false;
			this.zoomOutButton.Click += new System.EventHandler(this.zoomOutButton_Click);
			// 
			// zoomValuePanel
			// 
			this.zoomValuePanel.BackColor = System.Drawing.Color.White;
			this.zoomValuePanel.Controls.Add(this._zoomValuePanel_Toolbars_Dock_Area_Left);
			this.zoomValuePanel.Controls.Add(this._zoomValuePanel_Toolbars_Dock_Area_Right);
			this.zoomValuePanel.Controls.Add(this._zoomValuePanel_Toolbars_Dock_Area_Bottom);
			this.zoomValuePanel.Controls.Add(this._zoomValuePanel_Toolbars_Dock_Area_Top);
			this.zoomValuePanel.Location = new System.Drawing.Point(725, 2);
			this.zoomValuePanel.Name = "zoomValuePanel";
			this.zoomValuePanel.Size = new System.Drawing.Size(40, 24);
			this.zoomValuePanel.TabIndex = 2;
			// 
			// _zoomValuePanel_Toolbars_Dock_Area_Left
			// 
			this._zoomValuePanel_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._zoomValuePanel_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._zoomValuePanel_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._zoomValuePanel_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.FromArgb(( (int)( ( (byte)( 103 ) ) ) ), ( (int)( ( (byte)( 20 ) ) ) ), ( (int)( ( (byte)( 120 ) ) ) ));
			this._zoomValuePanel_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 21);
			this._zoomValuePanel_Toolbars_Dock_Area_Left.Name = "_zoomValuePanel_Toolbars_Dock_Area_Left";
			this._zoomValuePanel_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 3);
			this._zoomValuePanel_Toolbars_Dock_Area_Left.ToolbarsManager = this.zoomToolbar;
			// 
			// zoomToolbar
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.BorderColor = System.Drawing.Color.White;
			appearance1.ForeColor = System.Drawing.Color.FromArgb(( (int)( ( (byte)( 103 ) ) ) ), ( (int)( ( (byte)( 20 ) ) ) ), ( (int)( ( (byte)( 120 ) ) ) ));
			this.zoomToolbar.Appearance = appearance1;
			this.zoomToolbar.DesignerFlags = 1;
			this.zoomToolbar.DockWithinContainer = this.zoomValuePanel;
			this.zoomToolbar.DrawLineBelow = false;
			this.zoomToolbar.ImageSizeLarge = new System.Drawing.Size(16, 16);
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			this.zoomToolbar.MenuSettings.Appearance = appearance2;
			this.zoomToolbar.SettingsKey = "PreviewControl.zoomToolbar";
			this.zoomToolbar.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1});
			ultraToolbar1.Text = "Standard";
			this.zoomToolbar.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			this.zoomToolbar.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.zoomToolbar.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.False;
			
		}
		#endregion
	}
}
