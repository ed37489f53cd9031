// Needs the engine (ZenlaNia.Citavi: DbServerLicense); built with the engine it references.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenlaNia.Citavi.DbServer.Management
{
	/// <summary>
	/// The licences stored in a database and how many of their per-seat seats the users take.
	/// </summary>
	public class DatabaseLicence : EntityBase
	{
		#region Variables

		int _usedPerSeatLicenceCount;

		#endregion

		#region Constructors

		public DatabaseLicence(IEnumerable<ZenlaNia.Citavi.Licensing.DbServerLicense> licenses, int usedPerSeatLicenceCount)
		{
			Items = new ObservableCollection<ZenlaNia.Citavi.Licensing.DbServerLicense>(licenses);
			Items.CollectionChanged += (sender, e) => OnPropertyChanged(nameof(PerSeatLicenceCount));
			_usedPerSeatLicenceCount = usedPerSeatLicenceCount;
		}

		#endregion

		#region Properties

		public ObservableCollection<ZenlaNia.Citavi.Licensing.DbServerLicense> Items { get; }

		public int PerSeatLicenceCount => Items.Sum(item => item.PerSeatCount);

		public int UsedPerSeatLicenceCount
		{
			get { return _usedPerSeatLicenceCount; }
			set { Set(ref _usedPerSeatLicenceCount, value); }
		}

		#endregion
	}
}
