/*
 * A concurrent collection of desktop user infos, searched by contact key. Adding and removing are
 * available only inside the assembly.
 */
using System.Linq;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi
{
    public class CloudUserInfos : ConcurrentCollection<DesktopCloudUserInfo>
    {
        internal void AddInternal(DesktopCloudUserInfo user) => AddProtected(user);

        public bool ContainsUser(string contactKey) => this.Any(i => i.ContactKey == contactKey);

        internal void RemoveInternal(DesktopCloudUserInfo user) => RemoveProtected(user);

        internal void RemoveUser(string contactKey)
        {
            // Removes only the first user with the key. An unknown key does nothing.
            var dummy = this.FirstOrDefault(i => i.ContactKey == contactKey);
			if (dummy is null)
                return;
            RemoveInternal(dummy);
        }
    }
}
