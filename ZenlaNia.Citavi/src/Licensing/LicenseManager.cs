using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Licensing
{
	/// <summary>
	/// Collects licences in background tasks and derives each project's licence permission from
	/// them. The offline expiry values in the registry are guarded by lockObj.
	/// </summary>
	public partial class LicenseManager
	{
		#region Constants

		internal const string LicenseRegistryKey = @"Software\ZenlaNia Software\Citavi 7\License";
		private const string OfflineExpiryDateRegistryName = "OfflineExpiryDate";
		private const string OfflineExpiryDateOriginRegistryName = "OfflineExpiryDateOrigin";
		private const string OfflineExpiryDateSignatureRegistryName = "OfflineExpiryDateSignature";

		#endregion Constants

		#region Fields

		private GetBatchLicenseTask _batchLicenseTask;
		private DbServerLicenseTask _dbServerLicenseTask;
		private AccountLicenseTask _accountLicenseTask;
		private LicenseCollection _licenses;
		private LicenseCollection _unverifiedCampusLicenses;
		private LicenseCollection _olderVersionLicenses;
		private readonly object lockObj = new object();

		#endregion Fields

		#region Constructors

		internal LicenseManager()
		{
		}

		#endregion Constructors

		internal string DbServerConnectionString { get; set; }

		public bool IsReady
		{
			get
			{
				// This is also true before any collection was started.
				return IsBatchLicenseCollectionFinished && IsDbServerLicenseCollectionFinished && IsAccountLicenseCollectionFinished;
			}
		}

		public bool IsBatchLicenseCollectionFinished
		{
			get
			{
				// Only Running counts as busy. No task, or any other status including the waiting
				// states, reads as finished.
				return _batchLicenseTask?.Task?.Status != TaskStatus.Running;
			}
		}

		public bool IsDbServerLicenseCollectionFinished
		{
			get
			{
				return _dbServerLicenseTask?.Task?.Status != TaskStatus.Running;
			}
		}

		public bool IsAccountLicenseCollectionFinished
		{
			get
			{
				return _accountLicenseTask?.Task?.Status != TaskStatus.Running;
			}
		}

		/// <summary>
		/// Gets the offline expiry date from the registry and performs all checks and security stuff. Returns null never was an offline date successfully set
		/// before or the offline date was insecure or it has expired (has no effect when running in iControl).  
		/// </summary>
		public DateTime? OfflineExpiryDate
		{
			get
			{
				DateTime? result = null;
				// The lock keeps this read from interleaving with the three writes or deletes of
				// the same values.
				lock (lockObj)
				{
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LicenseRegistryKey))
					{
						if (key != null)
						{
							string date = key.GetValue(OfflineExpiryDateRegistryName) as string;
							string origin = key.GetValue(OfflineExpiryDateOriginRegistryName) as string;
							string signature = key.GetValue(OfflineExpiryDateSignatureRegistryName) as string;
							// All three values must be present; any missing one reads as no
							// offline date.
							if (date == null || signature == null || origin == null) return result;
							X509Certificate2 cer = new X509Certificate2();
							cer.Import(Properties.Resources.CitaviLicense);
							try
							{
								// The origin is part of the signed text, so changing the stored
								// origin invalidates the date just as changing the date does. A
								// failed check or an unparsable date yields null, and the
								// exception is only logged. Expiry is not tested here;
								// CheckOfflineExpiryDate does that.
								if (SecurityUtility.VerifyWithCertificate($"{date};{origin}", signature, cer))
									result = Convert.ToDateTime(date, CultureInfo.InvariantCulture);
							}
							catch (Exception ex)
							{
								ApplicationInsights.Telemetry.TrackException(ex);
							}
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Gets the date origin from the registry. Returns null if never was an offline date set before. Although the write protection of the registry is enough security
		/// a signature validation is done.
		/// </summary>
		public OfflineDateOrigin? OfflineExpiryDateOrigin
		{
			get
			{
				lock (lockObj)
				{
					//Get the date origin (not necessary because offline expiry date cannot be read without origin (takes part of the signature))
					using (RegistryKey originKey = Registry.CurrentUser.OpenSubKey(LicenseRegistryKey, true))
					{
						if (originKey != null)
						{
							// Reading the origin has a side effect. When the origin is absent or
							// not an enum name, all three offline values are deleted, since a date
							// without a readable origin can never verify.
							if (Enum.TryParse(originKey.GetValue(OfflineExpiryDateOriginRegistryName) as string, out OfflineDateOrigin origin)) return origin;
							originKey.DeleteValue(OfflineExpiryDateRegistryName, false);
							originKey.DeleteValue(OfflineExpiryDateOriginRegistryName, false);
							originKey.DeleteValue(OfflineExpiryDateSignatureRegistryName, false);
						}
					}
					return null;
				}
			}
		}

		public Task BatchLicenseCollectionTask
		{
			get
			{
				return _batchLicenseTask?.Task;
			}
		}

		public Task DbServerLicenseCollectionTask
		{
			get
			{
				return _dbServerLicenseTask?.Task;
			}
		}

		public Task AccountLicenseCollectionTask
		{
			get
			{
				return _accountLicenseTask?.Task;
			}
		}

		public LicenseCollection Licenses
		{
			// EnsureInitialized publishes a single instance even if two threads race here.
			get { return LazyInitializer.EnsureInitialized(ref _licenses, () => new LicenseCollection()); }
		}

		public LicenseCollection UnverifiedCampusLicenses
		{
			get { return LazyInitializer.EnsureInitialized(ref _unverifiedCampusLicenses, () => new LicenseCollection()); }
		}

		public LicenseCollection OlderVersionLicenses
		{
			get { return LazyInitializer.EnsureInitialized(ref _olderVersionLicenses, () => new LicenseCollection()); }
		}

		/// <summary>
		/// Gets the support code from the first valid found license
		/// </summary>
		public string SupportCode
		{
			get
			{
				var license = Licenses.FirstOrDefault(i => i.IsValid);
				// This is an empty string when no licence is valid.
				return license == null ? string.Empty : license.SupportCode;
			}
		}

		public Task WhenAllLicenseTasks
		{
			get
			{
				//Task.WhenAll(new Task[0]) would  throw an exception
				var tasks = new List<Task>(3);
				// Faulted and canceled tasks are left out so that awaiting this does not rethrow
				// their exceptions. A task that faults after this check is still included.
				if (AccountLicenseCollectionTask != null && !AccountLicenseCollectionTask.IsFaulted && !AccountLicenseCollectionTask.IsCanceled) tasks.Add(AccountLicenseCollectionTask);
				if (BatchLicenseCollectionTask != null && !BatchLicenseCollectionTask.IsFaulted && !BatchLicenseCollectionTask.IsCanceled) tasks.Add(BatchLicenseCollectionTask);
				if (DbServerLicenseCollectionTask != null && !DbServerLicenseCollectionTask.IsFaulted && !DbServerLicenseCollectionTask.IsCanceled) tasks.Add(DbServerLicenseCollectionTask);
				return Task.WhenAll(tasks);
			}
		}

		internal static string SupportKey { get; set; }

		/// <summary>
		/// Intended for settings control. Doesn't close existing license tasks if busy. If busy -> throws InvalidOperationException.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public Task[] StartCollectingLicenses(LicenseCollectionType typeFlags = LicenseCollectionType.All)
		{
			var tasks = new List<Task>();
			//Start DBServer license collection
			if (typeFlags.HasFlag(LicenseCollectionType.DbServer))
			{
				// Each type checks for a running task before clearing its licences. Types started
				// earlier in this call keep running when a later check throws.
				if (IsDbServerLicenseCollectionFinished == false) throw new InvalidOperationException("DbServerLicenseTask is already running!");
				Licenses.RemoveAllLicensesOfType<DbServerLicense>();
				// DB-server licences are cleared even without a connection string. In that case no
				// task starts and the previous task object stays.
				if (!string.IsNullOrWhiteSpace(DbServerConnectionString))
				{
					_dbServerLicenseTask = new DbServerLicenseTask(DbServerConnectionString);
					_dbServerLicenseTask.Start();
					tasks.Add(_dbServerLicenseTask.Task);
				}
			}
			//Start Batch license collection
			if (typeFlags.HasFlag(LicenseCollectionType.Batch))
			{
				if (IsBatchLicenseCollectionFinished == false) throw new InvalidOperationException("GetBatchLicenseTask is already running!");
				Licenses.RemoveAllLicensesOfType<BatchLicense>();
				_batchLicenseTask = new GetBatchLicenseTask();
				_batchLicenseTask.Start();
				tasks.Add(_batchLicenseTask.Task);
			}
			//Start account license collection
			if (typeFlags.HasFlag(LicenseCollectionType.Account))
			{
				if (IsAccountLicenseCollectionFinished == false) throw new InvalidOperationException("AccountLicenseTask is already running!");
				// When offline, the account licences from the last collection are kept and only
				// the offline flag changes.
				if (Net.NetworkInformation.IsNetworkAvailable)
				{
					AccountLicense.IsOffline = false;
					OlderVersionLicenses.RemoveAllLicensesOfType<AccountLicense>();
					UnverifiedCampusLicenses.RemoveAllLicensesOfType<AccountLicense>();
					Licenses.RemoveAllLicensesOfType<AccountLicense>();
					_accountLicenseTask = new AccountLicenseTask();
					_accountLicenseTask.Start();
					tasks.Add(_accountLicenseTask.Task);
				}
				else
				{
					AccountLicense.IsOffline = true;
				}
			}
			return tasks.ToArray();
		}

		internal void StoreOfflineExpiryDate(OfflineLicenseExpiry expiry)
		{
			// Incomplete input is ignored and leaves any stored date untouched.
			if (expiry == null || string.IsNullOrWhiteSpace(expiry.ExpiryDate) || string.IsNullOrWhiteSpace(expiry.Signature)) return;
			lock (lockObj)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LicenseRegistryKey))
				{
					// The date text is stored exactly as received, because the signature covers
					// this text.
					key.SetValue(OfflineExpiryDateRegistryName, expiry.ExpiryDate, RegistryValueKind.String); //Don't use DateTime.ToString() or ParseExact with DateTime! Formats are depending on Regional Settings and therefore not constant 
					// The enum is written by its name. That is the form the origin getter parses
					// back and the verifier joins with the date.
					key.SetValue(OfflineExpiryDateOriginRegistryName, expiry.Origin, RegistryValueKind.String);
					key.SetValue(OfflineExpiryDateSignatureRegistryName, expiry.Signature, RegistryValueKind.String);
				}
			}
		}

		/// <summary>
		/// Deletes the existing offline date from the registry. Note: can only be successfully deleted if the existing offline dates' origin is the same specified with origin input parameter.
		/// That means dates added form GUI can only be deleted by GUI code and dates form iControl can only be deleted by iControl code. 
		/// </summary>
		/// <param name="origin">The origin of the date computer command or cmd client</param>
		public void RemoveOfflineExpiryDate(OfflineDateOrigin origin)
		{
			// With nothing stored the getter returns null, which never equals an origin, so
			// nothing is deleted. A date set from one origin is kept when another origin asks to
			// remove it.
			if (origin != OfflineExpiryDateOrigin) return;
			lock (lockObj)
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LicenseRegistryKey, true))
				{
					if (key != null)
					{
						key.DeleteValue(OfflineExpiryDateRegistryName, false);
						key.DeleteValue(OfflineExpiryDateOriginRegistryName, false);
						key.DeleteValue(OfflineExpiryDateSignatureRegistryName, false);
					}
				}
			}
		}

		/// <summary>
		/// Precedence is IgnoreLicense, then batch, then account licences, then a DB-server licence
		/// or, without one, a valid offline date. Each project branch first resets
		/// LicensePermission to None, so no match leaves None. The SQL Server branch throws
		/// instead.
		/// </summary>
		internal async Task SetLicensePermissionAsync(DesktopProjectConfiguration configuration, CancellationToken cancellationToken, DbConnection connection = null)
		{
			//Check license if project should have free access without license
			if (configuration.Permissions.IgnoreLicense)
			{
				configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
			}
			else if (configuration.CloudProjectInfo != null)
			{
				configuration.Permissions.LicensePermission = Citavi.LicensePermission.None;
				bool isLegacyFree = true;
				//Check if an account license with batch access is available
				if (Licenses.HasValidLicenseOfType<BatchLicense>())
				{
					configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
					configuration.LicensingType = ProjectLicensingType.Batch;
				}
				//Check if an account license is available
				else if (Licenses.HasValidLicenseOfType<AccountLicense>())
				{
					bool? readOnlyLicenseAvailable = null;
					// The loop ends with true only when every valid account licence is read-only;
					// once a writable one sets false, later read-only licences leave it false.
					// Example: read-only plus writable gives Write, two read-only give Read.
					foreach (var license in Licenses.OfType<AccountLicense>().Where(l => l.IsValid))
					{
						if (license.ReadOnly)
						{
							if (readOnlyLicenseAvailable == null) readOnlyLicenseAvailable = true;
						}
						else if (readOnlyLicenseAvailable == null || readOnlyLicenseAvailable == true)
						{
							readOnlyLicenseAvailable = false;
						}
						// Free licensing needs every valid account licence to be free; a single
						// paid one makes the project count as User.
						if (license.Free == false) isLegacyFree = false;
					}
					configuration.Permissions.LicensePermission = readOnlyLicenseAvailable == true ? Citavi.LicensePermission.Read : Citavi.LicensePermission.Write;
					configuration.LicensingType = isLegacyFree ? ProjectLicensingType.Free : ProjectLicensingType.User;
				}
				//Check if a valid offline expiry date is saved in the registry (and secured with a signature)
				else
				{
					// SingleOrDefault throws if more than one DB-server licence is present, so at
					// most one is expected.
					DbServerLicense dbServerLicense = Licenses.OfType<DbServerLicense>().SingleOrDefault();
					if (dbServerLicense == null)
					{
						if (CheckOfflineExpiryDate())
						{
							configuration.LicensingType = ProjectLicensingType.OfflineExpiryDate;
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
						}
					}
					else
					{
						await dbServerLicense.EvaluateUser(this.DbServerConnectionString, cancellationToken);
						if (await this.PerformDbLicenseCheckAsync(dbServerLicense, configuration, cancellationToken))
						{
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
						}
					}
				}
				// A free licence allows at most 100 references: 100 passes, 101 throws. A missing
				// project makes the comparison false, so it passes. This step then grants Write
				// even when the free licences were read-only.
				if (configuration.LicensingType == ProjectLicensingType.Free)
				{
					if (!isLegacyFree || configuration.Project?.References.Count > 100)
					{
						throw new LicenseException();
					}
					configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
				}

				// read only access for trial user to all projects other then shared projects
				ApplyTrialLicenseRestrictions(configuration);
			}
			else if (configuration.SQLiteProjectInfo != null)
			{
				configuration.Permissions.LicensePermission = Citavi.LicensePermission.None;
				bool isLegacyFree = true;

				// Create a new connection if no connection is provided.
				DbConnection tempConnection = null;
				// Only a connection created here is disposed in finally, including on the early
				// returns. A caller's connection stays open.
				if (connection == null)
					tempConnection = await GarretraSQLiteConnection.CreateAndOpenAsync(configuration.SQLiteProjectInfo.ConnectionString, cancellationToken);

				try
				{
					//Check if an account license with batch access is available
					if (Licenses.HasValidLicenseOfType<BatchLicense>())
					{
						configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
						configuration.LicensingType = ProjectLicensingType.Batch;
						return; //we don't check there if contact is completely allowed to open a shared project with DB Server License which i.e. has only WriteShared rights
					}
					//Check if an account license is available
					else if (Licenses.HasValidLicenseOfType<AccountLicense>())
					{
						bool? readOnlyLicenseAvailable = null;
						foreach (var license in Licenses.OfType<AccountLicense>().Where(l => l.IsValid))
						{
							if (license.ReadOnly)
							{
								if (readOnlyLicenseAvailable == null) readOnlyLicenseAvailable = true;
							}
							else if (readOnlyLicenseAvailable == null || readOnlyLicenseAvailable == true)
							{
								readOnlyLicenseAvailable = false;
							}
							if (license.Free == false) isLegacyFree = false;
						}
						configuration.Permissions.LicensePermission = readOnlyLicenseAvailable == true ? Citavi.LicensePermission.Read : Citavi.LicensePermission.Write;
						configuration.LicensingType = isLegacyFree ? ProjectLicensingType.Free : ProjectLicensingType.User;
						return; //we don't check there if contact is completely allowed to open a shared project with DB Server License which i.e. has only WriteShared rights
					}
					//Check if a valid offline expiry date is saved in the registry (and secured with a signature)
					else
					{
						DbServerLicense dbServerLicense = Licenses.OfType<DbServerLicense>().SingleOrDefault();
						if (dbServerLicense == null)
						{
							if (CheckOfflineExpiryDate())
							{
								configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
								configuration.LicensingType = ProjectLicensingType.OfflineExpiryDate;
								return;
							}
						}
						else
						{
							await dbServerLicense.EvaluateUser(this.DbServerConnectionString, cancellationToken);
							if (await this.PerformDbLicenseCheckAsync(dbServerLicense, configuration, cancellationToken))
							{
								configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
							}
						}
					}
				}
				finally
				{
					tempConnection?.Dispose();
				}
			}
			else if (configuration.SqlServerProjectInfo != null)
			{
				configuration.Permissions.LicensePermission = Citavi.LicensePermission.None;

				// Create a new connection if no connection is provided.
				DbConnection tempConnection = null;
				if (connection == null)
					tempConnection = await GarretraSqlConnection.CreateAndOpenAsync(configuration.SqlServerProjectInfo.ConnectionString, cancellationToken);

				try
				{
					//Check if a valid offline expiry date is saved in the registry (and secured with a signature)
					DbServerLicense dbServerLicense = Licenses.OfType<DbServerLicense>().SingleOrDefault();
					if (dbServerLicense == null)
					{
						// SQL Server projects ignore batch and account licences. Without a
						// DB-server licence, access comes only from a valid offline date while
						// offline or from a project of at most 100 references; otherwise the error
						// message is set and LicenseException is thrown.
						if (DbServerLicense.IsOffline && CheckOfflineExpiryDate())
						{
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
							configuration.LicensingType = ProjectLicensingType.OfflineExpiryDate;
							return;
						}
						else if (await CheckReferenceSumSqlServerAsync(configuration, configuration.SqlServerProjectInfo, cancellationToken, connection ?? tempConnection))
						{
							configuration.LicensingType = ProjectLicensingType.Free;
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
							return;
						}
						else
						{
							configuration.SqlServerProjectInfo.ErrorMessage = Resources.Strings.SqlServerInfo_LicensePermissionNone;
							throw new LicenseException();
						}
					}
					else
					{
						await dbServerLicense.EvaluateUser(this.DbServerConnectionString, cancellationToken);
						// ConcurrentRead only serves read-only projects. With write permission the
						// check falls to PerformDbLicenseCheckAsync, whose default case fails, so
						// the concurrent-users message is set.
						if (dbServerLicense.EvaluatedDbServerLicenseType == DbServerLicenseType.ConcurrentRead && configuration.Permissions.DbPermission == ProjectDbPermission.Read) //this license type is not allowed for opening projects with write access 
						{
							configuration.LicensingType = ProjectLicensingType.DbServerConcurrentRead;
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Read;
							return;
						}
						else if (await this.PerformDbLicenseCheckAsync(dbServerLicense, configuration, cancellationToken))
						{
							configuration.Permissions.LicensePermission = Citavi.LicensePermission.Write;
							return;
						}
						else
						{
							configuration.SqlServerProjectInfo.ErrorMessage = Resources.Strings.SqlServerInfo_ConcurrentUsersExceeded;
							throw new LicenseException();
						}
					}
				}
				finally
				{
					tempConnection?.Dispose();
				}
			}
		}

		/// <summary>
		/// Performs all license checks for the given <see cref="DbServerLicense"/> instance.
		/// </summary>
		/// <param name="dbServerLicense"></param>
		/// <param name="configuration"></param>
		/// <param name="cancellationToken"></param>
		/// <returns>If checks was successful</returns>
		private async Task<bool> PerformDbLicenseCheckAsync(DbServerLicense dbServerLicense, DesktopProjectConfiguration configuration, CancellationToken cancellationToken)
		{
			switch (dbServerLicense.EvaluatedDbServerLicenseType)
			{
				case DbServerLicenseType.Concurrent:
					// A project already holding a concurrent seat lets further projects open
					// without taking another seat.
					if (configuration.Engine.Projects.Any(i => i.DesktopProjectConfiguration.LicensingType == ProjectLicensingType.DbServerConcurrent))
					{
						configuration.LicensingType = ProjectLicensingType.DbServerConcurrent;
						return true;
					}
					else if (await DbServerLicense.GetConcurrentUsersCountAsync(cancellationToken) < dbServerLicense.ConcurrentCount)
					{
						configuration.LicensingType = ProjectLicensingType.DbServerConcurrent;
						return true;
					}
					// Mail failures are only logged, so the result stays false either way.
					try
					{
						//Send a mail that maximum amount of concurrent licenses is reached
						Settings.ConcurrentUsersExceededSettings data = Settings.DbServerSettings.MaxConcurrentUsersReachedSettings;
						if (data.AllowSendMail)
						{
							await CitaviAccount.SendMailMaxConcurrentUsersExceededAsync(dbServerLicense.Id.ToString(), data.MailAddresses);
						}
					}
					catch (Exception ex)
					{
						ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Information, ApplicationInsights.ExceptionFlow.RequestAndContinue, ("Description", "Sending concurrent license exceeded mail failed"));
					}
					return false; //Everything else tried -> failed to get ConcurrentLicense

				case DbServerLicenseType.PerSeat:
					configuration.LicensingType = ProjectLicensingType.DbServerPerSeat;
					return true;

				default:
					return false;
			}
		}

		private async Task<bool> CheckReferenceSumAsync(DesktopProjectConfiguration configuration, CancellationToken cancellationToken, DbConnection connection)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = "SELECT COUNT(*) FROM Reference";
				return (Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) <= 100);
			}

		}

		private async Task<bool> CheckReferenceSumSqlServerAsync(DesktopProjectConfiguration configuration, SqlServerProjectInfo projectInfo, CancellationToken cancellationToken, DbConnection connection)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				// The schema is quoted with QuoteName because it is joined into the SQL as an
				// identifier.
				command.CommandText = @"SELECT COUNT(*) FROM " + SqlCommandExtensions.QuoteName(projectInfo.Schema) + @".Reference";
				return (Convert.ToInt32(await command.ExecuteScalarAsync(cancellationToken)) <= 100);
			}

		}

		/// <summary>
		/// Checks if a valid offline expiry date is saved in the registry. The signature is used to check validity and if
		/// the signature is not ok null will be returned (no matter if null was returned before or the date already has expired).
		/// </summary>
		/// <returns>True if an offline expiry date from registry exists and has not expired</returns>
		public bool CheckOfflineExpiryDate()
		{
			var expiryDate = OfflineExpiryDate;
			// The expiry day itself still counts: a stored date equal to today returns true.
			return expiryDate != null && expiryDate >= DateTime.Today;
		}

		/// <summary>
		/// Returns all licenses for showing in the GUI
		/// </summary>
		/// <returns></returns>
		public IEnumerable<CitaviLicense> GetLicensesForGUI()
		{
			// Older-version licences are shown only when both current collections are empty.
			if (!Licenses.Any() && !UnverifiedCampusLicenses.Any()) return OlderVersionLicenses;
			return Licenses.Concat(UnverifiedCampusLicenses);
		}

		/// <summary>
		/// Checks whether the logged-in user has a trial license which is readonly for projects other then shared projects.
		/// </summary>
		/// <returns>True if the logged-in user has a trial license which is readonly for non shared projects.</returns>
		public bool HasCitaviWebOnlyTrialLicense()
		{
			if (!CitaviAccount.IsLoggedIn)
				return false;

			var accountLicenses = Licenses
				.OfType<AccountLicense>()
				.Where(lic => lic.IsValid && lic.IsVerified && lic.ContactKey == CitaviAccount.ContactKey);

			if (!accountLicenses.Any())
				return false;

			// Only valid, verified licences of the logged-in contact count, and all of them must
			// have the category "Trial". The string comparison is case-sensitive, and a null
			// category counts as another licence.
			var hasTrialLicense = accountLicenses.Any(lic => lic.OrderCategory == "Trial");
			var hasOtherLicenses = accountLicenses.Any(lic => lic.OrderCategory != "Trial");

			return hasTrialLicense && !hasOtherLicenses;
		}

		/// <summary>
		/// Checks whether readonly access should be applied to the project.
		/// </summary>
		/// <param name="configuration">The project's <see cref="DesktopProjectConfiguration"/></param>
		public bool ShouldRestrictTrialUserAccess(DesktopProjectConfiguration configuration)
		{
			// Only cloud projects are restricted, and never those with role Author. The cloud branch
			// calls this last, so it can lower a granted Write to Read.
			if (configuration?.CloudProjectInfo == null) return false;

			// Apply read access for trial users on non-shared projects.
			return HasCitaviWebOnlyTrialLicense() && configuration.ProjectRoleType != ProjectRoleType.Author;
		}

		/// <summary>
		/// Applies readonly access to the project if the logged-in user has a trial license and the project is not shared.
		/// </summary>
		/// <param name="configuration">The project's <see cref="DesktopProjectConfiguration"/></param>
		public void ApplyTrialLicenseRestrictions(DesktopProjectConfiguration configuration)
		{
			if (ShouldRestrictTrialUserAccess(configuration))
			{
				configuration.Permissions.LicensePermission = Citavi.LicensePermission.Read;
			}
		}
	}

	/// <summary>
	/// Holds the values as received for the registry. Signature must cover ExpiryDate and Origin
	/// joined with ";".
	/// </summary>
	public class OfflineLicenseExpiry
	{
		public string ExpiryDate { get; set; }
		public string Signature { get; set; }
		public OfflineDateOrigin Origin { get; set; }
	}
}
