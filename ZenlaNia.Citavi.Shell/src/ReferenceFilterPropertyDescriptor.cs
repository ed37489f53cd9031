/*
 * Describes the four bindable properties of a reference filter (description, excluded references,
 * included references and Invert) for generic property-descriptor code, with one lazily created
 * shared instance per property id. GetValue and SetValue dispatch on the stored id, and Invert is
 * the only property that can be written.
 */
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Globalization;

namespace ZenlaNia.Citavi.Shell;

public sealed class ReferenceFilterPropertyDescriptor : PropertyDescriptor<ReferenceFilter>
{
    #region Constructor

    private ReferenceFilterPropertyDescriptor(ReferenceFilterPropertyId propertyId)
    {
        _propertyId = propertyId;
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Set once by the private constructor; every lookup and write switches on it.
    /// </summary>
    private ReferenceFilterPropertyId _propertyId;

    #endregion

    #region Properties

    public override bool CanSetValue
    {
        get
        {
            // Must stay in step with SetValue, which writes only Invert; the other ids are
            // read-only.
            switch (_propertyId)
            {
                case ReferenceFilterPropertyId.Invert:
                    return true;
                default:
                    return false;
            }
        }
    }


    public override Type ComponentType => typeof(ReferenceFilter);


    /// <summary>
    /// Returned boxed as Enum, so callers identify the property by its id value.
    /// </summary>
    public override Enum PropertyEnum => _propertyId;

    #endregion

    #region Static Properties

    private static ReferenceFilterPropertyDescriptor _description ;
    public static ReferenceFilterPropertyDescriptor Description
    {
        get
        {
            // Lazy creation means one instance per id for the process lifetime, and repeated reads
            // return the same object.
            if (_description == null)
                _description = new ReferenceFilterPropertyDescriptor(ReferenceFilterPropertyId.Description);
            return _description;
        }
    }

    private static ReferenceFilterPropertyDescriptor _excludeReferences ;
    public static ReferenceFilterPropertyDescriptor ExcludeReferences
    {
        get
        {
            if (_excludeReferences == null)
                _excludeReferences = new ReferenceFilterPropertyDescriptor(ReferenceFilterPropertyId.ExcludeReferences);
            return _excludeReferences;
        }
    }

    private static ReferenceFilterPropertyDescriptor _includeReferences ;
    public static ReferenceFilterPropertyDescriptor IncludeReferences
    {
        get
        {
            if (_includeReferences == null)
                _includeReferences = new ReferenceFilterPropertyDescriptor(ReferenceFilterPropertyId.IncludeReferences);
            return _includeReferences;
        }
    }

    private static ReferenceFilterPropertyDescriptor _invert ;
    public static ReferenceFilterPropertyDescriptor Invert
    {
        get
        {
            if (_invert == null)
                _invert = new ReferenceFilterPropertyDescriptor(ReferenceFilterPropertyId.Invert);
            return _invert;
        }
    }

    #endregion

    #region ICitaviPropertyDescriptor Methods

    /// <summary>
    /// Reports every pair as equal, so this descriptor imposes no sort order on filters.
    /// </summary>
    public override int Compare(ReferenceFilter x, ReferenceFilter y)
    {
        return 0;
    }

    /// <summary>
    /// Empty for every property, regardless of shortVersion or culture.
    /// </summary>
    public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
    {
        return string.Empty;
    }

    public override object GetValue(ReferenceFilter item)
    {
        switch (_propertyId)
        {
            case ReferenceFilterPropertyId.Description:
                return item.Description;
            case ReferenceFilterPropertyId.ExcludeReferences:
                return item.ExcludeReferences;
            case ReferenceFilterPropertyId.IncludeReferences:
                return item.IncludeReferences;
            case ReferenceFilterPropertyId.Invert:
                return item.Invert;

            // Unknown ids read as null rather than throwing.
            default:
                return null;
        }
    }

    public override void SetValue(ReferenceFilter item, object value)
    {
        switch (_propertyId)
        {
            // Other ids are silently ignored. A non-bool value fails the unboxing cast with
            // InvalidCastException, and null fails with NullReferenceException.
            case ReferenceFilterPropertyId.Invert:
                item.Invert = (bool)value;
                break;
        }
    }

    #endregion
}
