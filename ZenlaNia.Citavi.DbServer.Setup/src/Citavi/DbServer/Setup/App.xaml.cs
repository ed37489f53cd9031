using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// Interaktionslogik für "App.xaml"
	/// </summary>
	public partial class App : Application
	{
		#region Properties

		public static string Copyright
		{
			get
			{
				System.Reflection.AssemblyCopyrightAttribute copyrightAttribute = ((System.Reflection.AssemblyCopyrightAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
					typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]);

				if (copyrightAttribute == null)
				{
					return string.Empty;
				}
				else
				{
					return copyrightAttribute.Copyright;
				}
			}
		}
		public static string Title
		{
			get
			{
				System.Reflection.AssemblyTitleAttribute titleAttribute = ((System.Reflection.AssemblyTitleAttribute)System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
					typeof(System.Reflection.AssemblyTitleAttribute), false)[0]);

				if (titleAttribute == null)
				{
					return string.Empty;
				}
				else
				{
					return titleAttribute.Title;
				}
			}
		}
		#endregion
		#region Methodes
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			// The handler is attached before the main window is created and shown, so it is
			// already in place for any later dispatcher exception.
			DispatcherUnhandledException += Application_DispatcherUnhandledException;
			MainView mainWindow = new MainView();
			mainWindow.Show();
		}

		private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
		{
			// Each unhandled exception replaces the previous error.txt in the domain's base
			// directory, so the file holds only the latest exception's ToString text.
			var errorLog = Path.Combine(Thread.GetDomain().BaseDirectory, "error.txt");

			if (File.Exists(errorLog))
				File.Delete(errorLog);

			File.WriteAllText(errorLog, e.Exception.ToString());
			// Hands the log path to Process.Start so the written file is opened.
			System.Diagnostics.Process.Start(errorLog);
		}
		#endregion
	}
}
