using System;
using System.IO;
using System.Reflection;

namespace ZenlaNia.Citavi
{
	// The members the other programs (the DbServer manager, the desktop program) call on the engine
	// before or beside its own start.
	public sealed partial class CitaviEngine
	{
		#region Fields

		private static readonly object _registerAssembliesLock = new object();
		private static bool _assembliesRegistered;

		#endregion

		#region Licence

		private static Licensing.License _license;

		/// <summary>
		/// The licence of this installation, read from its licence file the first time it is asked for; the free
		/// licence when there is none or it does not validate.
		/// </summary>
		public static Licensing.License License
		{
			get { return System.Threading.LazyInitializer.EnsureInitialized(ref _license, () => new Licensing.License()); }
		}

		/// <summary>
		/// Validates the key for the user, organization and expiry date and makes the result the current licence;
		/// only a key that validates is saved. A key that does not validate leaves the free licence.
		/// </summary>
		public static void SetLicense(string userName, string organization, DateTime expiryDate, string key)
		{
			var license = new Licensing.License(userName, organization, expiryDate, key ?? string.Empty);
			if (license.LicenseType != Licensing.LicenseType.Free)
				license.Save();
			_license = license;
		}

		#endregion

		#region Setup

		CitaviSetup _citaviSetup;

		/// <summary>
		/// Starts the installer to change, repair or copy this installation.
		/// </summary>
		public CitaviSetup CitaviSetup => _citaviSetup ?? (_citaviSetup = new CitaviSetup(this));

		#endregion

		#region Static methods

		/// <summary>
		/// Prepares the engine's static parts for a host program that uses its output classes (the setup's
		/// log, say) without starting an engine: the third-party libraries' licences, as the desktop start does.
		/// </summary>
		public static void Initialize()
		{
			D214981FAE84AF489AA7BF3DC17F500();
		}

		/// <summary>
		/// Makes the engine's assemblies known to a host program that lives in another folder: an assembly the
		/// host cannot find itself is looked for beside the engine. Registers once per process.
		/// </summary>
		public static void RegisterAssemblies()
		{
			lock (_registerAssembliesLock)
			{
				if (_assembliesRegistered) return;
				_assembliesRegistered = true;
				AppDomain.CurrentDomain.AssemblyResolve += OnResolveEngineAssembly;
			}
		}

		private static Assembly OnResolveEngineAssembly(object sender, ResolveEventArgs args)
		{
			var engineFolder = Path.GetDirectoryName(typeof(CitaviEngine).Assembly.Location);
			if (string.IsNullOrEmpty(engineFolder)) return null;

			var path = Path.Combine(engineFolder, new AssemblyName(args.Name).Name + ".dll");
			return File.Exists(path) ? Assembly.LoadFrom(path) : null;
		}

		#endregion
	}
}
