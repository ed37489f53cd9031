using System.Data.Common;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Tests.Engine
{
	public class ConnectionStringTests
	{
		[Fact]
		public void KnownDbServerProjectKeepsDatabaseAndUserName()
		{
			// KnownProject stores the connection string with ToString(true, …): the user name is written, the database kept.
			var project = new KnownProject(ProjectType.DesktopSqlServer, "Data Source=dbserver;Initial Catalog=Literature;User ID=anna;Password=secret");

			var written = new DbConnectionStringBuilder { ConnectionString = project.ConnectionString };
			Assert.Equal("Literature", written["Initial Catalog"]);
			Assert.Equal("anna", written["User ID"]);
		}
	}
}
