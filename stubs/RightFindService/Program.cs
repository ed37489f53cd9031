// Stands in for the RightFind web service: serves RightFindServer on the given address until Enter or end of input.
using System;
using System.IO;
using System.Threading;

namespace RightFindService
{
	static class Program
	{
		static void Main(string[] args)
		{
			var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5081/restapi/v1/";
			using (var server = new RightFindServer(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rightfind-data.json")))
			{
				server.Start();
				Console.WriteLine("RightFind stand-in listening on " + prefix);
				if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
