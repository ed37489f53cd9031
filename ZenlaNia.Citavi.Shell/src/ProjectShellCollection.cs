/*
 * Holds ProjectShell items, which are created only within this assembly, and passes additions and
 * removals straight to the NotificationCollection base methods.
 */
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell
{
	public class ProjectShellCollection : NotificationCollection<ProjectShell>
	{
		internal ProjectShellCollection() : base(true,false,false,false)
		{

		}

		public void AddItemInternal(ProjectShell item)
		{
			base.AddItem(item,true);
		}

		internal void RemoveItemInternal(ProjectShell item)
		{
			base.RemoveItem(item);
		}
	}
}
