/*
 * Describes the Visible property of a publisher composition row for generic code that reads,
 * writes or compares rows through PropertyDescriptor. The one instance is created when the type is
 * initialized and returned by Visible. For binary serialization it is replaced by a small helper
 * holding only the id, which resolves back to that same instance on deserialization, so a
 * deserialized descriptor is the object Visible returns.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    /// <summary>
    /// Describes a <see cref="PublisherCompositionRowCollection"/> property.
    /// </summary>
    [Serializable]
    public sealed class PublisherCompositionRowPropertyDescriptor : PropertyDescriptor<PublisherCompositionRow>, ISerializable
    {
        #region Fields

        PublisherCompositionRowPropertyId _propertyId;

        #endregion

        #region Static Fields

        /// <summary>
        /// Created eagerly at type initialization and returned by every read of Visible.
        /// </summary>
        static PublisherCompositionRowPropertyDescriptor _visible = new PublisherCompositionRowPropertyDescriptor(PublisherCompositionRowPropertyId.Visible);

        #endregion

        #region Constructors

        PublisherCompositionRowPropertyDescriptor(PublisherCompositionRowPropertyId propertyId) 
            : base()
        {
            _propertyId = propertyId;
        }


        #endregion

        #region Properties

        public override bool CanSetValue
        {
            get { return true; }
        }

        public override Type ComponentType => typeof (PublisherCompositionRow);

        /// <summary>
        /// The id exposed as an Enum for generic callers.
        /// </summary>
        public override Enum PropertyEnum => _propertyId;

        public static PublisherCompositionRowPropertyDescriptor Visible
        {
            get
            {
                return _visible;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Always 0, so rows are never ordered by this descriptor.
        /// </summary>
        public override int Compare(PublisherCompositionRow x, PublisherCompositionRow y)
        {
            return 0;
        }

        /// <summary>
        /// Returns an empty string; no display name is provided.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            return string.Empty;
        }

        /// <summary>
        /// The row's visibility as a boxed bool, or null for any other id.
        /// </summary>
        public override object GetValue(PublisherCompositionRow item)
        {
            if (_propertyId == PublisherCompositionRowPropertyId.Visible)
                return item.Visible;

            return null;
        }

        /// <summary>
        /// Uses the Visible setter, so a real change raises PropertyChanged. Only a boxed bool
        /// works: another type throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public override void SetValue(PublisherCompositionRow item, object value)
        {
            if (_propertyId == PublisherCompositionRowPropertyId.Visible)
                item.Visible = (bool)value;
        }

        #endregion

        /// <summary>
        /// Saves just the id and switches the type to the helper below; the entry name has to match
        /// the helper's field for the formatter to fill it.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(PublisherCompositionRowPropertyDescriptorSerializationHelper));

            info.AddValue(nameof(_propertyId), _propertyId);
        }
    }

    /// <summary>
    /// Substitute that exists only during binary deserialization; as an IObjectReference it yields
    /// the shared Visible descriptor, or null for any other id.
    /// </summary>
    [Serializable]
    class PublisherCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
    {
        PublisherCompositionRowPropertyId _propertyId;

        public object GetRealObject(StreamingContext context)
        {
            if (_propertyId == PublisherCompositionRowPropertyId.Visible)
                return PublisherCompositionRowPropertyDescriptor.Visible;
            
            return null;
        }
    }
}
