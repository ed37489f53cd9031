/*
 * Holds what the project listing in SqlServerInfo learns about one project schema; the color
 * scheme starts at Default until stored settings replace it.
 */
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi
{
	public class DbServerProjectProxy
	{
		#region Constructors
		public DbServerProjectProxy() => ColorSchemeIdentifier = ColorSchemeIdentifier.Default;
		#endregion

		#region Properties
		public ColorSchemeIdentifier ColorSchemeIdentifier { get; set; }

		public string Description { get; set; }

		public ProjectDbPermission Permission { get; set; }

		public string Schema { get; set; }
		#endregion
	}
}
