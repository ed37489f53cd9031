/*
 * Reads a settings file in the older version's format through UISettings.LoadC4Settings. The file
 * is one line with no whitespace between elements. The test checks a value from each of its four
 * sections, the last one included, so a read that stops or skips an element partway through fails.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Xunit;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Tests.Shell
{
	/// <summary>The program's own settings, migrated at start from an older version's file.</summary>
	[Collection("Program")]
	public class SettingsTests
	{
		[Fact]
		public async Task OlderSettingsFileWithoutWhitespaceIsReadWhole()
		{
			var folder = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
			var settings = new UISettings(await CitaviEngine.CreateDesktopEngineAsync(new CitaviDesktopEngineConfiguration(CitaviEngineType.Desktop, folder, null), CancellationToken.None));
			// The trailing slash is trimmed, and the assertions expect each path back exactly as
			// written, so the read must not alter it.
			var cover = Path.GetTempPath().TrimEnd('/');
			var localFile = Directory.GetCurrentDirectory();
			// InitialDirectories lists Context and Path elements in turn, and the assertions pair
			// each Path with the Context before it.
			var xml = "<UISettings Version=\"4.4.0.0\">" +
					  "<Backup><CreateBackup>false</CreateBackup><NumberOfGenerations>3</NumberOfGenerations></Backup>" +
					  "<CopyOrMoveToProjectSettings><IncludeGroups>false</IncludeGroups></CopyOrMoveToProjectSettings>" +
					  $"<InitialDirectories><Context>Cover</Context><Path>{cover}</Path><Context>LocalFile</Context><Path>{localFile}</Path></InitialDirectories>" +
					  "<Warnings><DeleteNotes>false</DeleteNotes><DropBox>false</DropBox></Warnings>" +
					  "</UISettings>";

			using (var reader = XmlReader.Create(new StringReader(xml)))
				settings.LoadC4Settings(reader);

			Assert.False(settings.Backup.CreateBackup);
			Assert.Equal(3, settings.Backup.NumberOfGenerations);
			Assert.False(settings.CopyOrMoveToProject.IncludeGroups);
			Assert.Equal(cover, settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.Cover, "none"));
			Assert.Equal(localFile, settings.InitialDirectories.GetInitialDirectory(InitialDirectoryContext.LocalFile, "none"));
			Assert.False(settings.Warnings.DeleteNotes);
			Assert.False(settings.Warnings.DropBox);
		}
	}
}
