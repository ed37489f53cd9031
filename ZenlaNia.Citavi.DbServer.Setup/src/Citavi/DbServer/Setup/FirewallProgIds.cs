/*
 * COM identifiers used by Firewall: two ProgIDs and one CLSID, the CLSID in braced GUID form for
 * new Guid.
 */
namespace ZenlaNia.Citavi.DbServer.Setup
{
    public static class FirewallProgIds
    {
        #region Fields

        public static string FwPolicy2 => "HNetCfg.FwPolicy2";

        public static string FwRule => "HNetCfg.FwRule";

        public static string NetFwMgr => "{304CE942-6E39-40D8-943A-B913C40C9CD4}";

        #endregion Fields
    }
}
