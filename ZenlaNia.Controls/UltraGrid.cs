namespace ZenlaNia.Controls
{
	/// <summary>The program's grid, built on the Infragistics grid.</summary>
	public class UltraGrid : Infragistics.Win.UltraWinGrid.UltraGrid
	{
	}
}
