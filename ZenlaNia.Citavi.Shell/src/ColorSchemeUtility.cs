/*
 * Extension methods that map a color scheme identifier or a project type to an image from the
 * project's Properties.Resources. Each method is a self-contained switch with no shared state. The
 * color scheme lookups fall back to the brown image for any value not listed, while the project
 * type lookup returns null instead.
 */
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell
{
	static class ColorSchemeUtility
	{
		/// <summary>
		/// Returns the project icon for the scheme; any identifier outside the six named cases gets
		/// the brown icon, exactly as Brown does.
		/// </summary>
		public static System.Drawing.Icon GetIcon(this ColorSchemeIdentifier colorSchemeIdentifier, bool team = false)
		{
			switch (colorSchemeIdentifier)
			{
				case ColorSchemeIdentifier.Brown:
					return Properties.Resources.CitaviProjectBrown;
				case ColorSchemeIdentifier.Blue:
					return Properties.Resources.CitaviProjectBlue;
				case ColorSchemeIdentifier.Gray:
					return Properties.Resources.CitaviProjectGray;
				case ColorSchemeIdentifier.Green:
					return Properties.Resources.CitaviProjectGreen;
				case ColorSchemeIdentifier.Red:
					return Properties.Resources.CitaviProjectRed;
				case ColorSchemeIdentifier.Yellow:
					return Properties.Resources.CitaviProjectYellow;
				default:
					return Properties.Resources.CitaviProjectBrown;
			}
		}

		/// <summary>
		/// Mirrors GetIcon's mapping and brown fallback, but returns the resources whose names end
		/// in 16.
		/// </summary>
		public static System.Drawing.Image GetProjectPng16(this ColorSchemeIdentifier colorSchemeIdentifier)
		{
			switch (colorSchemeIdentifier)
			{
				case ColorSchemeIdentifier.Brown:
					return Properties.Resources.CitaviProjectBrown16;
				case ColorSchemeIdentifier.Blue:
					return Properties.Resources.CitaviProjectBlue16;
				case ColorSchemeIdentifier.Gray:
					return Properties.Resources.CitaviProjectGray16;
				case ColorSchemeIdentifier.Green:
					return Properties.Resources.CitaviProjectGreen16;
				case ColorSchemeIdentifier.Red:
					return Properties.Resources.CitaviProjectRed16;
				case ColorSchemeIdentifier.Yellow:
					return Properties.Resources.CitaviProjectYellow16;
				default:
					return Properties.Resources.CitaviProjectBrown16;
			}
		}

		/// <summary>
		/// Only the three desktop project types have an image here; every other value yields null,
		/// so callers must cope with no image.
		/// </summary>
		public static System.Drawing.Image GetProjectPng16(this ProjectType projectType)
		{
			switch (projectType)
			{
				case ProjectType.DesktopCloud:
					return Properties.Resources.ProjectType_Cloud_16x;
				case ProjectType.DesktopSQLite:
					return Properties.Resources.ProjectType_SQLite_16x;
				case ProjectType.DesktopSqlServer:
					return Properties.Resources.ProjectType_SqlServer_16x;
				default:
					return null;
			}
		}
	}
}
