/*
 * Carries the connectivity state before and after a change, as raised by AblyConnectivity when its
 * state setter stores a different value.
 */
using System;

namespace ZenlaNia.Citavi
{
    public class CloudConnectivityChangedEventArgs : EventArgs
	{

		#region Constructor

		public CloudConnectivityChangedEventArgs(CloudConnectivityState oldState, CloudConnectivityState newState)
		{
			OldState = oldState;
			NewState = newState;
		}

		#endregion

		#region Properties

		public CloudConnectivityState OldState { get; }

		public CloudConnectivityState NewState { get; }

		#endregion
	}
}
