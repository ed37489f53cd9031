using System;

namespace ZenlaNia
{
	/// <summary>
	/// Thrown when an action needs the network or the cloud and this computer is not connected.
	/// </summary>
	[Serializable]
	public class NotConnectedToCloudException : Exception
	{
		public NotConnectedToCloudException() : base("There is no connection to the network or the cloud.")
		{
		}

		public NotConnectedToCloudException(string message) : base(message)
		{
		}

		public NotConnectedToCloudException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected NotConnectedToCloudException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
