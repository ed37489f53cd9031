/*
 * Wraps licenses and organization settings for list display, where ToString supplies the shown
 * text: a contract item carries its caption and a list of setting items.
 */
namespace ZenlaNia.Citavi.Shell
{
	public class CampusContractDisplayItem
	{
		#region Properties

		public ZenlaNia.Citavi.Licensing.AccountLicense License;
		public string Text;
		/// <summary>
		/// Starts as an empty list, so callers can add without a null check.
		/// </summary>
		public System.Collections.Generic.List<OrganizationSettingsDisplayItem> Items = new System.Collections.Generic.List<OrganizationSettingsDisplayItem>();

		#endregion Properties

		#region Methods

		public override string ToString() => Text;

		#endregion Methods
	}

	public class OrganizationSettingsDisplayItem
	{
		#region Properties

		public ZenlaNia.Citavi.Settings.OrganizationSetting Source;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Source must be set before display, since its Name is read here.
		/// </summary>
		public override string ToString() => Source.Name;

		#endregion Methods
	}
}
