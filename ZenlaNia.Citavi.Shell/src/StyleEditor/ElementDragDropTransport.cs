/*
 * Carries the payload of a style editor drag-and-drop, either an existing ElementControl being
 * moved or a property id for a new field element, together with the target index.
 */
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal class ElementDragDropTransport
	{
		ElementControl _elementControl;
		/// <summary>
		/// This stays -1 until a drop target sets it.
		/// </summary>
		int            _insertAtIndex = -1;
		
		/// <summary>
		/// This keeps CitationKey when the instance is built from an ElementControl.
		/// </summary>
		ReferencePropertyId _propertyId = ReferencePropertyId.CitationKey;

		internal ElementDragDropTransport(ElementControl elementControl)
		{
			_elementControl = elementControl;
		}

		internal ElementDragDropTransport(ReferencePropertyId propertyId)
		{
			_propertyId = propertyId;
		}

		public ElementControl ElementControl { get { return _elementControl; } }

		public ReferencePropertyId PropertyId { get { return _propertyId; } }

		public int InsertAtIndex
		{
			get { return _insertAtIndex; }
			set { _insertAtIndex = value; }
		}
	}
}
