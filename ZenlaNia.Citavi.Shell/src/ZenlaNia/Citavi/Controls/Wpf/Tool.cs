// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// The active tool of the PDF viewer.
	/// </summary>
	public class Tool
	{
		internal Tool(PdfViewControl owner, ToolType toolType, ToolSettings toolSettings, short relevance, ToolMode toolMode)
		{
			_owner = owner;
			ToolType = toolType;
			ToolSettings = toolSettings;
			Relevance = relevance;
			ToolMode = toolMode;
		}

		readonly PdfViewControl _owner;

		#region Properties

		public short Relevance { get; }

		public ToolMode ToolMode { get; }

		public ToolSettings ToolSettings { get; }

		public ToolType ToolType { get; }

		#endregion

		/// <summary>
		/// Drops what the tool has selected so far.
		/// </summary>
		public void Clear() => _owner.ClearSelection();
	}
}
