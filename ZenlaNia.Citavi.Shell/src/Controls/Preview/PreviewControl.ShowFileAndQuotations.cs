/*
 * Picks and fills the pages of the preview control: a quotation list that mirrors a source
 * quotation repeater, the content of the active reference, info pages for references without
 * locations or with unusable addresses, and file previews. ShowFile first checks that the local
 * file exists, then lets EvaluatePreviewType choose a viewer by file extension or, for web
 * addresses, by the content type a HEAD request reports, and dispatches to that viewer. The
 * Windows shell preview goes through an entry page unless the entry page is skipped;
 * ShowWindowsPreview2 then hosts the preview handler. Selected text can be copied out of that
 * preview with a simulated Ctrl+C to create a new quotation. The methods share _activeUri,
 * _activeReference, _addressOwner, _activeLocation and _style, and most of them end by switching
 * ActivePreviewType.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Citavi.Shell.Controls.Preview;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Resources = ZenlaNia.Resources;
using ControlTexts = ZenlaNia.Resources.ControlTexts;
using System.Threading;
using Microsoft.WindowsAPICodePack.Dialogs;
using ZenlaNia.WordProcessing;
using QuotationType = ZenlaNia.Citavi.QuotationType;
using GdPicture;
using Color = System.Drawing.Color;

namespace ZenlaNia.Citavi.Shell.Controls.Preview
{
  public partial class PreviewControl : CitaviUserControl, IObserveChildControls
  {
    #region Private Methods

    /// <summary>
    /// Shows the quotations of a reference by mirroring a source repeater: its selection if
    /// anything is selected, otherwise its whole data source. The preview repeater is built on the
    /// first call and reused afterwards. Subscriptions on both repeaters are started at the end so
    /// that later changes keep the mirror current.
    /// </summary>
    void ShowReferenceQuotations(QuotationSmartRepeater sourceSmartRepeater)
    {
      // Label texts are looked up from resources once per control instance; the flag stops the
      // lookup on later calls.
      if (!_referenceQuotationsLocalized)
      {
        _referenceQuotationsLocalized = true;
        referenceQuotationsInfoLabel.Text = ControlTexts.PreviewControl_referenceQuotationsInfoLabel;
      }

      if (_referenceQuotationsPreviewSmartRepeater == null)
      {
        _referenceQuotationsPreviewSmartRepeater = new KnowledgeItemPreviewSmartRepeater();
        _referenceQuotationsPreviewSmartRepeater.AutoSelectAfterDataSourceChange = false;
        _referenceQuotationsPreviewSmartRepeater.KnowledgeItemComposition = Program.Settings.MainForm.ReferenceEditorQuotationPreviewComposition;
        _referenceQuotationsPreviewSmartRepeater.ShowLineBetweenRows = true;
        _referenceQuotationsPreviewSmartRepeater.ShowBottomLine = true;
        _referenceQuotationsPreviewSmartRepeater.Dock = DockStyle.Fill;
        // The form's color scheme is applied only when the top-level control is a FormBase;
        // otherwise the repeater keeps its own colors.
        if (TopLevelControl is ZenlaNia.Controls.FormBase formBase)
          _referenceQuotationsPreviewSmartRepeater.ChangeColorScheme(formBase.ColorScheme);
        referenceQuotationsTabControlPage.Controls.Add(_referenceQuotationsPreviewSmartRepeater);
      }

      ActivePreviewType = PreviewType.ReferenceQuotations;

      // Stored so that the change handlers below can read the source's current data source and
      // selection.
      _referenceQuotationsSourceSmartRepeater = sourceSmartRepeater;
      // A null or empty selection falls back to the whole list: with 12 quotations and none
      // selected, all 12 are shown; with 2 selected, only those 2.
      if (sourceSmartRepeater.SelectedItems == null || !sourceSmartRepeater.SelectedItems.Any())
        _referenceQuotationsPreviewSmartRepeater.DataSource = sourceSmartRepeater.DataSource;
      else
        _referenceQuotationsPreviewSmartRepeater.DataSource = sourceSmartRepeater.SelectedItems;

      // Visibility follows the source's data source, not what the preview shows, so the info label
      // appears only when the reference has no quotations at all.
      if (sourceSmartRepeater.DataSource == null || !sourceSmartRepeater.DataSource.Any())
      {
        _referenceQuotationsPreviewSmartRepeater.Visible = false;
        referenceQuotationsInfoLabel.Visible = true;
      }
      else
      {
        _referenceQuotationsPreviewSmartRepeater.Visible = true;
        referenceQuotationsInfoLabel.Visible = false;
      }

      ObserveReferenceQuotationsSourceSmartRepeater(true);
      ObserveReferenceQuotationsPreviewSmartRepeater(true);
    }

    /// <summary>
    /// Opens the double-clicked quotation in the knowledge item form. With Alt held it goes through
    /// the ProjectShellForm at the top level; otherwise the row, acting as an in-place editor
    /// parent, first records which control and mouse event received the click.
    /// </summary>
    void referenceQuotationsPreviewSmartRepeater_RowDoubleClick(object sender, SmartRepeaterRowMouseEventArgs<KnowledgeItem> e)
    {
      // A handler that ran earlier has already dealt with the click.
      if (e.Handled)
        return;

      try
      {
        // The finally block restores the default cursor on every exit path, including the early
        // return when the top-level control is not a ProjectShellForm.
        TopLevelControl.Cursor = Cursors.WaitCursor;

        if ((ModifierKeys & Keys.Alt) == Keys.Alt)
        {
          var projectShellForm = TopLevelControl as ProjectShellForm;
          if (projectShellForm == null)
            return;

          projectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(projectShellForm, e.Row.ListItem);
        }
        else
        {
          var parent = (IKnowledgeItemTextInplaceEditorParent)e.Row;
          parent.SetInitialFocusInfo(e.Control, e);
          parent.ProjectShellForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(parent);
        }
      }
      finally
      {
        TopLevelControl.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Paired with the DataSourceChanging handler below. That handler detaches from the outgoing
    /// collections, and this one attaches to the new ones. Both act only while SelectedItems is not
    /// null.
    /// </summary>
    void referenceQuotationsSourceSmartRepeater_DataSourceChanged(object sender, EventArgs e)
    {
      if (_referenceQuotationsSourceSmartRepeater.SelectedItems != null)
      {
        ObserveReferenceQuotationsSourceSmartRepeater_DataSource(true);
        ObserveReferenceQuotationsSourceSmartRepeater_SelectedItems(true);
      }
    }

    /// <summary>
    /// Detaching before the swap means that no handler stays attached to a collection that the
    /// source no longer uses.
    /// </summary>
    void referenceQuotationsSourceSmartRepeater_DataSourceChanging(object sender, SmartRepeaterDataSourceChangingEventArgs<KnowledgeItem> e)
    {
      if (_referenceQuotationsSourceSmartRepeater.SelectedItems != null)
      {
        ObserveReferenceQuotationsSourceSmartRepeater_DataSource(false);
        ObserveReferenceQuotationsSourceSmartRepeater_SelectedItems(false);
      }
    }

    /// <summary>
    /// Reapplies the rule from ShowReferenceQuotations when items are added to or removed from the
    /// source list. For example, the info label comes back when the last quotation is deleted.
    /// </summary>
    void referenceQuotationsSourceSmartRepeater_DataSource_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
    {
      if (_referenceQuotationsSourceSmartRepeater.DataSource == null || !_referenceQuotationsSourceSmartRepeater.DataSource.Any())
      {
        _referenceQuotationsPreviewSmartRepeater.Visible = false;
        referenceQuotationsInfoLabel.Visible = true;
      }
      else
      {
        _referenceQuotationsPreviewSmartRepeater.Visible = true;
        referenceQuotationsInfoLabel.Visible = false;
      }
    }

    /// <summary>
    /// Keeps the preview in step with the selection. An emptied selection brings back the whole
    /// data source, and any other selection shows the selection collection itself. The reference
    /// comparisons avoid assigning the same collection again. EndUpdate sits in finally so that the
    /// repeater never stays in update mode if an assignment throws.
    /// </summary>
    void referenceQuotationsSourceSmartRepeater_SelectedItems_CollectionChanged(object sender, CollectionChangedEventArgs<KnowledgeItem> e)
    {
      try
      {
        _referenceQuotationsPreviewSmartRepeater.BeginUpdate();
        if (!_referenceQuotationsSourceSmartRepeater.SelectedItems.Any())
        {
          if (_referenceQuotationsPreviewSmartRepeater.DataSource != _referenceQuotationsSourceSmartRepeater.DataSource)
          {
            _referenceQuotationsPreviewSmartRepeater.DataSource = _referenceQuotationsSourceSmartRepeater.DataSource;
          }
        }
        else if (_referenceQuotationsPreviewSmartRepeater.DataSource != _referenceQuotationsSourceSmartRepeater.SelectedItems)
        {
          _referenceQuotationsPreviewSmartRepeater.DataSource = _referenceQuotationsSourceSmartRepeater.SelectedItems;
        }
      }
      finally
      {
        _referenceQuotationsPreviewSmartRepeater.EndUpdate();
      }
    }

    /// <summary>
    /// Shows the active reference in the content repeater, which is built on first use. Each call
    /// wraps _activeReference in a new one-item collection, so a changed active reference is picked
    /// up. abstractOnly is passed to the repeater's AbstractOnly property.
    /// </summary>
    void ShowReferenceContent(bool abstractOnly = false)
    {
      if (_referenceContentSmartRepeater == null)
      {
        _referenceContentSmartRepeater = new ReferenceContentSmartRepeater();
        _referenceContentSmartRepeater.SelectionColorMember = ColorSchemeMember.None;
        _referenceContentSmartRepeater.Dock = DockStyle.Fill;
        if (TopLevelControl is FormBase formBase)
          _referenceContentSmartRepeater.ChangeColorScheme(formBase.ColorScheme);
        referenceContentTabControlPage.Controls.Add(_referenceContentSmartRepeater);
      }

      ActivePreviewType = PreviewType.ReferenceContent;
      _referenceContentSmartRepeater.AbstractOnly = abstractOnly;
      _referenceContentSmartRepeater.DataSource = new NotificationCollection<Reference>(false, false, false, false) { _activeReference };
    }

    /// <summary>
    /// Only localizes the two link labels and switches to the page; the page content itself comes
    /// from the designer.
    /// </summary>
    void ShowReferenceHasNoLocations()
    {
      if (!_referenceHasNoLocationsLocalized)
      {
        _referenceHasNoLocationsLocalized = true;
        newLocationFileUriLabel.Text = ControlTexts.PreviewControl_newLocationFileUriLabel;
        newLocationRemoteUriLabel.Text = ControlTexts.PreviewControl_newLocationRemoteUriLabel;
      }

      ActivePreviewType = PreviewType.ReferenceHasNoLocations;
    }

    /// <summary>
    /// This handler and the two that follow hand the work to the top-level form as named commands
    /// for the active reference. If that form does not implement ICanPerformCommand, the click does
    /// nothing.
    /// </summary>
    void findFullTextLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var canPerformCommandHost = TopLevelControl as ICanPerformCommand;
      if (canPerformCommandHost == null)
        return;
      canPerformCommandHost.PerformCommand("FindFullText", _activeReference);
    }

    void newLocationFileUriLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var canPerformCommandHost = TopLevelControl as ICanPerformCommand;
      if (canPerformCommandHost == null)
        return;
      canPerformCommandHost.PerformCommand("NewLocationLocalFileUri", _activeReference);
    }

    void newLocationRemoteUriLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var canPerformCommandHost = TopLevelControl as ICanPerformCommand;
      if (canPerformCommandHost == null)
        return;
      canPerformCommandHost.PerformCommand("NewLocationRemoteUri", _activeReference);
    }

    /// <summary>
    /// Shows the page for a location whose address cannot be used. The address is set in bold
    /// inside the info text, and the text is then wrapped around the delete link.
    /// </summary>
    void ShowLocationHasInvalidAddress()
    {
      if (!_locationHasInvalidAddressLocalized)
      {
        _locationHasInvalidAddressLocalized = true;
        locationHasInvalidAddressEditLocationLabel.Text = ControlTexts.PreviewControl_locationHasInvalidAddressEditLocationLabel;
        locationHasInvalidAddressDeleteLocationLabel.Text = ControlTexts.PreviewControl_locationHasInvalidAddressDeleteLocationLabel;
      }

      // The address is cast to string and _addressOwner is dereferenced, so this page expects an
      // address owner to be set.
      FormatStringBold(locationHasInvalidAddressInfoEditor, ControlTexts.PreviewControl_locationHasInvalidAddressInfoEditor, (string)_addressOwner.Address);
      Wrap(locationHasInvalidAddressInfoEditor, new WrapInfo(locationHasInvalidAddressDeleteLocationLabel, 10));

      // Without write permission, the icon and the edit and delete links are hidden. The info text
      // then moves up, taking its top from fileNotFoundEditLocationLabel.
      if (!HasWritePermissions)
      {
        locationHasInvalidAddressPictureBox.Visible = false;
        locationHasInvalidAddressEditLocationLabel.Visible = false;
        locationHasInvalidAddressDeleteLocationLabel.Visible = false;
        locationHasInvalidAddressInfoEditor.Top = fileNotFoundEditLocationLabel.Top;
      }

      ActivePreviewType = PreviewType.LocationHasInvalidAddress;
    }

    /// <summary>
    /// Builds the entry page shown before a file: its icon, a labelled description of the address,
    /// and links to show the file or to skip this page in future.
    /// </summary>
    void ShowFileEntryPage()
    {
      if (!_fileEntryPageLocalized)
      {
        _fileEntryPageLocalized = true;
        fileEntryPageShowLabel.Text = ControlTexts.PreviewControl_fileEntryPageShowLabel;
        fileEntryPageSkipEntryPageLabel.Text = ControlTexts.PreviewControl_fileEntryPageSkipEntryPageLabel;
      }

      // In the quotation repeater style both links are hidden, and the info text moves up to where
      // the show link was.
      if (_style == PreviewControlStyle.QuotationSmartRepeater)
      {
        fileEntryPageShowLabel.Visible = false;
        fileEntryPageSkipEntryPageLabel.Visible = false;
        fileEntryPageInfoEditor.Top = fileEntryPageShowLabel.Top;
      }

      showFilePictureBox.Image = _activeUri.GetIcon(UriUtility.IconSize.Small);

      // The picture box takes exactly the width and height of the icon returned for the URI.
      showFilePictureBox.Height = showFilePictureBox.Image.Height;
      showFilePictureBox.Width = showFilePictureBox.Image.Width;

      fileEntryPageInfoEditor.ResetText();

      // Without an address owner the template is just "{0}", so the URI is shown without a label.
      string informationTemplate = _addressOwner == null ? "{0}" : _addressOwner.Address.GetLabel() + " {0}";

      // The owner's own text is used only when its address resolves to the very URI being shown
      // and is an attachment or an absolute file. Otherwise the URI is shown in Linked format, for
      // example when a remote address is being previewed from a local copy.
      if (_addressOwner != null && _addressOwner.Address.Resolve() is Uri resolvedUri && resolvedUri == _activeUri && (_addressOwner.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
                                                                                                                     _addressOwner.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri))
      {
        fileEntryPageInfoEditor.Text = string.Format(informationTemplate, _addressOwner.ToString());
      }
      else
      {
        fileEntryPageInfoEditor.Text = string.Format(informationTemplate, _activeUri.ToString(UriFormatStyle.Linked));
      }
      // Gray formatting and wrapping work on the text just assigned, so they must follow the
      // assignment.
      FormatBracketsFontGray(fileEntryPageInfoEditor);
      Wrap(fileEntryPageInfoEditor, new WrapInfo(fileEntryPageSkipEntryPageLabel, 10));

      ActivePreviewType = PreviewType.FileEntryPage;
    }

    /// <summary>
    /// Shows the local file of the active URI in the viewer that fits its type. A cached copy of a remote file was asked
    /// for by the user, so it skips the entry pages.
    /// </summary>
    void ShowFile(PreviewBehaviour previewBehaviour = PreviewBehaviour.Auto)
    {
      if (!System.IO.File.Exists(_activeUri.GetLocalPathSafe()))
      {
        ShowFileNotFound();
        return;
      }

      // Cached is turned into SkipEntryPage before dispatch. Only the image, media and Windows
      // preview branches receive the behaviour; the PDF, EPUB, text and browser branches do not
      // take it.
      if (previewBehaviour == PreviewBehaviour.Cached)
        previewBehaviour = PreviewBehaviour.SkipEntryPage;

      switch (EvaluatePreviewType(_activeUri))
      {
        case PreviewType.Pdf:
          ShowPdfWpf();
          break;
        case PreviewType.Epub:
          ShowEpub();
          break;
        case PreviewType.TextFile:
          ShowTextFile();
          break;
        case PreviewType.ImageViewer:
          ShowImage(previewBehaviour);
          break;
        case PreviewType.MediaPlayer:
          ShowMediaPlayer(previewBehaviour);
          break;
        case PreviewType.Browser:
          PrepareBrowser();
          ActivePreviewType = PreviewType.Browser;
          // If the WebView2 core is not yet initialized, CoreWebView2 is null and no navigation
          // happens here.
          _webView2Browser.CoreWebView2?.Navigate(_activeUri.AbsoluteUri);
          break;
        default:
          ShowWindowsPreview(previewBehaviour);
          break;
      }
    }

    /// <summary>
    /// The preview type for a URI: files by their extension, web addresses by their extension or else by the content
    /// type the server reports (a HEAD request, retried, with a time limit); pages and unreachable servers go to the
    /// browser. The last result is reused for the same URI for a short time, because navigation asks repeatedly.
    /// </summary>
    PreviewType EvaluatePreviewType(Uri uri)
    {
      if (uri == null)
        return PreviewType.Unknown;

      var uriString = uri.ToString();
      // Only one URI is remembered, so evaluating a different URI in between replaces the stored
      // result. DateTime.Now is used for both the stored time and the comparison.
      if (uriString == _lastEvaluatedUri && (DateTime.Now - _lastEvaluatedTime).TotalSeconds < PreviewTypeCacheExpirationSeconds)
        return _lastEvaluatedType;

      PreviewType previewType;
      string extension;
      try
      {
        extension = System.IO.Path.GetExtension(uri.IsFile ? uri.GetLocalPathSafe() : uri.AbsolutePath).ToLowerInvariant();
      }
      catch (ArgumentException)
      {
        // A web path may hold characters a file path may not; it then has no usable extension.
        extension = string.Empty;
      }

      // A file with an unknown extension goes to the Windows preview. Schemes other than http,
      // https and ftp become Unknown without any network access. Web addresses with an unknown
      // extension fall through to the content type check.
      if (uri.IsFile)
        previewType = GetPreviewTypeFromExtension(extension) ?? PreviewType.WindowsPreview;
      else if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFtp)
        previewType = PreviewType.Unknown;
      else
        previewType = GetPreviewTypeFromExtension(extension) ?? GetPreviewTypeFromContentType(uri);

      // Every outcome is stored, Unknown included, so a repeated call within the expiry time
      // returns it directly.
      _lastEvaluatedUri = uriString;
      _lastEvaluatedType = previewType;
      _lastEvaluatedTime = DateTime.Now;
      return previewType;
    }

    /// <summary>
    /// Compares the lowercased extension, including its leading dot as Path.GetExtension returns
    /// it. The order of the checks decides the result when an extension is in more than one set.
    /// Null means no match, so each caller chooses its own fallback.
    /// </summary>
    static PreviewType? GetPreviewTypeFromExtension(string extension)
    {
      if (extension == ExtensionPdf) return PreviewType.Pdf;
      if (extension == ExtensionEpub) return PreviewType.Epub;
      if (extension == ExtensionTxt) return PreviewType.TextFile;
      if (BrowserExtensions.Contains(extension)) return PreviewType.Browser;
      if (ImageExtensions.Contains(extension)) return PreviewType.ImageViewer;
      if (MediaExtensions.Contains(extension)) return PreviewType.MediaPlayer;
      return null;
    }

    /// <summary>
    /// FTP addresses go to the browser without any request. HTTP and HTTPS get up to
    /// PreviewTypeMaxRetries + 1 HEAD requests.
    /// </summary>
    static PreviewType GetPreviewTypeFromContentType(Uri uri)
    {
      if (uri.Scheme == Uri.UriSchemeFtp)
        return PreviewType.Browser;

      for (var attempt = 0; attempt <= PreviewTypeMaxRetries; attempt++)
      {
        try
        {
          var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
          request.Method = "HEAD";
          request.AllowAutoRedirect = true;
          request.MaximumAutomaticRedirections = PreviewTypeMaxRedirections;
          request.Timeout = PreviewTypeTimeoutMilliseconds;

          using (var response = (System.Net.HttpWebResponse)request.GetResponse())
          {
            // Parameters after ';' are dropped and the case is normalized: "Text/Plain;
            // charset=utf-8" becomes "text/plain", which maps to TextFile. A missing content type
            // becomes empty and ends in Browser.
            var contentType = (response.ContentType ?? string.Empty).Split(';')[0].Trim().ToLowerInvariant();
            if (contentType == "application/pdf") return PreviewType.Pdf;
            if (contentType == "application/epub+zip") return PreviewType.Epub;
            if (contentType == "text/plain") return PreviewType.TextFile;
            if (contentType.StartsWith("image/", StringComparison.Ordinal)) return PreviewType.ImageViewer;
            if (contentType.StartsWith("audio/", StringComparison.Ordinal) || contentType.StartsWith("video/", StringComparison.Ordinal)) return PreviewType.MediaPlayer;
            return PreviewType.Browser;
          }
        }
        catch (System.Net.WebException exception) when (exception.Status == System.Net.WebExceptionStatus.Timeout || exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
        {
          // Transient failures are tried again; after the last attempt the page is left to the browser.
        }
        catch (System.Net.WebException)
        {
          // Other web errors, such as an HTTP error status that the request reports as a
          // WebException, end the attempts at once and fall through to Browser. Exceptions that
          // are not WebExceptions reach the caller.
          break;
        }
      }
      return PreviewType.Browser;
    }

    /// <summary>
    /// Stores SkipEntryPage on the active location so that later previews of it open directly. A
    /// resolved local file is then shown; anything else is browsed.
    /// </summary>
    void fileEntryPageSkipEntryPageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_activeLocation != null)
        _activeLocation.PreviewBehaviour = PreviewBehaviour.SkipEntryPage;

      if (_addressOwner.Address.Resolve() is Uri uri && uri.IsFile)
      {
        ShowFile(PreviewBehaviour.SkipEntryPage);
      }
      else
        Browse(false);
    }

    /// <summary>
    /// Like the skip link above, but this one does not store the choice on the location.
    /// </summary>
    void showFileLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_addressOwner.Address.Resolve() is Uri uri && uri.IsFile)
        ShowFile(PreviewBehaviour.SkipEntryPage);
      else
        Browse(false);
    }

    /// <summary>
    /// Sends Ctrl+C to the window that has keyboard focus, pumps pending messages, waits 50 ms for
    /// the copy to land, then reads the clipboard text. Any failure is tracked and yields null.
    /// </summary>
    string CopyTextFromWindowsPreview()
    {
      string copiedText;
      try
      {
        InputSimulator.SimulateModifiedKeyStroke(VirtualKeyCode.CONTROL, VirtualKeyCode.VK_C);
        Application.DoEvents();
        Thread.Sleep(50);
        copiedText = Clipboard.GetText();
      }
      catch (Exception ex)
      {
        ex.Track();
        copiedText = null;
      }
      return copiedText;
    }

    /// <summary>
    /// Same sequence as CopyTextFromWindowsPreview, but RTF is preferred when the clipboard holds
    /// it. isRtf is assigned on every path, including the catch.
    /// </summary>
    string CopyFromWindowsPreview(out bool isRtf)
    {
      string copiedText = null;
      try
      {
        InputSimulator.SimulateModifiedKeyStroke(VirtualKeyCode.CONTROL, VirtualKeyCode.VK_C);
        Application.DoEvents();
        Thread.Sleep(50);
        isRtf = Clipboard.ContainsText(TextDataFormat.Rtf);
        if (isRtf)
          copiedText = Clipboard.GetText(TextDataFormat.Rtf);
        else
          copiedText = Clipboard.GetText();
      }
      catch (Exception ex)
      {
        isRtf = false;
        copiedText = null;
        ex.Track();
      }
      return copiedText;
    }

    /// <summary>
    /// Turns the current selection in the Windows preview into a new quotation of the given type
    /// for the active reference, then opens it for editing. Nothing happens unless the top-level
    /// control is a ProjectShellForm.
    /// </summary>
    void CreateAndOpenKnowledgeItemFromWindowsPreviewSelection(QuotationType quotationType)
    {
      if (!(TopLevelControl is ProjectShellForm projectShellForm)) return;
      try
      {
        projectShellForm.Cursor = Cursors.WaitCursor;

        bool isRtf;
        string copiedText = CopyFromWindowsPreview(out isRtf);

        // Covers both an empty selection and a failed copy, since CopyFromWindowsPreview returns
        // null on failure; in either case no item is created.
        if (string.IsNullOrEmpty(copiedText))
        {
          MessageBox.Show(TopLevelControl, Resources.Strings.AddQuotationFromWindowsPreviewFailed, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        KnowledgeItem knowledgeItem = new KnowledgeItem(_activeReference, quotationType);
        switch(quotationType)
        {
          case QuotationType.DirectQuotation:
          {
            if (isRtf)
              knowledgeItem.TextRtf = RtfUtility.StripRtf(copiedText);
            else
              knowledgeItem.Text = copiedText;

            break;
          }
          default:
          {
            // Non-direct quotations get an automatic core statement from the plain text, cut by
            // Shorten with a limit of 8 words; for example, a 20-word selection is passed to
            // Shorten with 8.
            int maxWords = 8;
            if (isRtf)
              copiedText = RtfUtility.RtfToPlainText(copiedText);
            knowledgeItem.CoreStatementUpdateType = UpdateType.Automatic;
            knowledgeItem.CoreStatement = ShortTitleHelper.Shorten(copiedText, maxWords);
            break;
          }

        }
        _windowsPreviewControl.Focus();

        MainForm mainForm = projectShellForm.ProjectShell.PrimaryMainForm;
        // With the center pane visible, the item is added to the reference's quotations first so
        // that it is in the list when it is selected and edited. Otherwise it is only opened in
        // the knowledge item form, and this method does not add it to Quotations.
        if (!mainForm.IsCenterPaneCollapsed)
        {
          _activeReference.Quotations.Add(knowledgeItem);
          mainForm.SetUIProperties(MainFormWorkspace.ReferenceEditor, RightPaneTab.Preview, null, MainFormReferencesTabPage.Quotations);
          mainForm.SelectKnowledgeItemInListView(knowledgeItem);
          mainForm.EditItem();
        }
        else
        {
          mainForm.ProjectShell.ShowKnowledgeItemFormForExistingItem(mainForm, knowledgeItem);
        }
      }
      finally
      {
        projectShellForm.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Works in two stages. Without SkipEntryPage, only the entry page is prepared and shown. With
    /// SkipEntryPage, the entry page is skipped and ShowWindowsPreview2 hosts the preview at once;
    /// ShowFile has already turned Cached into SkipEntryPage.
    /// </summary>
    void ShowWindowsPreview(PreviewBehaviour previewBehaviour = PreviewBehaviour.Auto)
    {
      if (previewBehaviour != PreviewBehaviour.SkipEntryPage)
      {
        if (!_windowsPreviewLocalized)
        {
          _windowsPreviewLocalized = true;
          windowsPreviewShowLabel.Text = ControlTexts.PreviewControl_windowsPreviewShowLabel;
          windowsPreviewSkipEntryPageLabel.Text = ControlTexts.PreviewControl_windowsPreviewSkipEntryPageLabel;
        }

        windowsPreviewPictureBox.Image = _activeUri.GetIcon(UriUtility.IconSize.Small);
        windowsPreviewInfoEditor.ResetText();

        // Same template rule as on the file entry page, but here the URI is formatted with
        // ExactSubfolder.
        string informationTemplate = _addressOwner == null ? "{0}" : _addressOwner.Address.GetLabel() + " {0}";

        if (_addressOwner != null && _addressOwner.Address.Resolve() is Uri resolvedUri2 && resolvedUri2 == _activeUri &&
            (_addressOwner.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
             _addressOwner.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri))
        {
          windowsPreviewInfoEditor.Text = String.Format(informationTemplate, _addressOwner.ToString());
        }
        else
        {
          windowsPreviewInfoEditor.Text = String.Format(informationTemplate, _activeUri.ToString(UriFormatStyle.ExactSubfolder));
        }
        FormatBracketsFontGray(windowsPreviewInfoEditor);
        Wrap(windowsPreviewInfoEditor, new WrapInfo(windowsPreviewSkipEntryPageLabel, 10));

        // Hides a preview left over from an earlier file so that the entry page is visible.
        if (_windowsPreviewControl != null)
          _windowsPreviewControl.Visible = false;

        // Both styles hide the save-copy tool. The skip link appears only in the MainFormPreview
        // style.
        if (_style == PreviewControlStyle.QuotationSmartRepeater)
        {
          windowsPreviewPictureBox.Visible = true;
          windowsPreviewShowLabel.Visible = false;
          windowsPreviewInfoEditor.Visible = true;
          windowsPreviewInfoEditor.Top = windowsPreviewPictureBox.Top;
          windowsPreviewSkipEntryPageLabel.Visible = false;
          toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
        }
        else
        {
          windowsPreviewPictureBox.Visible = true;
          windowsPreviewShowLabel.Visible = true;
          windowsPreviewInfoEditor.Visible = true;
          windowsPreviewSkipEntryPageLabel.Visible = _style == PreviewControlStyle.MainFormPreview;
          toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;
        }

        ActivePreviewType = PreviewType.WindowsPreviewEntryPage;
      }
      if (previewBehaviour == PreviewBehaviour.SkipEntryPage)
        ShowWindowsPreview2();
    }

    /// <summary>
    /// Hosts the shell preview handler for the active file, building the hosting control on first
    /// use. Entry page controls are hidden before loading, and the save-copy tool is decided only
    /// after a successful load.
    /// </summary>
    void ShowWindowsPreview2()
    {
      if (_windowsPreviewControl == null)
      {
        _windowsPreviewControl = new WindowsPreviewControl();
        _windowsPreviewControl.Dock = DockStyle.Fill;

        windowsPreviewTabControlPage.Controls.Add(_windowsPreviewControl);
      }
      else
      {
        _windowsPreviewControl.Visible = true;
      }

      windowsPreviewPictureBox.Visible = false;
      windowsPreviewShowLabel.Visible = false;
      windowsPreviewInfoEditor.Visible = false;
      windowsPreviewSkipEntryPageLabel.Visible = false;
      toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = false;

      var previewResult = WindowsPreviewResult.Failure;
      // Invoke runs the delegate synchronously on the control's thread, so previewResult is set
      // before it is checked below. Pipe observation is paused while the preview loads and resumed
      // in finally, even if ShowPreview throws.
      _windowsPreviewControl.Invoke((MethodInvoker)(() =>
      {
        try
        {
          WordAddInBridge.ObservePipeServer(false);
          previewResult = _windowsPreviewControl.ShowPreview(_activeUri.GetLocalPathSafe());
        }
        finally
        {
          WordAddInBridge.ObservePipeServer(true);
        }
      }));

      // On failure, the not-supported page is told whether the cause was a missing preview
      // handler.
      if (previewResult != WindowsPreviewResult.Success)
      {
        ShowFileTypeNotSupported(previewResult == WindowsPreviewResult.PreviewHandlerNotInstalled);
      }
      else
      {
        // The save-copy tool is offered only with write permission, in the main form style, and
        // for files that come from the preview cache.
        toolbarsManager.Tools["SaveLocalPdfCopy"].SharedProps.Visible = HasWritePermissions && _style == PreviewControlStyle.MainFormPreview && PreviewFileCache.IsCacheFile(_activeUri);
        ActivePreviewType = PreviewType.WindowsPreview;
      }
    }

    void windowsPreviewShowLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowWindowsPreview2();
    }

    /// <summary>
    /// Like the show link, but it also stores SkipEntryPage on the active location for later
    /// previews.
    /// </summary>
    void windowsPreviewSkipEntryPageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_activeLocation != null)
        _activeLocation.PreviewBehaviour = PreviewBehaviour.SkipEntryPage;

      ShowWindowsPreview2();
    }

    void windowsPreviewSaveLocalCopyLabel_Click(object sender, EventArgs e)
    {
      SaveLocalCopy(null);
    }

    #endregion

    #region Properties

    public CoverControlStatus ReferenceCoverStatus { get; private set; }

    #endregion

    /// <summary>
    /// The Observe methods subscribe when given true and unsubscribe when given false, so each
    /// start needs a matching stop on the same object.
    /// </summary>
    void ObserveReferenceCoverImageViewer(bool start)
    {
      if (start)
        _referenceCoverImageViewer.AfterZoomChange += referenceCoverImageViewer_AfterZoomChange;
      else
        _referenceCoverImageViewer.AfterZoomChange -= referenceCoverImageViewer_AfterZoomChange;
    }

    void ObserveReferenceCover(bool start)
    {
      if (start)
        _activeReference.PropertyChanged += referenceCover_PropertyChanged;
      else
        _activeReference.PropertyChanged -= referenceCover_PropertyChanged;
      // Records whether the active reference is currently observed, so that other code can tell
      // whether a stop call is due.
      _observingReferenceCover = start;
    }

    /// <summary>
    /// Unlike ObserveReferenceCover, this method keeps no flag of its subscription state.
    /// </summary>
    void ObserveParentReferenceCover(bool start)
    {
      if (start)
        _parentReference.PropertyChanged += parentReferenceCover_PropertyChanged;
      else
        _parentReference.PropertyChanged -= parentReferenceCover_PropertyChanged;
    }
  }
}
