using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenlaNia.Net
{
	/// <summary>
	/// Whether this computer can reach the network and a given host.
	/// </summary>
	public static class NetworkInformation
	{
		#region Properties

		/// <summary>
		/// True when a network interface other than loopback and tunnels is up.
		/// </summary>
		public static bool IsNetworkAvailable
		{
			get
			{
				try
				{
					return NetworkInterface.GetIsNetworkAvailable() && NetworkInterface.GetAllNetworkInterfaces().Any(adapter =>
						adapter.OperationalStatus == OperationalStatus.Up &&
						adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback &&
						adapter.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
				}
				catch (NetworkInformationException)
				{
					return false;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Throws <see cref="NotConnectedToCloudException"/> when <see cref="IsNetworkAvailable"/> is false.
		/// </summary>
		public static void EnsureNetworkIsAvailable()
		{
			if (!IsNetworkAvailable) throw new NotConnectedToCloudException();
		}

		/// <summary>
		/// The address of a host name, or of the host of an address; null when it cannot be resolved.
		/// </summary>
		public static IPAddress GetHostAddress(string hostNameOrAddress)
		{
			if (string.IsNullOrWhiteSpace(hostNameOrAddress)) return null;
			var host = Uri.TryCreate(hostNameOrAddress, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host) ? uri.Host : hostNameOrAddress.Trim();
			if (IPAddress.TryParse(host, out var address)) return address;
			try
			{
				return Dns.GetHostAddresses(host).OrderBy(a => a.AddressFamily == AddressFamily.InterNetwork ? 0 : 1).FirstOrDefault();
			}
			catch (SocketException)
			{
				return null;
			}
		}

		/// <summary>
		/// Whether a TCP connection to <paramref name="host"/>:<paramref name="port"/> can be opened within <paramref name="timeoutMilliseconds"/>.
		/// </summary>
		public static bool CanConnectToHost(string host, int port, int timeoutMilliseconds = 3000)
		{
			if (string.IsNullOrEmpty(host)) return false;
			try
			{
				using (var client = new TcpClient())
				{
					var connect = client.ConnectAsync(host, port);
					return connect.Wait(timeoutMilliseconds) && client.Connected;
				}
			}
			catch (Exception exception) when (exception is SocketException || exception is AggregateException || exception is ArgumentException)
			{
				return false;
			}
		}

		#endregion
	}
}
