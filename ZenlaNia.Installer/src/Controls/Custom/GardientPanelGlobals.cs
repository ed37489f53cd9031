/*
 * Holds one shared string constant, GardientPanelCategory, for other code to reference.
 */
namespace ZenlaNia.Installer.Controls.Custom
{
  public class GardientPanelGlobals
  {
    public const string GardientPanelCategory = "A1";
  }
}
