using ZenlaNia.Citavi.DbServer.Management;
using ZenlaNia.Resources;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	/// <summary>
	/// Page view model that runs the SQL Server setup, then the login hardening, then the firewall
	/// rules. IsCompleted turns true only after a full run reaches Process_Exited.
	/// </summary>
	public class SetupProcessViewModel : PageViewModelBase
	{
		#region Variables
		private bool _isInstallationProcessFinalized;
		private Process _installationProcess;
		private bool _isAnySetupProcessRunning;
		private bool _isEnabled;
		private System.Collections.ObjectModel.ObservableCollection<ReceivedData> _outputData;
		#endregion
		#region Constructors
		public SetupProcessViewModel(SetupParameters parameters) : base(parameters)
		{
			OutputData = new System.Collections.ObjectModel.ObservableCollection<ReceivedData>();
		}
		#endregion
		#region Properties

		public override bool IsAnySetupProcessRunning
		{
			get { return _isAnySetupProcessRunning; }
			set
			{
				SetAndNotify(ref _isAnySetupProcessRunning, value);
			}
		}

		public override bool IsCompleted
		{
			get { return _isInstallationProcessFinalized; }
		}
		/// <summary>
		/// Ruft den Wert ab, der angibt, ob eine Auswahl getroffen werden kann oder nicht.
		/// </summary>
		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				SetAndNotify(ref _isEnabled, value);
			}
		}

		/// <summary>
		/// Ruft die Informationen ab, die der Installationsordner zurückgibt, oder legt sie fest.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<ReceivedData> OutputData
		{
			get { return _outputData; }
			set
			{
				SetAndNotify(ref _outputData, value);
			}
		}

		#endregion
		#region Methodes
		/// <summary>
		/// Creates the installation process.
		/// </summary>
		/// <param name="fileName">Filename of the setup executable</param>
		/// <param name="arguments">Arguments for the process</param>
		/// <returns>The Process</returns>
		private Process CreateInstallationProcess(string fileName, string arguments)
		{
			// Output and error streams are redirected so setup lines can be shown live, which
			// requires UseShellExecute to be false.
			ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments)
			{
				CreateNoWindow = true,
				WindowStyle = ProcessWindowStyle.Normal,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				Verb = "runas" /*Needed for administrative rights*/
			};

			// EnableRaisingEvents must be true, or the Exited handler that drives the
			// configuration steps never fires.
			Process process = new Process
			{
				StartInfo = startInfo,
				EnableRaisingEvents = true
			};

			return process;
		}
		/// <summary>
		/// Combines the argument string.
		/// </summary>
		/// <returns></returns>
		private string CombineArgumentString()
		{
			// The instance name is used for both name and id. For example, "CitaviServer" gives
			// /INSTANCENAME="CitaviServer" /INSTANCEID="CitaviServer". The current user is added
			// as a SQL administrator and TCP is enabled.
			return string.Format("/Q /INDICATEPROGRESS /ACTION=\"Install\" /FEATURES=\"SqlEngine\" \"FullText\" /ROLE=\"AllFeatures_WithDefaults\" /ADDCURRENTUSERASSQLADMIN=\"TRUE\" /INSTANCENAME=\"{0}\" /INSTANCEID=\"{0}\" /TCPENABLED=1 /IACCEPTSQLSERVERLICENSETERMS", Parameters.InstanceName);
		}
		/// <summary>
		/// The setup process is killed only while a run is flagged as active. After a finished run
		/// the process has already been passed to SafeDispose.
		/// </summary>
		public override void Dispose()
		{
			if (IsAnySetupProcessRunning)
			{
				if (_installationProcess != null)
				{
					_installationProcess.Kill();
				}
			}

			base.Dispose();
		}
		/// <summary>
		/// Runs the asynchronous. Install the mssql, sets the sqlserver options, config the firewall.
		/// </summary>
		/// <param name="parameters">Setupparamters</param>
		/// <param name="outputData">Output of the setup proceess</param>
		/// <param name="errorData">Errorout of the setup proceess</param>
		/// <returns>A waiterable task</returns>
		private Task<object> RunAsync(SetupParameters parameters, IProgress<string> outputData, IProgress<Tuple<ReceivedData.TargetType, string>> errorData)
		{
			// Start returns at once, so the returned task is completed from the Exited handler,
			// not when this lambda ends. Each path must call SetResult or SetException exactly
			// once, because a second call throws and a missing one leaves the caller awaiting
			// forever.
			TaskCompletionSource<object> tsc = new TaskCompletionSource<object>();
			Task.Run(() =>
			{
				try
				{
					// Check if we or user wants to install mssql server
					if (parameters.IsSetupInstallationAllowed)
					{
						#region MSSQL Installation
						outputData.Report(DbServerManager.DbServerManager_Setup_StartMsSqlSetup);
						_installationProcess = CreateInstallationProcess(parameters.SetupFile, CombineArgumentString());
						// Can be executed after the sql server setup
						_installationProcess.Exited += (object sender, EventArgs args) =>
						{
							try
							{
								// Check if the exitcode is succsessed
								// Otherwise sql server can`t be use.
								try
								{
									// A non-zero exit code is only reported. Configuration still
									// goes on, and the connection check below decides whether the
									// server can be used.
									if (sender is Process process)
									{
										if (process.ExitCode != 0)
										{
											errorData.Report(Tuple.Create(ReceivedData.TargetType.SqlSetup, string.Format(DbServerManager.DbServerManager_Setup_SqlInstallationFailed, process.ExitCode.ToString())));
										}
									}
								}
								catch (Exception)
								{
								}
								#region Config sql server
								// Check if the mssql server running
								outputData.Report(DbServerManager.DbServerManager_Setup_CreateConnectionString);
								String connectionString = (SqlServer.CreateConnectionString(parameters));

								outputData.Report(connectionString);
								outputData.Report(DbServerManager.DbServerManager_Setup_ConnectionSqlServer);

								// The login steps run only when the server answers. A failed step
								// is reported, but the next step still runs.
								if (SqlServer.IsRunning(connectionString))
								{

									// First step:
									// To increasing the security we deactivate the sa user of the sql server
									outputData.Report(DbServerManager.DbServerManager_Setup_DisableSALogin);
									if (SqlServer.DisableSALogin(connectionString))
									{
										outputData.Report(DbServerManager.DbServerManager_Setup_DisableSALogin_Succeded);
									}
									else
									{
										errorData.Report(Tuple.Create(ReceivedData.TargetType.SqlSetup, DbServerManager.DbServerManager_Setup_DisableSALogin_Failed));
									}

									// Second step:
									// Increasing the security too, we rename the sa user
									outputData.Report(DbServerManager.DbServerManager_Setup_RenameSALogin);
									if (SqlServer.RenameSALogin(connectionString))
									{
										outputData.Report(DbServerManager.DbServerManager_Setup_RenameSALogin_Succeded);
									}
									else
									{
										errorData.Report(Tuple.Create(ReceivedData.TargetType.SqlSetup, DbServerManager.DbServerManager_Setup_RenameSALogin_Failed));
									}

									// Start firewall configuration when the user allows it
									if (parameters.IsFirewallConfigServiceAllowed)
									{
										// The firewall step runs on the Exited thread before
										// SetResult, so the task completes only after the firewall
										// results are in.
										RunFirewallConfiguration(parameters, outputData, errorData);
									}

									tsc.SetResult(null);
								}
								else
								{
									errorData.Report(Tuple.Create(ReceivedData.TargetType.SqlSetup, DbServerManager.DbServerManager_Setup_SqlConnectionFailed));
									tsc.SetResult(null);
								}
								#endregion
							}
							catch (Exception e)
							{
								tsc.SetException(e);
							}

						};
						// At end of stream Data is null, and it is passed on as is.
						_installationProcess.OutputDataReceived += (object sender, DataReceivedEventArgs args) => outputData.Report(args.Data);
						// Every stderr line is recorded as a SqlSetup error. Blank lines are shown
						// but kept out of Log and ErrorData by Process_ErrorDataReceived.
						_installationProcess.ErrorDataReceived += (object sender, DataReceivedEventArgs args) => { /*This is workaroud otherwise mssql exit with error. (Dont do anything in this object)*/ errorData.Report(Tuple.Create(ReceivedData.TargetType.SqlSetup, args.Data)); };
						// The handlers are attached before Start so no early event is missed. The
						// async reads can only begin after Start.
						_installationProcess.Start();
						_installationProcess.BeginErrorReadLine();
						_installationProcess.BeginOutputReadLine();
						#endregion
					}
					else
					{
						#region Allow only firewall configuration
						// Without an installation there is no Exited event, so the firewall step
						// runs directly here and the task completes right after it.
						if (parameters.IsFirewallConfigServiceAllowed)
						{
							RunFirewallConfiguration(parameters, outputData, errorData);
							tsc.SetResult(null);
						}
						else
						{
							tsc.SetResult(null);
						}
						#endregion
					}

				}
				catch (Exception e)
				{
					tsc.SetException(e);
				}
			});
			return tsc.Task;
		}
		/// <summary>
		/// Runs the firewall configuration.
		/// </summary>
		/// <param name="parameters">parameters.</param>
		/// <param name="outputData">Output of the setup proceess</param>
		/// <param name="errorData">Errorout of the setup proceess</param>
		private void RunFirewallConfiguration(SetupParameters parameters, IProgress<string> outputData, IProgress<Tuple<ReceivedData.TargetType, string>> errorData)
		{
			// Each failed precondition reports a Firewall error and stops. Exceptions become
			// Firewall errors instead of faulting the task.
			try
			{
				outputData.Report(DbServerManager.DbServerManager_Setup_StartFirewallSetup);

				//Read current firewall configuration
				outputData.Report(DbServerManager.DbServerManager_Setup_ReadFirewallConfig);
				if (Firewall.CanConfig() == false)
				{
					errorData.Report(Tuple.Create(ReceivedData.TargetType.Firewall, DbServerManager.DbServerManager_Setup_FirewallCanConfigFailed));
					return;
				}

				// Chekc if firewall is active
				outputData.Report(DbServerManager.DbServerManager_Setup_CheckIsFirewallActive);
				if (Firewall.IsEnabled() == false)
				{
					errorData.Report(Tuple.Create(ReceivedData.TargetType.Firewall, DbServerManager.DbServerManager_Setup_FirewallNotActive));
					return;
				}

				//Read sql server path
				outputData.Report(DbServerManager.DbServerManager_Setup_SearchSqlServerAppPath);
				string appPath = SqlServer.SearchApplicationPathOfSqlServer(parameters, outputData);
				if (appPath == null)
				{
					errorData.Report(Tuple.Create(ReceivedData.TargetType.Firewall, DbServerManager.DbServerManager_Setup_SearchSqlServerAppPathFailed));
					return;
				}

				//Check if firewall creation is needed
				outputData.Report(DbServerManager.DbServerManager_Setup_ReadFirewallRules);
				// Returning here also skips the browser rule below.
				if (Firewall.ExistRule(appPath))
				{
					outputData.Report(DbServerManager.DbServerManager_Setup_ExistFirewallRule);
					return;
				}
				else
				{
					outputData.Report(DbServerManager.DbServerManager_Setup_CreateFirewallRule);
					Firewall.CreateRule(appPath);
					outputData.Report(DbServerManager.DbServerManager_Setup_CreatedFirewallRule);
				}
				outputData.Report(DbServerManager.DbServerManager_Setup_SearchSqlServerBrowserAppPath);

				// The browser path comes from application settings and is not searched for.
				appPath = Properties.Settings.Default.DefaultSqlBrowserPath;
				if (System.IO.File.Exists(appPath) == false)
				{
					errorData.Report(Tuple.Create(ReceivedData.TargetType.Firewall, DbServerManager.DbServerManager_Setup_SearchSqlServerBrowserAppPathFailed));
					return;
				}

				//Check if firewall creation is needed
				if (Firewall.ExistRule(appPath))
				{
					outputData.Report(DbServerManager.DbServerManager_Setup_ExistFirewallRuleForBrowser);
				}
				else
				{
					outputData.Report(DbServerManager.DbServerManager_Setup_CreateFirewallRuleForBrowser);
					Firewall.CreateRule(appPath);
					outputData.Report(DbServerManager.DbServerManager_Setup_CreatedFirewallRuleForBrowser);
				}

			}
			catch (Exception e)
			{
				errorData.Report(Tuple.Create(ReceivedData.TargetType.Firewall, e.Message));
			}
		}

		/// <summary>
		/// This is async void, so exceptions cannot reach the caller and are caught here. The
		/// finalized flag stops a second run when the page gets focus again. A failed run resets
		/// the flags so the user can retry.
		/// </summary>
		private async void StartInstallationProcess()
		{
			try
			{
				// Enter lock
				if (_isInstallationProcessFinalized == true)
				{
					return;
				}
				IsAnySetupProcessRunning = true;
				IsEnabled = false;
				OutputData.Clear();
				// Progress<T> created here captures the UI context, so reports from process
				// threads reach OutputData on the UI thread.
				Progress<string> outputProgress = new Progress<string>(Process_OutputDataReceived);
				Progress<Tuple<ReceivedData.TargetType, string>> errorProgress = new Progress<Tuple<ReceivedData.TargetType, string>>(Process_ErrorDataReceived);

				await RunAsync(Parameters, outputProgress, errorProgress);
				// This is reached only when the task completes without an exception.
				Process_Exited();

			}
			catch (Exception e)
			{
				OnRequestNotify(NotifyEventArgs.Error(e.ToString()));
				_isInstallationProcessFinalized = false;
				IsAnySetupProcessRunning = false;
				IsEnabled = true;
			}

		}
		/// <summary>
		/// Called if this instance gots focus.
		/// </summary>
		internal override void StartProcess()
		{
			StartInstallationProcess();
		}
		public override PageViewModelBase PreviousPage()
		{
			//Skip the sqlsetup setup, when it isn`t is needed
			if (Parameters.IsSetupInstallationAllowed == false)
			{
				// Going back without an installation returns straight to the welcome page.
				return SetupPages[SetupPages.IndexOf(typeof(WelcomeViewModel))];
			}

			return base.PreviousPage();
		}
		/// <summary>
		/// Every error is shown newest first. Only non-blank text goes into Log and ErrorData, and
		/// ErrorData drives the success flags.
		/// </summary>
		private void Process_ErrorDataReceived(Tuple<ReceivedData.TargetType, string> data)
		{
			// Update user interface
			OutputData.Insert(0, new ReceivedData() { Target = data.Item1, Text = data.Item2, Type = ReceivedData.DataType.Error });
			if (!string.IsNullOrEmpty(data.Item2) && !string.IsNullOrWhiteSpace(data.Item2) &&
			!string.IsNullOrEmpty(data.Item2.Trim()))
			{
				Parameters.Log.Add(new ReceivedData() { Target = data.Item1, Text = data.Item2, Type = ReceivedData.DataType.Error });
				Parameters.ErrorData.Add(new ReceivedData() { Target = data.Item1, Text = data.Item2, Type = ReceivedData.DataType.Error });
			}
		}

		/// <summary>
		/// The flags are set before the next page is requested, so IsCompleted already reads true
		/// at that point.
		/// </summary>
		private void Process_Exited()
		{
			// Update user interface
			IsAnySetupProcessRunning = false;

			// Dont forget to release the lock
			_isInstallationProcessFinalized = true;
			IsEnabled = true;

			DisposeUtility.SafeDispose(_installationProcess);

			// Activate next page
			OnRequestNextSetupPage();
		}

		/// <summary>
		/// The display shows newest first, while Log keeps arrival order.
		/// </summary>
		private void Process_OutputDataReceived(string data)
		{
			// Update user interface
			OutputData.Insert(0, new ReceivedData() { Text = data, Type = ReceivedData.DataType.Information });
			// Save output for further treatment (writing error log for example)
			Parameters.Log.Add(new ReceivedData() { Text = data, Type = ReceivedData.DataType.Information });
		}
		#endregion
	}
}
