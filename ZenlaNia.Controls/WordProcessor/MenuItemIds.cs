/*
 * Gives the command ids of WordProcessorControl names for menus: each member equals one of its Id
 * constants, so several enums carry the same number under different names. MenuItemID is based on
 * uint, which matches the uint overloads of TerMenuSelect2 and TerMenuEnable2.
 */
namespace ZenlaNia.Controls.WordProcessor
{
	/// <summary>Ids of the <see cref="WordProcessorControl"/> commands, as the text forms name them.</summary>
	public enum MenuItemID : uint
	{
		Delete = WordProcessorControl.IdDelete,
		SelectAll = WordProcessorControl.IdSelectAll,
		ToggleBullets = WordProcessorControl.IdListBullet,
		ToggleNumbering = WordProcessorControl.IdListNumber,
		OutdentLevel = WordProcessorControl.IdDecreaseIndent,
		LeftAlignment = WordProcessorControl.IdParaLeft,
		CenterAlignment = WordProcessorControl.IdParaCenter,
		RightAlignment = WordProcessorControl.IdParaRight,
		JustifyAlignment = WordProcessorControl.IdParaJustify,
		TableSetup = WordProcessorControl.IdTableSetup
	}

	/// <summary>
	/// A member cast to int can be set on WordProcessorControl.Command to carry out that command.
	/// </summary>
	public enum ElioEditMenuAll
	{
		Delete = WordProcessorControl.IdDelete,
		SelectAll = WordProcessorControl.IdSelectAll
	}

	public enum ElioFormatMenuAll
	{
		Bullets = WordProcessorControl.IdListBullet,
		Numbering = WordProcessorControl.IdListNumber,
		DecreaseLevel = WordProcessorControl.IdDecreaseIndent,
		AlignLeft = WordProcessorControl.IdParaLeft,
		AlignCenter = WordProcessorControl.IdParaCenter,
		AlignRight = WordProcessorControl.IdParaRight,
		AlignJustified = WordProcessorControl.IdParaJustify
	}

	public enum ElioTableMenu
	{
		CellProperties = WordProcessorControl.IdTableSetup
	}
}
