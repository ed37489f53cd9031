/*
 * Carries the data for dragging component parts in the style editor. It always holds a citation
 * style, plus an active control, a ComponentPart, or neither, depending on which constructor is
 * used. ComponentPartControls and InsertAtIndex are set after construction.
 */
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ComponentPartDragDropTransport
	{
		#region Fields

		private ComponentPartControl _activeControl;
		private CitationStyle _citationStyle;
		private ComponentPart _componentPart;

		private SortedComponentPartControlCollection _componentPartControls;
		/// <summary>
		/// Stays -1 until InsertAtIndex is assigned.
		/// </summary>
		private int _insertAtIndex = -1;

		#endregion

		#region Constructors

		internal ComponentPartDragDropTransport(CitationStyle citationStyle)
		{
			_citationStyle = citationStyle;
		}

		internal ComponentPartDragDropTransport(CitationStyle citationStyle, ComponentPartControl activeControl)
		{
			_citationStyle = citationStyle;
			_activeControl = activeControl;
		}

		internal ComponentPartDragDropTransport(CitationStyle citationStyle, ComponentPart componentPart)
		{
			_citationStyle = citationStyle;
			_componentPart = componentPart;
		}

		#endregion

		#region Properties

		public ComponentPartControl ActiveControl => _activeControl;

		public CitationStyle CitationStyle => _citationStyle;

		public ComponentPart ComponentPart => _componentPart;

		public SortedComponentPartControlCollection ComponentPartControls { get => _componentPartControls; set => _componentPartControls = value; }

		public int InsertAtIndex { get => _insertAtIndex; set => _insertAtIndex = value; }

		#endregion
	}
}
