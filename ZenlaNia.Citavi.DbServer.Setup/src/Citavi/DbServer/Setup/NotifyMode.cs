/*
 * Delegate and severity levels for notifications raised by setup view models.
 */
namespace ZenlaNia.Citavi.DbServer.Setup
{
  public delegate void NotifyEventHandler(object sender, NotifyEventArgs args);

  public enum NotifyType
  {
    None,
    Information,
    Error
  }
}
