/*
 * A panel whose only content is a label filling it; Localize sets the label from the
 * InstallWithoutAdminRights resource format, with the Program Files folder path as argument {0}.
 */
using System;
using ZenlaNia.Installer.Forms;
using ZenlaNia.Installer.Properties;
using Environment = System.Environment;

namespace ZenlaNia.Installer.Controls
{
  internal partial class InstallNoAdminRightsPanel : PanelBase
  {
    #region Constructors

    internal InstallNoAdminRightsPanel()
      : this(null) { }

    internal InstallNoAdminRightsPanel(FormBase parent)
      : base(parent)
    {
      InitializeComponent();
    }
    #endregion //Constructors

    #region Internal Methods

    internal override void Localize()
    {
      // For a 32-bit process on 64-bit Windows, SpecialFolder.ProgramFiles resolves to the (x86)
      // folder.
      infoLabel.Text =
        string.Format(
          Resources.InstallWithoutAdminRights,
          System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles)
          );

      base.Localize();
    }
    #endregion //Internal Methods
  }
}
