/*
 * Holds the task planner's item filters, looks them up by name and loads them from XML. Each
 * collection change is passed on to Program.OnSettingsChanged under the key
 * "TaskPlannerTaskItemFilters".
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Collections;
using System;
using System.Linq;
using System.Xml;

namespace ZenlaNia.Citavi.Shell
{
	public class TaskPlannerTaskItemFilterCollection : NotificationCollection<TaskPlannerTaskItemFilter>
	{
		protected override void OnCollectionChanged(CollectionChangedEventArgs<TaskPlannerTaskItemFilter> e)
		{
			// The base handler runs first, and only then is the settings change reported.
			base.OnCollectionChanged(e);
			Program.OnSettingsChanged(this, "TaskPlannerTaskItemFilters");
		}

		public TaskPlannerTaskItemFilterCollection() : base(false, false, false, false)
		{
		}

		public TaskPlannerTaskItemFilter Find(string name)
		{
			// Names are matched with ordinal, case-insensitive comparison. Duplicates are not
			// prevented, so this returns the first match, or null if none matches.
			return this.FirstOrDefault(item => StringComparer.OrdinalIgnoreCase.Compare(item.Name, name) == 0);
		}

		internal void LoadXml(XmlReader r)
		{
			while(r.ReadToFollowing("TaskPlannerTaskItemFilter"))
			{
				// ReadSubtree limits each filter's parsing to its own element. Disposing it
				// returns the outer reader to that element's end, so the loop moves on to the next
				// filter.
				using(var xmlReader = r.ReadSubtree())
				{
					var filter = new TaskPlannerTaskItemFilter();
					filter.LoadXml(xmlReader);
					Add(filter);
				}
			}
		}
	}
}
