/*
 * Holds one row of recently active project users, filled only within this assembly.
 */
namespace ZenlaNia.Citavi
{
	public class DbServerProjectUser
	{
		#region Properties
		public bool Concurrent { get; internal set; }
		public string ProjectName { get; internal set; }
		public string UserId { get; internal set; }
		#endregion
	}
}
