using System;
using System.Data.Common;
using System.IO;
using System.Xml;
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

		[Fact]
		public void DbServerEntryWithUnreadableConnectionStringDoesNotExist()
		{
			// The XML reader keeps a connection string it cannot parse as read; checking that entry finds no project.
			using var reader = XmlReader.Create(new StringReader("<KnownProject><ProjectType>DesktopSqlServer</ProjectType><ConnectionString>Data Source=dbserver;Initial Catalog</ConnectionString></KnownProject>"));
			reader.MoveToContent();
			var project = new KnownProject(reader, new Version(6, 0));

			Assert.Equal("Data Source=dbserver;Initial Catalog", project.ConnectionString);
			Assert.False(project.Exists());
		}
	}
}
