/*
 * Units for measuring modification info intervals, from Minute to Month.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum ModificationInfoMeasurementUnit
	{
		Minute,
		Hour,
		Day,
		Week,
		Month
	}
}
