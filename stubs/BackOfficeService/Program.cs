// Stands in for the back-office web service: serves BackOfficeServer on the address of its BackOfficeUrl
// setting (or the first argument) from the BackOfficeData folder beside it, until Enter or end of input.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace BackOfficeService
{
	static class Program
	{
		static void Main(string[] args)
		{
			var url = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["BackOfficeUrl"];
			using (var server = new BackOfficeServer(url, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackOfficeData")))
			{
				server.Start();
				Console.WriteLine("Back-office stand-in listening on " + url);
				if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
