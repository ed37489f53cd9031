using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi.Licensing
{
	public static partial class CitaviAccount
	{
		#region Fields

		static CitaviAccountSignInState _lastSignInResult = CitaviAccountSignInState.NotSignedIn;

		#endregion

		#region Properties

		/// <summary>
		/// Connected while a session is open (Offline when the last sign-in could only use the
		/// stored session), else the result of the last sign-in attempt (NotSignedIn before any).
		/// </summary>
		public static CitaviAccountSignInState SignInState
		{
			get
			{
				if (IsLoggedIn)
					return _lastSignInResult == CitaviAccountSignInState.Offline ? CitaviAccountSignInState.Offline : CitaviAccountSignInState.Connected;

				return _lastSignInResult is CitaviAccountSignInState.Connected or CitaviAccountSignInState.Offline
					? CitaviAccountSignInState.NotSignedIn
					: _lastSignInResult;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Signs in without asking the user: with the session stored on this computer (see
		/// CreatePrincipalFromCacheAsync). Connected when the account service accepted it; Offline
		/// when the service cannot be reached but a stored session exists; ConnectionProblems when
		/// it cannot be reached and none is stored; AuthenticationError when there is no valid
		/// session, so the user has to sign in (interactive sign-in: <see cref="Login"/>).
		/// </summary>
		public static CitaviAccountSignInState SignIn()
		{
			return AsyncHelper.RunSync(() => SignInAsync(CancellationToken.None));
		}

		public static async Task<CitaviAccountSignInState> SignInAsync(CancellationToken cancellationToken)
		{
			_lastSignInResult = await TrySignInAsync(cancellationToken);
			return _lastSignInResult;
		}

		static async Task<CitaviAccountSignInState> TrySignInAsync(CancellationToken cancellationToken)
		{
			if (AdminSettings.DisableCitaviAccount)
				return CitaviAccountSignInState.AuthenticationError;

			if (!NetworkInformation.IsNetworkAvailable)
				return HasCachedToken() ? CitaviAccountSignInState.Offline : CitaviAccountSignInState.ConnectionProblems;

			try
			{
				if (await CreatePrincipalFromCacheAsync(cancellationToken))
					return CitaviAccountSignInState.Connected;

				// Only a failure to reach the service leaves the stored session in place.
				return HasCachedToken() ? CitaviAccountSignInState.Offline : CitaviAccountSignInState.AuthenticationError;
			}
			catch (HttpRequestException exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Expected);
				return HasCachedToken() ? CitaviAccountSignInState.Offline : CitaviAccountSignInState.ConnectionProblems;
			}
		}

		/// <summary>
		/// Opens the Citavi web application in the browser; with <paramref name="accountPage"/> at
		/// the account page, where a second factor or missing account details are entered.
		/// </summary>
		public static Task OpenWebApplicationAsync(bool accountPage)
		{
			return Task.Run(() =>
			{
				try
				{
					var address = UrlConstants.Authority.TrimEnd('/') + (accountPage ? "/account" : "/");
					Process2.Start(address);
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Continue);
				}
			});
		}

		#endregion
	}
}
