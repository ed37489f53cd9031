using System.Configuration;

namespace ZenlaNia
{
	/// <summary>
	/// Addresses and keys of the program's web services. Each is read from the application settings
	/// (key "UrlConstants.&lt;Name&gt;"); without a setting the services are looked for on this machine, and keys are empty.
	/// </summary>
	public static class UrlConstants
	{
		static string Get(string name, string defaultValue) => ConfigurationManager.AppSettings["UrlConstants." + name] ?? defaultValue;

		public static string Authority => Get(nameof(Authority), "http://localhost:5080");

		public static string B2CSignUpOrSignInPolicy => Get(nameof(B2CSignUpOrSignInPolicy), "B2C_1_SignUpOrSignIn");

		public static string CitaviPortalShopTrialUrl => Get(nameof(CitaviPortalShopTrialUrl), "http://localhost:5080/shop/trial");

		public static string AiApiUrl_euw => Get(nameof(AiApiUrl_euw), "http://localhost:5081");

		public static string AiApiUrl_sea => Get(nameof(AiApiUrl_sea), "http://localhost:5081");

		public static string AiApiUrl_usc => Get(nameof(AiApiUrl_usc), "http://localhost:5081");

		public static string OcpApimSubscriptionKey => Get(nameof(OcpApimSubscriptionKey), string.Empty);
	}
}
