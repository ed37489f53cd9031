/*
 * Wraps the Windows Firewall COM API. It creates the manager and policy objects, reports whether
 * the firewall can be configured and whether it is on, checks for an existing rule by program
 * path, and adds an inbound allow rule. Every method creates fresh COM objects, so no state is
 * shared between calls.
 */
using NetFwTypeLib;
using System;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public static class Firewall
    {
        #region Methods

        /// <summary>
        /// Gets the manager.
        /// </summary>
        /// <returns></returns>
        public static INetFwMgr GetManager()
        {
            // The manager is looked up by CLSID, while the policy and rule objects use ProgIDs;
            // the as cast yields null if the created object lacks the interface.
            return Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid(FirewallProgIds.NetFwMgr))) as INetFwMgr;
        }

        /// <summary>
        /// Gets the firewall policy.
        /// </summary>
        /// <returns></returns>
        public static INetFwPolicy2 GetPolicy()
        {
            return Activator.CreateInstance(Type.GetTypeFromProgID(FirewallProgIds.FwPolicy2)) as INetFwPolicy2;
        }
        
        /// <summary>
        /// Adds an enabled inbound allow rule for the given executable on all interfaces, with any
        /// protocol and any local or remote address, limited to the domain and private profiles; it
        /// does not check for an existing rule first.
        /// </summary>
        public static void CreateRule(string applicationName)
        {
            var inboundRule = Activator.CreateInstance(Type.GetTypeFromProgID(FirewallProgIds.FwRule)) as INetFwRule;
            var firewallPolicy = GetPolicy();

            inboundRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            inboundRule.ApplicationName = applicationName;
            inboundRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            inboundRule.EdgeTraversal = false;
            inboundRule.Enabled = true;
            inboundRule.InterfaceTypes = "All";
            inboundRule.LocalAddresses = "*";
            inboundRule.Name = "Microsoft SQL Server Express for Citavi";
            inboundRule.Profiles = (int)(NET_FW_PROFILE2_.NET_FW_PROFILE2_DOMAIN | NET_FW_PROFILE2_.NET_FW_PROFILE2_PRIVATE);
            inboundRule.Protocol = (int)NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_ANY;
            inboundRule.RemoteAddresses = "*";
            firewallPolicy.Rules.Add(inboundRule);
        }

        public static bool CanConfig()
        {
            var manager = GetManager();
            var firewallPolicy = GetPolicy();
            return manager != null && firewallPolicy != null;
        }

        public static bool IsEnabled()
        {
            var manager = GetManager();
            // A null manager is reported as a disabled firewall.
            return manager?.LocalPolicy.CurrentProfile.FirewallEnabled ?? false;
        }

        public static bool ExistRule(string applicationName)
        {
            var firewallPolicy = GetPolicy();

            if (firewallPolicy == null)
            {
                return false;
            }

            if (firewallPolicy.Rules.Count == 0)
            {
                return false;
            }

            // Rules without an application path are skipped, and the comparison ignores case, so a
            // path that differs only in letter case counts as present.
            return (from rule
                    in firewallPolicy.Rules.Cast<INetFwRule>() where rule != null && !string.IsNullOrEmpty(rule.ApplicationName)
                    select rule.ApplicationName).ToList()
                    .Any(name => name.Equals(applicationName, StringComparison.OrdinalIgnoreCase));
        }

        #endregion Methods
    }
}
