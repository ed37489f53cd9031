/*
 * Tracks one process-wide cloud connectivity state and raises ConnectivityChanged whenever the
 * state really changes. ValidateConnection derives the state from login and network availability,
 * and asks the Ably client to connect when the user is logged in but the network is down.
 * CheckAblyConnectionAsync checks the client directly and, if it is not connected, tries to
 * connect twice with a half-second pause between. EnsureIsConnected throws
 * NotConnectedToCloudException for any state other than Connected.
 */
using System;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Net;

namespace ZenlaNia.Citavi
{
	public static class AblyConnectivity
	{
		#region Events

		public static event EventHandler<CloudConnectivityChangedEventArgs> ConnectivityChanged;

		private static void OnConnectivityChanged(CloudConnectivityState oldState)
		{
			// The delegate is copied so the null check and the call use the same value. The sender
			// is null because the class is static. The lambda reads the state field when it runs,
			// not when it is queued.
			var handler = ConnectivityChanged;
			if (handler != null)
				Environment.SendEvent(i => handler(null, new CloudConnectivityChangedEventArgs(oldState, _currentConnectivityState)));
        }

		#endregion

		#region Private member

		private static CloudConnectivityState _currentConnectivityState;

		#endregion

		#region Properties

		public static CloudConnectivityState CurrentConnectivityState
		{
			get { return _currentConnectivityState; }
			internal set
			{
				// Setting the same value stores nothing and raises no event.
				if (_currentConnectivityState != value)
				{
					var oldState = _currentConnectivityState;
					_currentConnectivityState = value;
					OnConnectivityChanged(oldState);
				}
			}
		}

		#endregion

		public static async Task<bool> CheckAblyConnectionAsync()
		{
			if (!NetworkInformation.IsNetworkAvailable || CitaviEngine.IsOfflineModeActive)
				return false;

			// only needed when ably is not connected
			if (!CitaviEngine.AblyClient.IsConnected)
			{
				// connect again when not connected
				CitaviEngine.AblyClient.Connect();

				// The pause gives the first Connect time to take effect before the second try. The
				// method returns whatever IsConnected reports afterwards.
				await Task.Delay(500);

				// connect again when not connected
				CitaviEngine.AblyClient.Connect();
			}

			return CitaviEngine.AblyClient.IsConnected;
		}

		public static void EnsureIsConnected()
		{
			if (CurrentConnectivityState != CloudConnectivityState.Connected)
				throw new NotConnectedToCloudException();
		}
		public static void StartReconnectTask()
		{
			// Returns early while a reconnect is already running, so repeated calls do not start
			// another task.
			if (CloudReconnectTask.IsReconnectionRunning)
				return;

			new CloudReconnectTask().Start();
		}

		public static void ValidateConnection()
		{
			if (CitaviAccount.IsLoggedIn && NetworkInformation.IsNetworkAvailable)
			{
				CurrentConnectivityState = CloudConnectivityState.Connected;
			}
			else
			{
				CurrentConnectivityState = CloudConnectivityState.Disconnected;
				if (CitaviAccount.IsLoggedIn)
					CitaviEngine.AblyClient.Connect();
			}
		}
	}
}
