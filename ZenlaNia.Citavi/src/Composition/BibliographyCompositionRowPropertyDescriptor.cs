/*
 * Describes the two editable settings of a composition row so they can be read and written by
 * descriptor rather than by property name. The private constructor leaves exactly two instances,
 * TruncateAfter and Visible, and rows pass these same instances in their change events.
 */
using ZenlaNia.Collections;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class BibliographyCompositionRowPropertyDescriptor : PropertyDescriptor<BibliographyCompositionRow>, ISerializable
	{
		private static BibliographyCompositionRowPropertyDescriptor _truncateAfter = new BibliographyCompositionRowPropertyDescriptor(BibliographyCompositionRowPropertyId.TruncateAfter);
		private static BibliographyCompositionRowPropertyDescriptor _visible = new BibliographyCompositionRowPropertyDescriptor(BibliographyCompositionRowPropertyId.Visible);

		private BibliographyCompositionRowPropertyId _propertyId;

		private BibliographyCompositionRowPropertyDescriptor(BibliographyCompositionRowPropertyId propertyId)
		{
			_propertyId = propertyId;
		}

		public override bool CanSetValue => true;
		public override Type ComponentType => typeof(BibliographyCompositionRow);
		public override Enum PropertyEnum => _propertyId;
		public static BibliographyCompositionRowPropertyDescriptor TruncateAfter => _truncateAfter;
		public static BibliographyCompositionRowPropertyDescriptor Visible => _visible;

		/// <summary>
		/// Every pair of rows compares equal, so these descriptors impose no order.
		/// </summary>
		public override int Compare(BibliographyCompositionRow x, BibliographyCompositionRow y)
		{
			return 0;
		}
		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return string.Empty;
		}
		/// <summary>
		/// An id outside the two known cases yields null.
		/// </summary>
		public override object GetValue(BibliographyCompositionRow item)
		{
			switch (_propertyId)
			{
				case BibliographyCompositionRowPropertyId.TruncateAfter:
					return item.TruncateAfter;
				case BibliographyCompositionRowPropertyId.Visible:
					return item.Visible;
				default:
					return null;
			}
		}
		/// <summary>
		/// Assigning through the row's setters raises its change event. A value of the wrong boxed
		/// type throws InvalidCastException, and an unknown id is ignored.
		/// </summary>
		public override void SetValue(BibliographyCompositionRow item, object value)
		{
			switch (_propertyId)
			{
				case BibliographyCompositionRowPropertyId.TruncateAfter:
					item.TruncateAfter = (int)value;
					break;
				case BibliographyCompositionRowPropertyId.Visible:
					item.Visible = (bool)value;
					break;
			}
		}
		/// <summary>
		/// Substitutes a helper type that carries only the id, so the descriptor is not serialized
		/// field by field.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(BibliographyCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", _propertyId);
		}
	}
}
