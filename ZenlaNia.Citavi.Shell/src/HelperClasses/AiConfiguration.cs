/*
 * Reports AI features as enabled unless AdminSettings.DisableAiFeatures is set.
 */
using ZenlaNia.Citavi.Settings;

namespace ZenlaNia.Citavi.Shell.HelperClasses;

public static class AiConfiguration
{
	#region Properties

	public static bool AiFeaturesEnabled => !AdminSettings.DisableAiFeatures;

	#endregion
}
