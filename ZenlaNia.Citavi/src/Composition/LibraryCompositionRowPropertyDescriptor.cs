/*
 * Describes the Visible property of LibraryCompositionRow for the generic property-descriptor
 * framework through one static instance. GetValue and SetValue switch on the stored id. Binary
 * serialization writes a serialization helper in place of the descriptor, and that helper's
 * GetRealObject resolves back to the static Visible instance.
 */
using ZenlaNia.Collections;
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	[Serializable]
	public sealed class LibraryCompositionRowPropertyDescriptor : ZenlaNia.Collections.PropertyDescriptor<LibraryCompositionRow>, ISerializable
	{
		#region Static Properties

		static LibraryCompositionRowPropertyDescriptor _visible = new LibraryCompositionRowPropertyDescriptor(LibraryCompositionRowPropertyId.Visible);
		public static LibraryCompositionRowPropertyDescriptor Visible
		{
			get => _visible; 
		}

		#endregion

		#region Constructors

		LibraryCompositionRowPropertyDescriptor(LibraryCompositionRowPropertyId propertyId)
		{
			this._propertyId = propertyId;
		}

		#endregion

		#region Properties

		public override bool CanSetValue
		{
			get => true;
		}

		public override Type ComponentType
		{
			get => typeof(LibraryCompositionRow);
		}

		LibraryCompositionRowPropertyId _propertyId;
		public override Enum PropertyEnum
		{
			get => _propertyId;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Every pair of rows compares as equal, so sorting by this descriptor leaves order
		/// undecided.
		/// </summary>
		public override int Compare(LibraryCompositionRow x, LibraryCompositionRow y)
		{
			return 0;
		}

		public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
		{
			return string.Empty;
		}

		public override object GetValue(LibraryCompositionRow item)
		{
			switch (_propertyId)
			{
				case LibraryCompositionRowPropertyId.Visible:
					return item.Visible;
			}
			// Any id other than Visible yields null.
			return null;
		}

		public override void SetValue(LibraryCompositionRow item, object value)
		{
			switch (_propertyId)
			{
				case LibraryCompositionRowPropertyId.Visible:
					// The unboxing cast throws if value is null or not a bool.
					item.Visible = (bool)value;
					break;
			}
		}

		#endregion

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Redirects deserialization to the helper type. The "_propertyId" name must match the
			// helper's field name for it to be filled.
			info.SetType(typeof(LibraryCompositionRowPropertyDescriptorSerializationHelper));
			info.AddValue("_propertyId", _propertyId);
		}

		#endregion
	}
}
