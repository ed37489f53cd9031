/*
 * Describes the Visible property of KeywordCompositionRow, so generic code can read and write it
 * through the descriptor, and row change events carry it. Only the Visible id is handled: for any
 * other id GetValue returns null and SetValue does nothing. Binary serialization writes a helper
 * type and the id in place of the descriptor's own fields.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class KeywordCompositionRowPropertyDescriptor : PropertyDescriptor<KeywordCompositionRow>,
		ISerializable
	{
		private KeywordCompositionRowPropertyId _propertyId;

		private static KeywordCompositionRowPropertyDescriptor _visible;

		private KeywordCompositionRowPropertyDescriptor(KeywordCompositionRowPropertyId propertyId)
		{
			this._propertyId = propertyId;
		}

		public override bool CanSetValue { get { return true; } }
		public override Type ComponentType { get { return typeof(KeywordCompositionRow); } }
		public override Enum PropertyEnum { get { return _propertyId; } }

		public static KeywordCompositionRowPropertyDescriptor Visible
		{
			get
			{
				// Created on first access and then returned on each later access.
				if (_visible is null)
					_visible = new KeywordCompositionRowPropertyDescriptor(KeywordCompositionRowPropertyId.Visible);
				return _visible;
			}
		}

		/// <summary>
		/// All rows compare equal under this descriptor, so it gives no ordering.
		/// </summary>
		public override int Compare(KeywordCompositionRow x, KeywordCompositionRow y)
		{
			return 0;
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return string.Empty;
		}

		public override object GetValue(KeywordCompositionRow item)
		{
			switch (_propertyId)
			{
				case KeywordCompositionRowPropertyId.Visible:
					return item.Visible;
				default:
					return null;
			}
		}

		public override void SetValue(KeywordCompositionRow item, object value)
		{
			switch (_propertyId)
			{
				case KeywordCompositionRowPropertyId.Visible:
					// The value must be a boxed bool; null or any other type throws on the
					// unboxing cast.
					item.Visible = (bool)value;
					break;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Redirects deserialization to the helper type, which receives only the id stored
			// under "_propertyId".
			info.SetType(typeof(KeywordCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", _propertyId);
		}
	}
}
