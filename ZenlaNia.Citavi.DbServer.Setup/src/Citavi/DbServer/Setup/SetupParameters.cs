/*
 * Holds the shared setup state that is passed to every page view model: instance name, setup and
 * licence file paths, and the flags for which tasks are allowed or accepted. Plain properties
 * store their value and notify through SetAndNotify. ErrorData collects error entries, and four
 * read-only properties are computed from it on each read. They have no backing fields, so
 * ErrorData's CollectionChanged handler raises their notifications whenever the collection
 * changes.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;

namespace ZenlaNia.Citavi.DbServer.Setup
{
	public class SetupParameters : ModelBase
	{
		#region Variables
		private string _instanceName;
		private string _licenceTermsFile;
		private string _setupDirectory;
		private string _setupFile;
		private bool _isDbServerManagerStartEnabled;
		private bool _isFirewallConfigServiceAllowed;
		private bool _isSetupInstallationAllowed;
		private bool _isSqlServerLicenceAccepted;
		#endregion
		#region Constructors
		public SetupParameters()
		{
			// ErrorData is created and its handler attached first, so any add or remove
			// re-notifies the four derived properties and bindings re-read them.
			this.ErrorData = new System.Collections.ObjectModel.ObservableCollection<ReceivedData>();
			this.ErrorData.CollectionChanged +=
			(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args) =>
			{
				// Notify changes
				OnPropertyChanged("ErrorDataFirewallConfiguration");
				OnPropertyChanged("ErrorDataSetupInstallation");
				OnPropertyChanged("IsFirewallConfigServiceSuccessed");
				OnPropertyChanged("IsSetupInstallationSuccesed");
			};
			// Defaults are assigned through the properties, so each one raises PropertyChanged
			// like a user edit would.
			this.InstanceName = "CitaviServer";
			this.Log = new System.Collections.ObjectModel.ObservableCollection<ReceivedData>();
			// Both the SQL setup and the firewall configuration start out allowed.
			this.IsSetupInstallationAllowed = true;
			this.IsFirewallConfigServiceAllowed = true;
		}
		#endregion
		#region Properties
		/// <summary>
		/// The private setter keeps outside code from replacing the collection, which would detach
		/// the change handler attached in the constructor.
		/// </summary>
		public System.Collections.ObjectModel.ObservableCollection<ReceivedData> ErrorData { get; private set; }
		public string ErrorDataSetupInstallation
		{
			get
			{
				// Joins the Text of entries whose Type is Error and whose Target is SqlSetup,
				// separated by "\n"; entries "a" and "b" give "a\nb", and no matches give an empty
				// string.
				var errors = this.ErrorData.Where((ReceivedData data) => data.Type == ReceivedData.DataType.Error && data.Target == ReceivedData.TargetType.SqlSetup);

				return string.Join("\n", errors.Select((data) => data.Text).ToList());
			}
		}
		public string ErrorDataFirewallConfiguration
		{
			get
			{
				// Same join as ErrorDataSetupInstallation, but for entries targeting Firewall.
				var errors = this.ErrorData.Where((ReceivedData data) => data.Type == ReceivedData.DataType.Error && data.Target == ReceivedData.TargetType.Firewall);

				return string.Join("\n", errors.Select((data) => data.Text).ToList());
			}
		}
		public string InstanceName
		{
			get { return _instanceName; }
			set { SetAndNotify(ref _instanceName, value); }
		}
		public string LicenceTermsFile
		{
			get { return _licenceTermsFile; }
			set { SetAndNotify(ref _licenceTermsFile, value); }
		}
		public System.Collections.ObjectModel.ObservableCollection<ReceivedData> Log { get; private set; }
		public string SetupDirectory
		{
			get { return _setupDirectory; }
			set { SetAndNotify(ref _setupDirectory, value); }
		}
		public string SetupFile
		{
			get { return _setupFile; }
			set { SetAndNotify(ref _setupFile, value); }
		}
		public bool IsDbServerManagerStartEnabled
		{
			get { return _isDbServerManagerStartEnabled; }
			set { SetAndNotify(ref _isDbServerManagerStartEnabled, value); }
		}
		public bool IsFirewallConfigServiceAllowed
		{
			get { return _isFirewallConfigServiceAllowed; }
			set { SetAndNotify(ref _isFirewallConfigServiceAllowed, value); }
		}
		public bool IsFirewallConfigServiceSuccessed
		{
			get
			{
				// Returns true unless some ErrorData entry targets Firewall, whatever its Type; an
				// empty collection yields true.
				if (this.ErrorData.Any())
				{
					return !this.ErrorData.Any((data) => data.Target == ReceivedData.TargetType.Firewall);
				}
				else
				{
					return true;
				}
			}
		}
		public bool IsSetupInstallationAllowed
		{
			get { return _isSetupInstallationAllowed; }
			set { SetAndNotify(ref _isSetupInstallationAllowed, value); }
		}
		public bool IsSetupInstallationSuccesed
		{
			get
			{
				// Returns true unless some ErrorData entry targets SqlSetup, whatever its Type; an
				// empty collection yields true.
				if (this.ErrorData.Any())
				{
					return !this.ErrorData.Any((data) => data.Target == ReceivedData.TargetType.SqlSetup);
				}
				else
				{
					return true;
				}
			}
		}
		public bool IsSqlServerLicenceAccepted
		{
			get { return _isSqlServerLicenceAccepted; }
			set { SetAndNotify(ref _isSqlServerLicenceAccepted, value); }
		}

		#endregion
	}
}
