namespace ZenlaNia.Citavi.Licensing
{
	public partial class LicenseManager
	{
		/// <summary>
		/// The start form removes a stored offline expiry date when no licence is found, whichever
		/// origin stored it.
		/// </summary>
		public void RemoveOfflineExpiryDate()
		{
			var origin = OfflineExpiryDateOrigin;
			if (origin.HasValue)
				RemoveOfflineExpiryDate(origin.Value);
		}
	}
}
