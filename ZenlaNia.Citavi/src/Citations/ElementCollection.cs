/*
 * Holds the ordered elements of one ComponentPart and keeps two rules on every change outside
 * initialization. First, an element may only be added when its own ComponentPart is the
 * collection's owner. Second, each insert, removal or clear marks the owning CitationStyle dirty,
 * unless the owner is a filter ComponentPart clone. Both rules live in the overridden InsertItem,
 * RemoveItem and ClearItems hooks and in InsertRange, so the public Add, Insert, Move and Replace
 * helpers inherit them. The Initializing flag switches both rules off while a clone is being
 * filled, and direct index assignment is refused.
 */
using System;
using System.Collections.Generic;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Citations
{
	[Serializable]
	public class ElementCollection : System.Collections.ObjectModel.Collection<IElement>
	{
		#region Fields
		/// <summary>
		/// Owner of every element; set once by the constructor and never null afterwards, since the
		/// constructor rejects null.
		/// </summary>
		ComponentPart _componentPart;

		/// <summary>
		/// When true, InsertItem, InsertRange, RemoveItem and ClearItems skip the owner check and
		/// the dirty marking; the cloning constructor sets it around its copy loop.
		/// </summary>
		bool _initializing;
		#endregion

		#region Properties
		/// <summary>
		/// Null only if ComponentPart is null, which the constructor rules out; otherwise it is the
		/// owner's style, the one every dirty mark goes to.
		/// </summary>
		public CitationStyle CitationStyle
		{
			get
			{
				if (ComponentPart == null)
					return null;

				return ComponentPart.CitationStyle;
			}
		}

		public ComponentPart ComponentPart
		{
			get { return _componentPart; }
		}

		internal bool Initializing
		{
			get { return _initializing; }
			set { _initializing = value; }
		}
		#endregion

		#region Constructors
		internal ElementCollection(ComponentPart componentPart)
		{
			if (componentPart == null)
				throw new ArgumentNullException("ElementCollection constructor cannot be called with a null ComponentPart");
			_componentPart = componentPart;
		}

		/// <summary>
		/// Builds a deep copy: each element of model is cloned onto componentPart and appended in
		/// the same order. Initializing suppresses the owner check and dirty marking during the
		/// copy, and the finally block clears it even if an element's Clone throws, so later edits
		/// are checked again.
		/// </summary>
		private ElementCollection(ComponentPart componentPart, ElementCollection model) : this(componentPart)
		{
			try
			{
				Initializing = true;
				foreach (IElement originalElement in model)
					Add(originalElement.Clone(componentPart));
			}
			finally
			{
				Initializing = false;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Appends by inserting at Count; the concrete field element type is chosen in
		/// InsertFieldElement.
		/// </summary>
		public FieldElement AddFieldElement(ReferencePropertyId propertyId)
		{
			return InsertFieldElement(Count, propertyId);
		}

		public LiteralElement AddLiteralElement(string text)
		{
			return InsertLiteralElement(Count, text, ElementApplyCondition.Always);
		}

		public LiteralElement AddLiteralElement(string text, ElementApplyCondition applyCondition)
		{
			return InsertLiteralElement(Count, text, applyCondition, null);
		}
        /// <summary>
        /// Appends a literal with the given font style and no attribute, like the AddLiteralElement
        /// overloads.
        /// </summary>
        public LiteralElement literalElement(string text, ElementApplyCondition applyCondition, FontStyle fontStyle)
        {
            return InsertLiteralElement(Count, text, applyCondition, fontStyle); ;
        }
        public LiteralElement AddLiteralElement(string text, ElementApplyCondition applyCondition, string attribute)
		{
			return InsertLiteralElement(Count, text, applyCondition, attribute);
		}

		public LiteralElement AddLiteralElement(string text, ElementApplyCondition applyCondition, FontStyle fontStyle, string attribute)
		{
			return InsertLiteralElement(Count, text, applyCondition, fontStyle, attribute);
		}

		/// <summary>
		/// Appends all items in one pass through InsertRange, so the style is marked dirty once
		/// rather than once per item.
		/// </summary>
		public void AddElements(IEnumerable<IElement> newItems)
		{
			InsertRange(Count, newItems);
		}

		/// <summary>
		/// Out-of-range indexes are clamped instead of rejected: with Count 4, index -3 inserts at
		/// 0 and index 10 appends at 4.
		/// </summary>
		public FieldElement InsertFieldElement(int index, ReferencePropertyId propertyId)
		{
			if (index < 0)
				index = 0;
			else if (index > Count)
				index = Count;

			FieldElement newElement;

			// The descriptor's FieldElementType picks the subclass. Some subclasses take the
			// passed propertyId and others take none, and the two page range types always use
			// their own fixed ReferencePropertyId whatever was passed.
			switch (ReferencePropertyDescriptor.GetPropertyDescriptor(propertyId).FieldElementType)
			{
				case FieldElementType.CitationKey:
					newElement = new CitationKeyFieldElement(ComponentPart);
					break;
				case FieldElementType.DateTime:
					newElement = new DateTimeFieldElement(ComponentPart, propertyId);
					break;
				case FieldElementType.ElectronicAddress:
					newElement = new ElectronicAddressFieldElement(ComponentPart, propertyId);
					break;
				case FieldElementType.FirstFootnoteCitationNumber:
					newElement = new FirstFootnoteCitationNumberFieldElement(ComponentPart);
					break;
				case FieldElementType.IdentifyingLetter:
					newElement = new IdentifyingLetterFieldElement(ComponentPart);
					break;
				case FieldElementType.IndexInBibliography:
					newElement = new IndexInBibliographyFieldElement(ComponentPart);
					break;
				case FieldElementType.Location:
					newElement = new LocationsFieldElement(ComponentPart);
					break;
				case FieldElementType.Number:
					newElement = new NumericFieldElement(ComponentPart, propertyId);
					break;
				case FieldElementType.PageRange:
					newElement = new PageRangeFieldElement(ComponentPart, ReferencePropertyId.PageRange);
					break;
				case FieldElementType.Periodical:
					newElement = new PeriodicalFieldElement(ComponentPart);
					break;
				case FieldElementType.Person:
					newElement = new PersonFieldElement(ComponentPart, propertyId);
					break;
				case FieldElementType.PlaceOfPublication:
					newElement = new PlaceOfPublicationFieldElement(ComponentPart);
					break;
				case FieldElementType.QuotationPageRange:
					newElement = new QuotationPageRangeFieldElement(ComponentPart, ReferencePropertyId.QuotationPageRange);
					break;
				case FieldElementType.SeriesTitle:
					newElement = new SeriesTitleFieldElement(ComponentPart);
					break;
				case FieldElementType.Text:
				default: //In case a new ReferencePropertyId gets added without updating this ElementCollection code
					newElement = new TextFieldElement(ComponentPart, propertyId);
					break;
			}

			Insert(index, newElement);

			//Mark CitationStyle as dirty
			if (ComponentPart != null && !ComponentPart.IsFilterComponentPartClone && !Initializing)
				CitationStyle.SetDirty(true);

			return newElement;
		}
		/// <summary>
		/// Returns null and changes nothing when existingElement is not in the collection;
		/// otherwise places newElement directly after it and returns it.
		/// </summary>
		public IElement InsertIElementAfter(IElement existingElement, IElement newElement)
		{
			int index = IndexOf(existingElement);
			if (index == -1)
				return null;

			Insert(index + 1, newElement);
			return newElement;
		}
		public IElement InsertIElementBefore(IElement existingElement, IElement newElement)
		{
			int index = IndexOf(existingElement);
			if (index == -1)
				return null;

			Insert(index, newElement);
			return newElement;
		}

		/// <summary>
		/// Overloads without a font style use CitationStyle.DefaultFontStyle; all of them funnel
		/// into the five-argument version.
		/// </summary>
		public LiteralElement InsertLiteralElement(int index, string text)
		{
			return InsertLiteralElement(index, text, ElementApplyCondition.Always, CitationStyle.DefaultFontStyle, null);
		}

		public LiteralElement InsertLiteralElement(int index, string text, ElementApplyCondition applyCondition)
		{
			return InsertLiteralElement(index, text, applyCondition, CitationStyle.DefaultFontStyle, null);
		}

		public LiteralElement InsertLiteralElement(int index, string text, ElementApplyCondition applyCondition, string attribute)
		{
			return InsertLiteralElement(index, text, applyCondition, CitationStyle.DefaultFontStyle, attribute);
		}

		public LiteralElement InsertLiteralElement(int index, string text, ElementApplyCondition applyCondition, FontStyle fontStyle)
		{
			return InsertLiteralElement(index, text, applyCondition, fontStyle, null);
		}

		/// <summary>
		/// Clamps index like InsertFieldElement, then sets the font style and attribute on the new
		/// literal before inserting it.
		/// </summary>
		public LiteralElement InsertLiteralElement(int index, string text, ElementApplyCondition applyCondition, FontStyle fontStyle, string attribute)
		{
			if (index < 0)
				index = 0;
			else if (index > Count)
				index = Count;

			LiteralElement newElement = new LiteralElement(ComponentPart, text, applyCondition);
			newElement.FontStyle = fontStyle;
			newElement.Attribute = attribute;

			Insert(index, newElement);

			//Mark CitationStyle as dirty
			if (ComponentPart != null && !ComponentPart.IsFilterComponentPartClone && !Initializing)
				CitationStyle.SetDirty(true);

			return newElement;
		}

		/// <summary>
		/// Clamps index the same way, then inserts all items contiguously from there, keeping their
		/// order.
		/// </summary>
		public void InsertElements(int index, IEnumerable<IElement> newItems)
		{
			if (index < 0)
				index = 0;
			else if (index > Count)
				index = Count;

			InsertRange(index, newItems);
		}

		/// <summary>
		/// Moves by removing and reinserting, so newIndex is the final position: with [A,B,C],
		/// Move(0,2) removes A to give [B,C], then inserts at 2 to give [B,C,A]. Equal indexes
		/// return before the range checks, and each step runs RemoveItem and InsertItem, which mark
		/// the style dirty.
		/// </summary>
		public void Move(int index, int newIndex)
		{
			if (index == newIndex)
				return;

			if (index < 0 || index > Count - 1)
				throw new ArgumentOutOfRangeException("index", "Index must be between 0 and this.Count - 1");
			if (newIndex < 0 || newIndex > Count - 1)
				throw new ArgumentOutOfRangeException("newIndex", "New index must be between 0 and this.Count - 1");

			var itemToMove = base[index];

			RemoveAt(index);
			Insert(newIndex, itemToMove);
		}

		public void MoveItem(int index, int newIndex)
		{
			Move(index, newIndex);
		}

		/// <summary>
		/// Replacement is a RemoveAt followed by an Insert at the same index, because SetItem is
		/// refused. The owner check runs up front, so a foreign element fails before anything is
		/// removed.
		/// </summary>
		public void ReplaceItem(int index, IElement newItem)
		{
			if (index < 0 || index > Count - 1)
				throw new ArgumentOutOfRangeException("index", "Index must be between 0 and this.Count - 1");
			if (index < 0 || index > Count - 1)
				throw new ArgumentOutOfRangeException("newIndex", "New index must be between 0 and this.Count - 1");

			if (!Initializing && newItem.ComponentPart != ComponentPart)
				throw new InvalidOperationException("Cannot insert an Element of a different ComponentPart.");

			RemoveAt(index);
			Insert(index, newItem);
		}

		/// <summary>
		/// The owner of each new item is checked only inside InsertRange. A foreign item therefore
		/// throws after the old item was removed and after any earlier new items were inserted.
		/// </summary>
		public void ReplaceItem(int index, IEnumerable<IElement> newItems)
		{
			if (index < 0 || index > Count - 1)
				throw new ArgumentOutOfRangeException("index", "Index must be between 0 and this.Count - 1");
			if (index < 0 || index > Count - 1)
				throw new ArgumentOutOfRangeException("newIndex", "New index must be between 0 and this.Count - 1");

			RemoveAt(index);
			InsertRange(index, newItems);
		}

		/// <summary>
		/// Does nothing when item is absent; otherwise it checks newItem's owner and puts newItem
		/// in item's position.
		/// </summary>
		public void ReplaceItem(IElement item, IElement newItem)
		{
			int index = IndexOf(item);
			if (index == -1)
				return;

			if (!Initializing && newItem.ComponentPart != ComponentPart)
				throw new InvalidOperationException("Cannot insert an Element of a different ComponentPart.");

			RemoveAt(index);
			Insert(index, newItem);
		}

		public void ReplaceItem(IElement item, IEnumerable<IElement> newItems)
		{
			int index = IndexOf(item);
			if (index == -1)
				return;

			RemoveAt(index);
			InsertRange(index, newItems);
		}

		/// <summary>
		/// Clears first, then marks the style dirty unless initializing or the owner is a filter
		/// clone.
		/// </summary>
		protected override void ClearItems()
		{
			base.ClearItems();

			if (Initializing)
				return;

			//Don't mark CitationStyle as dirty, if this is a filter ComponentPart
			if (ComponentPart != null && ComponentPart.IsFilterComponentPartClone)
				return;

			CitationStyle.SetDirty(true);
		}

		/// <summary>
		/// Copies this collection onto another ComponentPart through the private cloning
		/// constructor; null is rejected here as well.
		/// </summary>
		internal ElementCollection Clone(ComponentPart clone)
		{
			if (clone == null)
				throw new ArgumentNullException("ElementCollection cannot be cloned with a null ComponentPart");

			return new ElementCollection(clone, this);
		}

		/// <summary>
		/// Single choke point for Add, Insert and the helpers above. It rejects elements owned by
		/// another ComponentPart unless Initializing, then marks the style dirty.
		/// </summary>
		protected override void InsertItem(int index, IElement item)
		{
			if (!Initializing && item.ComponentPart != ComponentPart)
				throw new InvalidOperationException("Cannot insert an Element of a different ComponentPart.");

			base.InsertItem(index, item);

			if (Initializing)
				return;

			//Don't mark CitationStyle as dirty, if this is a filter ComponentPart
			if (ComponentPart != null && ComponentPart.IsFilterComponentPartClone)
				return;

			CitationStyle.SetDirty(true);
		}

		/// <summary>
		/// Calls base.InsertItem directly, which bypasses the override above. So the owner check is
		/// repeated here for each item, and the dirty mark is done once at the end. index advances
		/// with each item to keep their order.
		/// </summary>
		protected void InsertRange(int index, IEnumerable<IElement> items)
		{
			foreach (IElement element in items)
			{
				if (!Initializing && element.ComponentPart != ComponentPart)
					throw new InvalidOperationException("Cannot insert an Element of a different ComponentPart.");

				base.InsertItem(index, element);
				index++;
			}

			if (Initializing)
				return;

			//Don't mark CitationStyle as dirty, if this is a filter ComponentPart
			if (ComponentPart != null && ComponentPart.IsFilterComponentPartClone)
				return;

			CitationStyle.SetDirty(true);
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			if (Initializing)
				return;

			//Don't mark CitationStyle as dirty, if this is a filter ComponentPart
			if (ComponentPart != null && ComponentPart.IsFilterComponentPartClone)
				return;

			CitationStyle.SetDirty(true);
		}

		/// <summary>
		/// Index assignment is refused, so every replacement goes through RemoveItem and InsertItem
		/// and keeps their checks.
		/// </summary>
		protected override void SetItem(int index, IElement item)
		{
			throw new NotSupportedException("SetItem is not supported by this collection.");
		}
		#endregion
	}
}
