/*
 * Provides a storage emulator for the tests. If nothing answers on port 10000, it starts azurite
 * with a fresh temporary data folder and waits until the blob port 10000 and the table port 10002
 * both accept connections. Dispose stops only a process the fixture started itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ZenlaNia.Tests.Desktop
{
	/// <summary>
	/// Starts the Azurite storage emulator (npm package azurite) on 127.0.0.1 unless one already listens there.
	/// </summary>
	public sealed class AzuriteFixture : IDisposable
	{
		public const string ConnectionString = "UseDevelopmentStorage=true";
		Process _process;

		public AzuriteFixture()
		{
			if (IsListening(10000)) return;

			var location = Path.Combine(Path.GetTempPath(), "azurite-" + Guid.NewGuid().ToString("N"));
			_process = Process.Start(new ProcessStartInfo("azurite", "--silent --skipApiVersionCheck --location \"" + location + "\"")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			});
			// At most 100 waits of 200 ms each, about 20 seconds in all.
			for (var i = 0; i < 100 && !(IsListening(10000) && IsListening(10002)); i++) Thread.Sleep(200);
		}

		static bool IsListening(int port)
		{
			try
			{
				using (var client = new TcpClient())
				{
					// A refused connection throws SocketException, which counts as not listening.
					client.Connect("127.0.0.1", port);
					return true;
				}
			}
			catch (SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			if (_process != null && !_process.HasExited) _process.Kill();
		}
	}
}
