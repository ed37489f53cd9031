/*
 * Defines two settings key strings, each ending in "_1", hidden from IntelliSense listings by
 * EditorBrowsable(Never).
 */
using System.ComponentModel;

namespace ZenlaNia
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class SettingsConstants
	{
		public const string ProjectSettings_ProjectName = "ProjectSettings_ProjectName_1";
		public const string ProjectSettings_ColorSchemeIdentifier = "ProjectSettings_ColorSchemeIdentifier_1";
	}
} 
