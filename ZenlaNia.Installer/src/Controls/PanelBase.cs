/*
 * Base user control for installer pages: it holds the owning FormBase and an activation flag, and
 * offers virtual hooks for localizing, applying settings, refreshing and validating. On load it
 * calls Localize outside the designer, then gives each direct child the shared default font.
 * Activate sets the flag, calls RefreshInternal, then brings the page to the front.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Forms;

namespace ZenlaNia.Installer.Controls
{
  public partial class PanelBase : UserControl
  {
    #region Private Members

    private bool _activated = false;
    private FormBase _parent = null;
    #endregion //Private Members

    #region Internal Properties

    internal bool Activated
    {
      get { return _activated; }
      set { _activated = value; }
    }

    /// <summary>
    /// This hides Control.Parent, so code typed as PanelBase sees the FormBase, while code typed as
    /// Control sees the WinForms container.
    /// </summary>
    internal FormBase Parent
    {
      get { return _parent; }
    }
    #endregion //Internal Properties

    #region Constructors

    internal PanelBase()
      : this(null) { }

    internal PanelBase(FormBase parent)
    {
      InitializeComponent();
      _parent = parent;
    }
    #endregion //Constructors

    #region Protected Methods

    protected override void OnLoad(EventArgs e)
    {
      if (!DesignMode)
      {
        Localize();
      }
      foreach (Control control in Controls)
      {
        control.Font = ZenlaNia.Installer.Environment.DefaultFont;
      }
      base.OnLoad(e);
    }
    #endregion //Protected Methods

    #region Internal Methods

    internal virtual void Activate()
    {
      _activated = true;
      RefreshInternal();
      BringToFront();
    }

    internal virtual void ApplyInstallSettings() { }

    internal virtual void Localize() { }

    internal virtual void RefreshInternal() { }

    internal virtual bool Validate()
    {
      return true;
    }
    #endregion //Internal Methods
  }
}
