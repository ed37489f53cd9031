/*
 * Exposes two properties of a composition row, TruncateAfter and Visible, through a generic
 * property-descriptor interface. The constructor is private, so the two static instances are the
 * only ones. Each instance holds a property id, and GetValue and SetValue switch on that id to
 * read or write the matching row property. Serialization writes just that id and redirects to a
 * separate helper type.
 */
using ZenlaNia.Collections;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class KnowledgeItemCompositionRowPropertyDescriptor : PropertyDescriptor<KnowledgeItemCompositionRow>, ISerializable
	{
		private static KnowledgeItemCompositionRowPropertyDescriptor _truncateAfter = new KnowledgeItemCompositionRowPropertyDescriptor(KnowledgeItemCompositionRowPropertyId.TruncateAfter);

		public static KnowledgeItemCompositionRowPropertyDescriptor TruncateAfter
		{
			get { return _truncateAfter; }
		}

		private static KnowledgeItemCompositionRowPropertyDescriptor _visible = new KnowledgeItemCompositionRowPropertyDescriptor(KnowledgeItemCompositionRowPropertyId.Visible);

		public static KnowledgeItemCompositionRowPropertyDescriptor Visible
		{
			get { return _visible; }
		}

		KnowledgeItemCompositionRowPropertyId _propertyId;

		private KnowledgeItemCompositionRowPropertyDescriptor(KnowledgeItemCompositionRowPropertyId propertyId)
		{
			_propertyId = propertyId;
		}

		/// <summary>
		/// Every pair of rows compares as equal under this descriptor.
		/// </summary>
		public override int Compare(KnowledgeItemCompositionRow x, KnowledgeItemCompositionRow y)
		{
			return 0;
		}

		public override bool CanSetValue
		{
			get { return true; }
		}

		public override Type ComponentType
		{
			get { return typeof(KnowledgeItemCompositionRow); }
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return String.Empty;
		}

		/// <summary>
		/// Returns the value boxed: an int for TruncateAfter or a bool for Visible. Any other id
		/// yields null.
		/// </summary>
		public override object GetValue(KnowledgeItemCompositionRow item)
		{
			switch (_propertyId)
			{
				case KnowledgeItemCompositionRowPropertyId.TruncateAfter:
					return item.TruncateAfter;
				case KnowledgeItemCompositionRowPropertyId.Visible:
					return item.Visible;
			}

			return null;
		}

		/// <summary>
		/// The value must be a boxed int or bool that matches the id. A value of another type
		/// throws InvalidCastException, and null throws on unboxing. Ids not listed here are
		/// ignored.
		/// </summary>
		public override void SetValue(KnowledgeItemCompositionRow item, object value)
		{
			switch (_propertyId)
			{
				case KnowledgeItemCompositionRowPropertyId.TruncateAfter:
					item.TruncateAfter = (int)value;
					break;

				case KnowledgeItemCompositionRowPropertyId.Visible:
					item.Visible = (bool)value;
					break;
			}
		}

		public override System.Enum PropertyEnum
		{
			get { return _propertyId; }
		}

		/// <summary>
		/// Stores only the property id and swaps the serialized type, so the helper type receives
		/// the id when the object is read back.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.SetType(typeof(KnowledgeItemCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", _propertyId);
		}
	}
}
