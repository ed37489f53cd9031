/*
 * Holds the collection proposed for a data-source change, fixed at construction, plus a settable
 * Cancel flag.
 */
namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	public class SmartRepeaterDataSourceChangingEventArgs<T>
	{
		public SmartRepeaterDataSourceChangingEventArgs(ZenlaNia.Collections.NotificationCollection<T> dataSource) { DataSource = dataSource; }
		public bool Cancel { get; set; }
		public ZenlaNia.Collections.NotificationCollection<T> DataSource { get; private set; }
	}
}
