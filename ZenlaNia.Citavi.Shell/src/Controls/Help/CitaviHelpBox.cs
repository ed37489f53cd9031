/*
 * Shows RTF help text for whichever control or help context is active. Controls get a help context
 * either through the extender property kept in this panel or from the provider of an enclosing
 * IHasCitaviHelpProvider ancestor. Several paths end in LoadHelpTextAsync: setting ActiveControl
 * or ReferenceType, ShowHelp, becoming visible, Refresh and the Reload command. Each load first
 * tries a custom RTF file, then a static cache keyed by context, reference type and UI language,
 * and then an online lookup, and the result is written into the editor. Toolbar clicks are routed
 * to PerformCommand, where Edit copies the current text into a custom help file and opens it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Help;

[ToolboxItem(false)]
[ProvideProperty("CitaviHelpProvider_HelpContext", typeof(Control))]
public partial class CitaviHelpBox : Panel, IExtenderProvider, ICitaviHelpProvider
{
  #region Fields

  private const string AllParametersPattern = "{0}-{1}.{2}.rtf";
  private const string CultureInfoDependentPattern = "{0}.{1}.rtf";
  private const string HelpContextDependentPattern = "{0}.rtf";
  private const string ReferenceTypeDependentPattern = "{0}-{1}.rtf";
  /// <summary>
  /// Control whose help is shown; it is null after ShowHelp, so Refresh then reloads the stored
  /// context instead of resolving a control.
  /// </summary>
  private Control _activeControl;
  private HelpContext _activeHelpContext = HelpContext.None;
  /// <summary>
  /// Text of the last load; the Edit command writes it into the custom help file.
  /// </summary>
  private string _activeRtf = string.Empty;
  private ICitaviHelpProvider _activeHelpProvider;
  private ZenlaNia.Drawing.ColorScheme _colorScheme = ZenlaNia.Drawing.ColorSchemes.Default;
  /// <summary>
  /// Help contexts set through the extender property; SetCitaviHelpProvider_HelpContext never
  /// stores HelpContext.None.
  /// </summary>
  private ControlHelpContextCollection _controlHelpContexts = new ControlHelpContextCollection();
  /// <summary>
  /// Cleared at the start of each load; it holds a FileNotFoundException when no text was found, a
  /// WebException from the online lookup, or a failure from SetHelpText.
  /// </summary>
  private Exception _lastException;
  private HelpClickBehaviour _helpClickBehaviour = HelpClickBehaviour.OpenHelpWindow;
  /// <summary>
  /// Static, so every instance shares it; entries are written only after a non-empty load and are
  /// read only when no custom file exists.
  /// </summary>
  private static Dictionary<string,string> _helpTextCache = new Dictionary<string,string>();
  /// <summary>
  /// A null value is allowed and means no reference type; it is part of both the help lookup and
  /// the cache key.
  /// </summary>
  private ReferenceType _referenceType = null;
  private string _activeCustomHelpFilePath;
  private string _helpFilePath = string.Empty;
  /// <summary>
  /// Applied to the whole text after each load; 0 skips the step.
  /// </summary>
  private int _textRightIndent = 20;

  #endregion Fields

  #region Delegates

  /// <summary>
  /// Used by SetHelpText to run SetTextPrivate on the editor's UI thread.
  /// </summary>
  public delegate void SetTextDelegate(string text);

  #endregion Delegates

  #region Events

  /// <summary>
  /// Lets subscribers replace the help context resolved for a control; it is raised only from
  /// GetHelpContextForControl.
  /// </summary>
  public event HelpContextEventHandler HelpContextChanging;

  protected virtual void OnHelpContextChanging(HelpContextEventArgs e)
  {
    if (HelpContextChanging != null)
      HelpContextChanging(this, e);
  }

  /// <summary>
  /// A hidden box skips loading, so changes made while it was hidden are loaded here once it
  /// becomes visible.
  /// </summary>
  protected override void OnVisibleChanged(EventArgs e)
  {
    if (DesignMode)
    {
      base.OnVisibleChanged(e);
      return;
    }

    if (Visible)
      LoadHelpTextAsync();

    base.OnVisibleChanged(e);
  }

  #endregion Events

  #region Constructors

  public CitaviHelpBox()
  {
    InitializeComponent();
    // Matches the DefaultValue declared on the Padding property.
    Padding = new Padding(20, 20, 0, 10);
    base.CausesValidation = false;
    base.TabStop = false;
  }

  #endregion Constructors

  #region Properties

  [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public Control ActiveControl
  {
    // Assigning the current control does nothing; a control with no resolvable help context leaves
    // the shown text and state unchanged.
    set
    {
      if (value == _activeControl)
        return;

      if (ChangeActiveControl(value))
        LoadHelpTextAsync();
    }
    get
    {
      return _activeControl;
    }
  }

  [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public HelpContext ActiveHelpContext
  {
    get
    {
      return _activeHelpContext;
    }
  }

  [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public string ActiveCustomHelpFilePath
  {
    get
    {
      return _activeCustomHelpFilePath;
    }
  }

  /// <summary>
  /// Forwards to the editor; the panel's own CausesValidation is set to false in the constructor.
  /// </summary>
  [DefaultValue(false)]
  public new bool CausesValidation
  {
    set
    {
      helpTextEditor.CausesValidation = value;
    }
    get
    {
      return helpTextEditor.CausesValidation;
    }
  }

  [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public HelpClickBehaviour HelpClickBehaviour
  {
    set
    {
      _helpClickBehaviour = value;
    }
    get
    {
      return _helpClickBehaviour;
    }
  }

  [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  internal Exception LastException
  {
    get
    {
      return _lastException;
    }
  }

  [DefaultValue(typeof(Padding), "20, 20, 0, 10")]
  public new Padding Padding
  {
    set
    {
      base.Padding = value;
    }
    get
    {
      return base.Padding;
    }
  }

  [Browsable(false),
   DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public ReferenceType ReferenceType
  {
    // ChangeActiveControl and ShowHelp assign the field directly, so only this setter starts a
    // load on its own.
    set
    {
      if (value == _referenceType)
        return;

      _referenceType = value;
      LoadHelpTextAsync();
    }
    get
    {
      return _referenceType;
    }
  }

  public string Rtf
  {
    get
    {
      return helpTextEditor.Rtf;
    }
  }

  [DefaultValue(false)]
  public new bool TabStop
  {
    set
    {
      helpTextEditor.TabStop = value;
    }
    get
    {
      return helpTextEditor.TabStop;
    }
  }

  public TextEditor TextEditor
  {
    get
    {
      return helpTextEditor;
    }
  }

  [DefaultValue(20)]
  public int TextRightIndent
  {
    // Refresh reloads the text, which applies the new indent.
    set
    {
      if (value == _textRightIndent) return;
      _textRightIndent = value;
      Refresh();
    }
    get
    {
      return _textRightIndent;
    }
  }
  #endregion Properties

  #region Methods

  /// <summary>
  /// The stored scheme is also passed to the information dialog.
  /// </summary>
  public void ChangeColorScheme(ZenlaNia.Drawing.ColorScheme colorScheme)
  {
    if (colorScheme == null) throw new ArgumentNullException("colorScheme");
    _colorScheme = colorScheme;
    BackColor = colorScheme.Light;
    toolbarsManager.ColorScheme = colorScheme;
  }

  /// <summary>
  /// Returns true only when the control has a non-None context, so callers reload only on a real
  /// change; an exception is tracked and counts as no change.
  /// </summary>
  private bool ChangeActiveControl(Control newActiveControl)
  {
    try
    {
      if (newActiveControl == null)
        return false;

      ICitaviHelpProvider helpProvider;

      // A context registered in this panel takes precedence over any ancestor's provider.
      if (_controlHelpContexts.Exists(newActiveControl))
      {
        helpProvider = this;
      }
      else
      {
        helpProvider = FindHelpProvider(newActiveControl);

        if (helpProvider == null || !helpProvider.IsDefined(newActiveControl))
          return false;
      }

      HelpContext activeHelpContext = helpProvider.GetHelpContextForControl(newActiveControl);

      if (activeHelpContext == HelpContext.None)
        return false;

      // Takes the provider's reference type without going through the property setter, which would
      // start a second load.
      if (helpProvider.ReferenceType != _referenceType)
        _referenceType = helpProvider.ReferenceType;

      _activeControl = newActiveControl;
      _activeHelpProvider = helpProvider;
      _activeHelpContext = activeHelpContext;

      return true;
    }
    catch (Exception exception)
    {
      Telemetry.TrackException(exception);
      return false;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (components != null)
        components.Dispose();

      // Drops subscribers so the disposed box no longer references them.
      HelpContextChanging = null;
    }

    base.Dispose(disposing);
  }

  /// <summary>
  /// Extender getter for the property named in ProvideProperty; HelpContextChanging handlers may
  /// change the value it returns.
  /// </summary>
  [DefaultValue(HelpContext.None)]
  public HelpContext GetCitaviHelpProvider_HelpContext(Control control)
  {
    return GetHelpContextForControl(control);
  }

  public void SetCitaviHelpProvider_HelpContext(Control control, HelpContext helpContext)
  {
    // None removes a registration and any other value adds or updates one; setting None on an
    // unregistered control does nothing.
    if (_controlHelpContexts.Exists(control))
    {
      if (helpContext == HelpContext.None)
        _controlHelpContexts.Remove(control);
      else
        _controlHelpContexts[control].HelpContext = helpContext;
    }
    else if (helpContext != HelpContext.None)
      _controlHelpContexts.Add(control, helpContext);
  }

  /// <summary>
  /// Walks up the Parent chain and returns the provider of the nearest IHasCitaviHelpProvider; the
  /// walk stops at this box's own parent, so containers above it are not searched.
  /// </summary>
  private CitaviHelpProvider FindHelpProvider(Control control)
  {
    if (control == null || control == Parent)
      return null;

    if (control is IHasCitaviHelpProvider)
      return ((IHasCitaviHelpProvider) control).HelpProvider;

    return FindHelpProvider(control.Parent);
  }

  /// <summary>
  /// Uses the form's commands when the form implements ICanPerformCommand; otherwise returns an
  /// empty read-only list.
  /// </summary>
  public ReadOnlyCollection<string> GetCommands()
  {
    Form parentForm = FindForm();
    if (parentForm is ICanPerformCommand)
      return ((ICanPerformCommand) parentForm).GetCommands();

    List<string> commands = new List<string>();
    return commands.AsReadOnly();
  }

  /// <summary>
  /// Handlers receive None for a null or unregistered control and may supply a context; a handler
  /// that returns None makes ChangeActiveControl reject the control.
  /// </summary>
  public HelpContext GetHelpContextForControl(Control control)
  {
    var helpContext = HelpContext.None;

    if (control != null && _controlHelpContexts.Exists(control))
      helpContext = _controlHelpContexts[control].HelpContext;

    if (HelpContextChanging == null)
      return helpContext;

    HelpContextEventArgs eventargs = new HelpContextEventArgs(control, helpContext);
    OnHelpContextChanging(eventargs);
    return eventargs.HelpContext;
  }

  public bool IsDefined(Control control)
  {
    return _controlHelpContexts.Exists(control);
  }

  private Task LoadHelpTextAsync()
  {
    // Keeps the designer from reaching Program.Engine or the network.
    if (DesignMode)
      return Task.CompletedTask;

    return LoadHelpTextAsyncCore();
  }

  private async Task LoadHelpTextAsyncCore()
  {
    try
    {
      if (!Visible)
        return;

      _lastException = null;
      _activeCustomHelpFilePath = string.Empty;
      _activeRtf = string.Empty;

      // Without a context there is nothing to edit, so Edit is disabled and the editor keeps its
      // old text.
      if (_activeHelpContext == HelpContext.None)
      {
        toolbarsManager.Tools["Edit"].SharedProps.Enabled = false;
        return;
      }
      
      // Parts are joined without separators; with a null reference type and a German UI the key is
      // the context name followed by "de".
      var cacheKey = $"{_activeHelpContext}{_referenceType}{Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName}";

      toolbarsManager.Tools["Edit"].SharedProps.Enabled = true;
      var customHelpPath = HelpPathHelper.FindHelpPath(_activeHelpContext, _referenceType);

      // A custom file takes precedence over both the cache and the online lookup; if reading it
      // fails, the text is empty but the path is still recorded.
      if (customHelpPath != null && customHelpPath.FileExists)
      {
        try
        {
          _activeRtf = File.ReadAllText(customHelpPath.FilePath);
        }
        catch (Exception ignored)
        {
          _activeRtf = string.Empty;
          Telemetry.TrackException(ignored);
        }
        _activeCustomHelpFilePath = customHelpPath.FilePath;
      }
      else if (_helpTextCache.ContainsKey(cacheKey))
      {
        _activeRtf = _helpTextCache[cacheKey];
      }
      else
      {
        _activeRtf = await HelpPathHelper.FindHelpPathOnlineAsync(_activeHelpContext, _referenceType, null);
      }
      
      // The control may have been disposed during the await above.
      if (Disposing || IsDisposed)
        return;

      if (string.IsNullOrEmpty(_activeRtf))
      {
        helpTextEditor.Clear();
        _lastException = new FileNotFoundException(string.Empty, _activeHelpContext.ToString());
        return;
      }
      
      // Empty results are not cached, so a missing text is looked up again on the next load.
      _helpTextCache[cacheKey] = _activeRtf;

      // Groups the RTF, font and indent changes into one update.
      helpTextEditor.BeginUpdate();

      helpTextEditor.Rtf = _activeRtf;
      // Replaces the fonts that come with the loaded RTF with the default font.
      helpTextEditor.ChangeFont(Environment.DefaultFont);

      if (_textRightIndent != 0)
      {
        // Selects all text, sets the indent for every paragraph, then clears the selection.
        helpTextEditor.SelectAll();
        helpTextEditor.SelectionRightIndent = _textRightIndent;
        helpTextEditor.DeselectAll();
      }

      helpTextEditor.EndUpdate();
    }
    catch (OperationCanceledException)
    {
      // Intentionally left empty.
    }
    catch (ObjectDisposedException)
    {
      // Intentionally left empty.
    }
    catch (WebException exception)
    {
      // Only a WebException shows a message to the user; the last catch below only tracks the
      // exception and leaves the editor as it is.
      helpTextEditor.Clear();
      _lastException = exception;
      helpTextEditor.InvokeSetRtf(Strings.LoadOnlineHelpFailed);
    }
    catch (Exception ignored)
    {
      Telemetry.TrackException(ignored);
    }
  }

  public void Localize()
  {
    LocalizeToolbar();
  }

  public virtual void LocalizeToolbar()
  {
    if (toolbarsManager != null)
    {
      // Set when this call begins the update, so that an update already begun by a caller is not
      // ended here.
      var wasUpdating = false;
      if (!toolbarsManager.IsUpdating)
      {
        toolbarsManager.BeginUpdate();
        wasUpdating = true;
      }
      ZenlaNia.Controls.LocalizationSupport.LocalizeToolbar(this, toolbarsManager);
      if (wasUpdating)
      {
        toolbarsManager.EndUpdate();
      }
    }
  }

  public override void Refresh()
  {
    if (DesignMode)
    {
      base.Refresh();
      return;
    }

    // RefreshCore runs without being awaited, and the base repaint happens only after its load
    // finishes.
    RefreshCore();
  }

  private async void RefreshCore()
  {
    if (_activeControl == null)
    {
      // Without an active control, the context last set by ShowHelp is loaded again.
      if (_activeHelpContext != HelpContext.None && _activeHelpContext != HelpContext.None)
        await LoadHelpTextAsync();
    }
    else
    {
      if (!_activeControl.Visible)
        ShowHelp(HelpContext.None);
      else
      {
        // The result is ignored: if the control no longer resolves, the previous context is
        // reloaded.
        ChangeActiveControl(_activeControl);
        await LoadHelpTextAsync();
      }
    }

    base.Refresh();
  }

  public void SetHelpText(string text)
  {
    try
    {
      if (Disposing || IsDisposed)
      {
        return;
      }

      // Marshals the call to the editor's thread; any failure clears the editor and is stored in
      // LastException.
      if (helpTextEditor.InvokeRequired)
      {
        SetTextDelegate d = SetTextPrivate;
        helpTextEditor.Invoke(d, new object[] { text });
      }
      else
      {
        SetTextPrivate(text);
      }
    }
    catch (Exception exception)
    {
      helpTextEditor.Clear();
      _lastException = exception;
    }
  }

  private void SetTextPrivate(string text)
  {
    // Empty input leaves the current text in place rather than clearing it.
    if (string.IsNullOrEmpty(text))
      return;

    helpTextEditor.BeginUpdate();

    if (RtfUtility.IsRtf(text))
    {
      // Identical text returns early; EndUpdate must still be called on this path to match
      // BeginUpdate.
      if (helpTextEditor.Rtf == text)
      {
        helpTextEditor.EndUpdate();
        return;
      }

      helpTextEditor.Rtf = text;
    }
    else
    {
      if (helpTextEditor.Text == text)
      {
        helpTextEditor.EndUpdate();
        return;
      }

      helpTextEditor.Text = text;
    }

    helpTextEditor.ChangeFont(Environment.DefaultFont);
    if (_textRightIndent != 0)
    {
      helpTextEditor.SelectAll();
      helpTextEditor.SelectionRightIndent = _textRightIndent;
      helpTextEditor.DeselectAll();
    }
    helpTextEditor.EndUpdate();
  }

  /// <summary>
  /// Resets the reference type to null and records any exception in telemetry instead of throwing
  /// it.
  /// </summary>
  public void ShowHelp(HelpContext context)
  {
    try
    {
      ShowHelp(context, null);
    }
    catch (Exception exception)
    {
      Telemetry.TrackException(exception);
    }
  }

  public void ShowHelp(HelpContext context, ReferenceType referenceType)
  {
    // Detaches from any control, so a later Refresh reloads this context and does not resolve a
    // control again.
    _activeControl = null;
    _activeHelpContext = context;
    _activeHelpProvider = null;

    if (referenceType != _referenceType)
      _referenceType = referenceType;

    LoadHelpTextAsync();
  }

  /// <summary>
  /// Keys come from the toolbar's ToolClick handler; unknown keys are ignored.
  /// </summary>
  public async void PerformCommand(string toolKey, object tag)
  {
    switch (toolKey)
    {
      case "Edit":
        try
        {
          if (Enabled && _activeHelpContext != HelpContext.None &&
              _activeHelpContext != HelpContext.None)
          {
            // The custom help folder must exist before the file below is written.
            Program.Engine.DesktopEngineConfiguration.EnsureFolderExists(CitaviFolder.CustomHelp , null);
            
            HelpPath helpPath;
            // With a reference type the file is specific to context, reference type and UI
            // culture; otherwise it is specific to context and UI culture.
            if (ReferenceType != null)
            {
              helpPath = new HelpPath(_activeHelpContext, HelpSource.Custom,
                                                    HelpPrecision.HelpContextReferenceTypeCurrentUICulture,
                                                    ReferenceType);
            }
            else
            {
              helpPath = new HelpPath(_activeHelpContext, HelpSource.Custom,
                                                    HelpPrecision.HelpContextCurrentUICulture, null);
            }

            // Overwrites any file at that path with the current text; without text, it writes a
            // minimal RTF document holding the context name and the word Text.
            if (!string.IsNullOrEmpty(_activeRtf))
              File.WriteAllText(helpPath.FilePath, _activeRtf);
            else
            {
              File.WriteAllText(helpPath.FilePath, "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031\\deflangfe1031{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Segoe UI;}}{\\colortbl ;\\red225\\green0\\blue0;}\\viewkind4\\uc1\\pard\\sa80\\sl240\\slmult1\\cf1\\lang2055\\f0\\fs18 " + _activeHelpContext + "\\par\\cf0 " + "Text" + "\\par}");
            }

            // Opens the file with its associated program; a later Reload shows it, because custom
            // files take precedence.
            System.Diagnostics.Process.Start(helpPath.FilePath);
          }
          else
          {
            // Runs when the box is disabled or has no context; only a trace is recorded.
            Telemetry.TrackTrace("Edit Helpfile", SeverityLevel.Information, ("Description", (object)"_activeRtf is null"));
          }
        }
        catch (Exception exception)
        {
          // Any failure while writing or opening the file is shown in an error message box.
          MessageBox.Show(this, exception.Message, this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        return;

      case "Info":
        // A modal dialog that receives this box and the current color scheme.
        using (HelpInformationForm helpInformationForm = new HelpInformationForm(this))
        {
          helpInformationForm.ColorScheme = _colorScheme;
          helpInformationForm.ShowDialog(this);
        }
        return;

      case "Reload":
        await LoadHelpTextAsync();
        return;
    }
  }

  public bool CanExtend(object extendee)
  {
    // Every Control can be extended, so the designer offers the help context property on all
    // controls.
    if(extendee is Control)
      return true;

    return false;
  }

  /// <summary>
  /// Explicit interface members forward to the public methods, so HelpContextChanging also applies
  /// to calls made through ICitaviHelpProvider.
  /// </summary>
  HelpContext ICitaviHelpProvider.GetHelpContextForControl(Control control)
  {
    return GetHelpContextForControl(control);
  }

  bool ICitaviHelpProvider.IsDefined(Control control)
  {
    return IsDefined(control);
  }

  #endregion Methods
}
