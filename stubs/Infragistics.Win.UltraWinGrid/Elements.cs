// Stand-in for the Infragistics WinForms suite (Infragistics.Win.UltraWinGrid): element kinds of the grid, its base class and its customizable texts.
using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>Texts of the grid that an application may replace.</summary>
	public static class Resources
	{
		public static ResourceCustomizer Customizer { get; } = new ResourceCustomizer();
	}

	/// <summary>Base of the grid and the grid-like drop-downs.</summary>
	public abstract class UltraGridBase : UltraControlBase
	{
		public abstract UltraGridLayout DisplayLayout { get; }

		public abstract RowsCollection Rows { get; }
	}

	public class RowUIElement : UIElement
	{
		public RowUIElement(UIElement parent, UltraGridRow row) : base(parent) { Context = row; }
		public UltraGridRow Row => Context as UltraGridRow;
	}

	public class CellUIElement : UIElement
	{
		public CellUIElement(UIElement parent, UltraGridCell cell) : base(parent) { Context = cell; }
		public UltraGridCell Cell => Context as UltraGridCell;
		public UltraGridColumn Column => Cell?.Column;
	}

	public class RowCellAreaUIElement : UIElement
	{
		public RowCellAreaUIElement(UIElement parent, UltraGridRow row) : base(parent) { Context = row; }
		public UltraGridRow Row => Context as UltraGridRow;
	}

	public class CellButtonUIElement : ButtonUIElement
	{
		public CellButtonUIElement(UIElement parent, UltraGridCell cell) : base(parent) { Context = cell; }
	}

	public class EmptyRowCellUIElement : UIElement
	{
		public EmptyRowCellUIElement(UIElement parent) : base(parent) { }
	}

	public class GroupByBoxUIElement : UIElement
	{
		public GroupByBoxUIElement(UIElement parent) : base(parent) { }
	}

	public class GroupByRowUIElement : RowUIElement
	{
		public GroupByRowUIElement(UIElement parent, UltraGridGroupByRow row) : base(parent, row) { }
	}

	public class GroupByRowDescriptionUIElement : TextUIElement
	{
		public GroupByRowDescriptionUIElement(UIElement parent, UltraGridGroupByRow row) : base(parent, row?.Description) { Context = row; }
	}

	public class GroupByRowExpansionIndicatorUIElement : UIElement
	{
		public GroupByRowExpansionIndicatorUIElement(UIElement parent, UltraGridGroupByRow row) : base(parent) { Context = row; }

		/// <summary>True while the group is expanded.</summary>
		public bool IsOpen => (Context as UltraGridRow)?.Expanded ?? false;
	}

	public class RowColRegionIntersectionUIElement : UIElement
	{
		public RowColRegionIntersectionUIElement(UIElement parent) : base(parent) { }
	}
}

namespace Infragistics.Win.UltraWinGrid.DocumentExport
{
	/// <summary>Holds the namespace that the program imports (no type of it is used).</summary>
	internal static class NamespaceHolder { internal const string Name = nameof(DocumentExport); }
}
