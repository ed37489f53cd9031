/*
 * Deletes attachment files or cover images that no project entry references any more, for a single
 * address or for a list. Covers are deleted outright, while attachment files are moved to the
 * project's recycle bin. Addresses of other kinds are skipped, as are those still referenced,
 * missing on disk or lacking a project shell. A NullReferenceException is reported as ignorable
 * rather than thrown; other exceptions pass through.
 */
using System.IO;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	public static class ElectronicAddressUriUtility
	{
		internal static bool DeleteCitaviFileSafe(this ElectronicAddressUri addressUri, Project project)
		{
			try
			{
				if (addressUri == null)
					return false;
				if (addressUri.AddressInfo != ElectronicAddressInfo.CitaviFile &&
					addressUri.AddressInfo != ElectronicAddressInfo.CitaviCover)
					return false;

				var allFiles = project.GetAllCitaviFiles();
				// A file that any project entry still references is kept.
				if (allFiles.Exists(item => item.AbsoluteUri == addressUri.AbsoluteUri))
					return false;

				if (!File.Exists(addressUri.AbsoluteUri.LocalPath))
					return false;

				var shell = ProjectShell.GetShell(project);
				if (shell == null)
					return false;

				// Covers are deleted directly; attachment files go to the recycle bin instead.
				if (addressUri.AddressInfo == ElectronicAddressInfo.CitaviCover)
					Program.DeleteFile(addressUri.AbsoluteUri.LocalPath, true);
				else
					shell.MoveFileToRecycleBin(addressUri.AbsoluteUri.LocalPath, true);

				// Returns true only when a delete or a move was issued.
				return true;
			}
			catch (System.NullReferenceException exception)
			{
				ErrorHandler.HandleIgnorableException(exception);
				return false;
			}
		}

		internal static void DeleteCitaviFileSafe(this IList<ElectronicAddressUri> addressUris, Project project)
		{
			try
			{
				if (addressUris == null)
					return;

				var fileAndCoverUris = addressUris.FindAll(item =>
					item != null &&
					(item.AddressInfo == ElectronicAddressInfo.CitaviFile ||
					 item.AddressInfo == ElectronicAddressInfo.CitaviCover));

				if (fileAndCoverUris.Count == 0)
					return;

				var allFiles = project.GetAllCitaviFiles();

				foreach (var fileAndCoverUri in fileAndCoverUris)
				{
					// A skipped item does not stop the loop, but a NullReferenceException ends it
					// for all remaining items.
					if (allFiles.Exists(item => item.AbsoluteUri == fileAndCoverUri.AbsoluteUri))
						continue;

					if (!File.Exists(fileAndCoverUri.AbsoluteUri.LocalPath))
						continue;

					var shell = ProjectShell.GetShell(project);
					if (shell == null)
						continue;

					if (fileAndCoverUri.AddressInfo == ElectronicAddressInfo.CitaviCover)
						Program.DeleteFile(fileAndCoverUri.AbsoluteUri.LocalPath, true);
					else
						shell.MoveFileToRecycleBin(fileAndCoverUri.AbsoluteUri.LocalPath, true);
				}
			}
			catch (System.NullReferenceException exception)
			{
				ErrorHandler.HandleIgnorableException(exception);
			}
		}
	}
}
