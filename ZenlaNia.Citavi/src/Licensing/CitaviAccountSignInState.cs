namespace ZenlaNia.Citavi.Licensing
{
	/// <summary>
	/// Where the program stands with the user's Citavi account (see <see cref="CitaviAccount.SignIn"/>).
	/// </summary>
	public enum CitaviAccountSignInState
	{
		/// <summary>No sign-in has been made or tried, or the user signed out.</summary>
		NotSignedIn,

		/// <summary>Signed in, the account service answered.</summary>
		Connected,

		/// <summary>Signed in with the stored session, but the account service cannot be reached now.</summary>
		Offline,

		/// <summary>The account service could not be reached, and there is no stored session to go on with.</summary>
		ConnectionProblems,

		/// <summary>There is no valid session (none stored, or the service rejected it): the user has to sign in.</summary>
		AuthenticationError,

		/// <summary>The account asks for a second factor, which is entered in the web application.</summary>
		TwoFactorCodeRequired,

		/// <summary>The account has to be completed in the web application first.</summary>
		AccountConfigurationRequired,

		/// <summary>The account's e-mail address is not verified yet.</summary>
		VerificationError
	}
}
