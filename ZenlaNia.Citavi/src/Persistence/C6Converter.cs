/*
 * Creates a project database at c6ProjectFilePath from an older project and then upgrades it one
 * schema step at a time. Sources below 5.0 go through a separate converter; all others have their
 * attachment folder and database file copied into the destination folder first. A chain of if
 * blocks follows, each matching one exact version and service release, running one upgrade and
 * advancing both values so the next block matches. A project that enters the chain at any step
 * therefore runs every later step in order, ending at 5.8.0. If the copy is cancelled or any
 * exception occurs, the destination folder and the temp file are deleted.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Persistence
{
	internal static class C6Converter
	{
		/// <summary>
		/// The version and databaseServiceRelease values describe the source project and are
		/// advanced locally as steps run. Progress is reported at 5, 20, 80 and 100 only on the
		/// copy path. Cancellation is checked only there, and returns without throwing. The token
		/// is not passed to the upgrade steps.
		/// </summary>
		public static async Task RunAsync(DesktopProjectConfiguration desktopConfiguration, string c6ProjectFilePath, Version version,  int? databaseServiceRelease , IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
		
			// This is the folder that holds the source database file. Its attachments folder is
			// copied from here, and its full path is handed to the last upgrade step.
			var sourceParentFolder = new DirectoryInfo(Path.GetDirectoryName(desktopConfiguration.ConnectionIdentifier));
			// Cleanup deletes this whole folder recursively, with everything in it, not only the
			// files this method writes.
			var destinationParentFolder = new DirectoryInfo(Path.GetDirectoryName(c6ProjectFilePath));
			// This stays null on the pre-5.0 path, so cleanup there skips temp file deletion.
			string tempFile = null;
			try
			{
				if (version < new Version(5, 0, 0, 0))
				{
					await C4ToC5Converter.ConvertToC5Async(desktopConfiguration, c6ProjectFilePath, version, databaseServiceRelease, progress, cancellationToken);
					// Version.Equals compares all four components, with unset ones held as -1. So
					// this must be written with exactly two parts, like the check on the first
					// upgrade block; a 5.0.0 value would match no block.
					version = new Version(5, 0);
					databaseServiceRelease = 0;
				}
				else
				{
					// Copy attachment folder first
					progress.ReportSafe(5);
					// Attachments are read from and written to a fixed subfolder name next to each
					// database file.
					var sourceAttachmentFolder = new DirectoryInfo(Path.Combine(sourceParentFolder.FullName, "Citavi Attachments"));
					var destinationAttachmentFolder = new DirectoryInfo(Path.Combine(destinationParentFolder.FullName, "Citavi Attachments"));
					
					if (sourceAttachmentFolder.Exists)
					{
						sourceAttachmentFolder.CopyTo(destinationAttachmentFolder, progress, cancellationToken);
						// Cancellation is checked only after the copy returns, so a cancelled copy
						// still reaches this check.
						if (cancellationToken.IsCancellationRequested)
						{
							// This removes the destination folder, including any attachments
							// already copied into it.
							CleanupCancelledProjectConversion(destinationParentFolder);
							return;
						}
					}

					// Then copy and move the actual database file
					progress.ReportSafe(20);					
					// GetTempFileName already creates an empty file at the returned path, which is
					// why the copy below passes true to overwrite it.
					tempFile = Path.GetTempFileName();
					File.Copy(desktopConfiguration.ConnectionIdentifier, tempFile, true);
					var info = new FileInfo(tempFile);
					var attributes = info.Attributes;
					// Clearing ReadOnly means a read-only source still yields a writable project
					// file after the move. For example, with attributes ReadOnly|Archive, only
					// Archive remains.
					if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						info.Attributes = attributes & ~FileAttributes.ReadOnly;
					}
					if (cancellationToken.IsCancellationRequested)
					{
						CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
						return;
					}					
					progress.ReportSafe(80);
					// After the move, tempFile no longer exists. A later cleanup passes over it
					// because of its File.Exists check.
					File.Move(tempFile, c6ProjectFilePath);
					if (cancellationToken.IsCancellationRequested)
					{
						CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
						return;
					}
					progress.ReportSafe(100);
					// The project info is reset once the new file is in place, before any upgrade
					// step touches it.
					await desktopConfiguration.SQLiteProjectInfo.ResetAsync(c6ProjectFilePath);
				}
				// GetValueOrDefault treats a null service release as 0, so a caller that passes
				// null for 5.0 still enters the chain here.
				if (version.Equals(new Version(5, 0)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.0 to 5.1");
					// Every step works on the destination file in place. A step that throws leaves
					// the chain at that point, and the catch below removes the destination folder.
					await ProjectConverter.Convert_50_To_51(c6ProjectFilePath);
					version = new Version(5, 1);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1 to 5.1.2");
					await ProjectConverter.Convert_51_To_512(c6ProjectFilePath);
					version = new Version(5, 1, 2);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 2)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.2 to 5.1.3");
					await ProjectConverter.Convert_512_To_513(c6ProjectFilePath);
					version = new Version(5, 1, 3);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 3)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.3 to 5.1.4");
					await ProjectConverter.Convert_513_To_514(c6ProjectFilePath);
					version = new Version(5, 1, 4);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 4)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.4 to 5.1.5");
					await ProjectConverter.Convert_514_To_515(c6ProjectFilePath);
					version = new Version(5, 1, 5);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 5)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.5 to 5.1.6");
					await ProjectConverter.Convert_515_To_516(c6ProjectFilePath);
					version = new Version(5, 1, 6);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 6)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.6 to 5.1.7");
					await ProjectConverter.Convert_516_To_517(c6ProjectFilePath);
					version = new Version(5, 1, 7);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 7)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.7 to 5.1.8");
					await ProjectConverter.Convert_517_To_518(c6ProjectFilePath);
					version = new Version(5, 1, 8);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 1, 8)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.1.8 to 5.2");
					await ProjectConverter.Convert_518_To_52(c6ProjectFilePath);
					version = new Version(5, 2);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 2)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.0 to 5.2.1");
					await ProjectConverter.Convert_52_To_521(c6ProjectFilePath);
					version = new Version(5, 2, 1);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 2, 1)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.1 to 5.2.2");
					await ProjectConverter.Convert_521_To_522(c6ProjectFilePath);
					version = new Version(5, 2, 2);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 2, 2)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.2 to 5.2.3");
					await ProjectConverter.Convert_522_To_523(c6ProjectFilePath);
					version = new Version(5, 2, 3);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 2, 3)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.3 to 5.2.4");
					await ProjectConverter.Convert_523_To_524(c6ProjectFilePath);
					version = new Version(5, 2, 4);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 2, 4)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.4 to 5.2.5");
					await ProjectConverter.Convert_524_To_525(c6ProjectFilePath);
					version = new Version(5, 2, 5);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 2, 5)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.5 to 5.2.6");
					await ProjectConverter.Convert_525_To_526(c6ProjectFilePath);
					version = new Version(5, 2, 6);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 2, 6)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.6 to 5.2.7");
					await ProjectConverter.Convert_526_To_527(c6ProjectFilePath);
					version = new Version(5, 2, 7);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 2, 7)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.7 to 5.2.8");
					await ProjectConverter.Convert_527_To_528(c6ProjectFilePath);
					version = new Version(5, 2, 8);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 2, 8)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.8 to 5.2.9");
					await ProjectConverter.Convert_528_To_529(c6ProjectFilePath);
					version = new Version(5, 2, 9);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 2, 9)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.2.9 to 5.3.0");
					await ProjectConverter.Convert_529_To_530(c6ProjectFilePath);
					version = new Version(5, 3, 0);
					databaseServiceRelease = 0;
				}

				if (version.Equals(new Version(5, 3, 0)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.3.0 to 5.3.1");
					await ProjectConverter.Convert_530_To_531(c6ProjectFilePath);
					version = new Version(5, 3, 1);
					databaseServiceRelease = 0;
				}

				// From here the service release advances inside 5.3.1 (0, 1, 2, 3) while the
				// version stays the same. This continues until the SR3 step moves to 5.3.2 with
				// release 0.
				if (version.Equals(new Version(5, 3, 1)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.3.1 SR 0 to 5.3.1 SR1");
					await ProjectConverter.Convert_531_To_531SR1(c6ProjectFilePath);
					version = new Version(5, 3, 1);
					databaseServiceRelease = 1;
				}

				// This uses == 1 rather than GetValueOrDefault, so a null service release never
				// matches. Only the block above, or a caller passing 1, leads here.
				if (version.Equals(new Version(5, 3, 1)) && databaseServiceRelease == 1)
				{
					Telemetry.TrackTrace("Convert 5.3.1 SR 1 to 5.3.1 SR2");
					await ProjectConverter.Convert_531SR1_To_531SR2(c6ProjectFilePath);
					version = new Version(5, 3, 1);
					databaseServiceRelease = 2;
				}

				if (version.Equals(new Version(5, 3, 1)) && databaseServiceRelease == 2)
				{
					Telemetry.TrackTrace("Convert 5.3.1 SR2 to 5.3.1 SR3");
					await ProjectConverter.Convert_531SR2_To_531SR3(c6ProjectFilePath);
					version = new Version(5, 3, 1);
					databaseServiceRelease = 3;
				}

				if (version.Equals(new Version(5, 3, 1)) && databaseServiceRelease == 3)
				{
					Telemetry.TrackTrace("Convert 5.3.1 SR3 to 5.3.2");
					await ProjectConverter.Convert_531SR3_To_532(c6ProjectFilePath);
					version = new Version(5, 3, 2);
					databaseServiceRelease = 0;
				}
				if (version.Equals(new Version(5, 3, 2)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.3.2 to 5.3.3");
					await ProjectConverter.Convert_532_To_533(c6ProjectFilePath);
					version = new Version(5, 3, 3);
					databaseServiceRelease = 0;
				}
				// As with 5.3.1, the service release of 5.3.3 is advanced twice before the version
				// changes.
				if (version.Equals(new Version(5, 3, 3)) && databaseServiceRelease.GetValueOrDefault() == 0)
				{
					Telemetry.TrackTrace("Convert 5.3.3 SR0 to 5.3.3 SR1");
					await ProjectConverter.Convert_533SR0_To_533SR1(c6ProjectFilePath);
					version = new Version(5, 3, 3);
					databaseServiceRelease = 1;
				}
				if (version.Equals(new Version(5, 3, 3)) && databaseServiceRelease == 1)
				{
					Telemetry.TrackTrace("Convert 5.3.3 SR1 to 5.3.3 SR2");
					await ProjectConverter.Convert_533SR1_To_533SR2(c6ProjectFilePath);
					version = new Version(5, 3, 3);
					databaseServiceRelease = 2;
				}
				if (version.Equals(new Version(5, 3, 3)) && databaseServiceRelease == 2)
				{
					Telemetry.TrackTrace("Convert 5.3.3 SR1 to 5.3.3 SR2");
					// This last step is the only one that receives the source folder path as well
					// as the destination file.
					await ProjectConverter.Convert_533SR2_To_58(c6ProjectFilePath, sourceParentFolder.FullName);
					// No block tests 5.8.0, so this is the end of the chain. A source version that
					// matches none of the checks above skips every step and goes straight to the
					// reset.
					version = new Version(5, 8,0 );
					databaseServiceRelease = 0;
				}  
				// This resets again so the project info reflects the file after all upgrades. It
				// also runs on the pre-5.0 path, where the reset after the copy was never reached.
				await desktopConfiguration.SQLiteProjectInfo.ResetAsync(c6ProjectFilePath);
			}
			catch
			{
				// Any failure, including one thrown by an upgrade step, deletes the destination
				// folder and temp file. The bare throw then rethrows the original exception with
				// its stack trace.
				CleanupCancelledProjectConversion(destinationParentFolder, tempFile);
				throw;
			}
		}

		/// <summary>
		/// Removes everything a conversion may have written and logs each failure instead of
		/// throwing. This way a cleanup error never replaces the exception being rethrown by the
		/// caller.
		/// </summary>
		private static void CleanupCancelledProjectConversion(DirectoryInfo targetParentFolder, string tempFile = null)
		{

			if (targetParentFolder != null && targetParentFolder.Exists)
			{
				try
				{
					// AllDirectories together with OfType<FileInfo> visits every file at every
					// depth and skips directories. Setting Normal drops ReadOnly, which could
					// otherwise make the recursive Delete fail.
					foreach (var file in targetParentFolder.GetFileSystemInfos("*.*", SearchOption.AllDirectories).OfType<FileInfo>())
					{
						file.Attributes = FileAttributes.Normal;
					}
					targetParentFolder.Delete(true);
				}
				catch (Exception exception)
				{
					// Ignore
					Telemetry.TrackException(exception, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Abort);
				}
			}
			// The temp file is handled in its own try, so it is still removed when deleting the
			// folder fails.
			try
			{
				if (!string.IsNullOrEmpty(tempFile) && File.Exists(tempFile))
				{
					File.Delete(tempFile);
				}
			}
			catch (Exception exception)
			{
				// Ignore
				Telemetry.TrackException(exception, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Abort);
			}
		}
	}
}
