/*
 * Architecture choice for an SQL setup: undefined, x86 or x64.
 */
namespace ZenlaNia.Citavi.DbServer.Setup
{
  public enum SqlSetupVersion
  {
    Undefine,
    x86,
    x64
  }
}
