/*
 * Describes the Visible property of a person composition row for code that reads, writes or
 * compares rows generically through PropertyDescriptor. The constructor is private and only the
 * Visible getter calls it. Binary serialization swaps the descriptor for a small helper that
 * resolves back to that shared instance on deserialization, so a descriptor received in a round
 * trip is the same object that Visible returns.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Composition
{
    /// <summary>
    /// Describes a <see cref="PersonCompositionRowCollection"/> property.
    /// </summary>
    [Serializable]
    public sealed class PersonCompositionRowPropertyDescriptor : PropertyDescriptor<PersonCompositionRow>, ISerializable
    {
        #region Fields

        PersonCompositionRowPropertyId _propertyId;

        #endregion

        #region Static Fields

        /// <summary>
        /// Created on the first read of Visible and reused after that.
        /// </summary>
        static PersonCompositionRowPropertyDescriptor _visible;

        #endregion

        #region Constructors

        PersonCompositionRowPropertyDescriptor(PersonCompositionRowPropertyId propertyId) 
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

        public override Type ComponentType => typeof (PersonCompositionRow);

        /// <summary>
        /// Exposes the id as an Enum for generic callers.
        /// </summary>
        public override Enum PropertyEnum => _propertyId;

        public static PersonCompositionRowPropertyDescriptor Visible
        {
            get
            {
                if (_visible == null)
                    _visible = new PersonCompositionRowPropertyDescriptor(PersonCompositionRowPropertyId.Visible);

                return _visible;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every pair compares equal, so this descriptor imposes no ordering on rows.
        /// </summary>
        public override int Compare(PersonCompositionRow x, PersonCompositionRow y)
        {
            return 0;
        }

        /// <summary>
        /// No display name is provided; callers get an empty string.
        /// </summary>
        public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the row's visibility boxed as bool; any other id yields null.
        /// </summary>
        public override object GetValue(PersonCompositionRow item)
        {
            if (_propertyId == PersonCompositionRowPropertyId.Visible)
                return item.Visible;

            return null;
        }

        /// <summary>
        /// Goes through the Visible setter, so PropertyChanged fires on a real change. The value
        /// must be a boxed bool: any other type throws InvalidCastException, and null throws
        /// NullReferenceException.
        /// </summary>
        public override void SetValue(PersonCompositionRow item, object value)
        {
            if (_propertyId == PersonCompositionRowPropertyId.Visible)
                item.Visible = (bool)value;
        }

        #endregion

        /// <summary>
        /// Stores only the id and redirects the type to the helper below; the entry name must match
        /// the helper's field name so the formatter can fill that field.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(PersonCompositionRowPropertyDescriptorSerializationHelper));

            info.AddValue(nameof(_propertyId), _propertyId);
        }
    }

    /// <summary>
    /// Substitute used during binary deserialization; as an IObjectReference it is replaced by the
    /// shared Visible descriptor, and any other id resolves to null.
    /// </summary>
    [Serializable]
    class PersonCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
    {
        PersonCompositionRowPropertyId _propertyId;

        public object GetRealObject(StreamingContext context)
        {
            if (_propertyId == PersonCompositionRowPropertyId.Visible)
                return PersonCompositionRowPropertyDescriptor.Visible;
            
            return null;
        }
    }
}
