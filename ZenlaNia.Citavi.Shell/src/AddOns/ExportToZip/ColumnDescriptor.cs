/*
 * Immutable description of one grid column: its key, visible position and width, set only through
 * the constructor.
 */
namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	internal struct ColumnDescriptor
	{
		public ColumnDescriptor(string key, int visiblePosition, int width)
		{
			Key = key;
			VisiblePostion = visiblePosition;
			Width = width;
		}

		public string Key { get; }

		public int VisiblePostion { get; }

		public int Width { get; }
	}
}
