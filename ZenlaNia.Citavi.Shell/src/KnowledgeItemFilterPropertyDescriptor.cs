/*
 * Describes the four bindable properties of a knowledge-item filter (description, excluded items,
 * included items and Invert) for generic property-descriptor code. Each property is exposed as one
 * lazily created shared instance that remembers its id, and GetValue and SetValue switch on that
 * id to read or write the matching filter property. Only Invert is writable.
 */
using System;
using System.Globalization;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell;

public sealed class KnowledgeItemFilterPropertyDescriptor : PropertyDescriptor<KnowledgeItemFilter>
{
    #region Constructor

    private KnowledgeItemFilterPropertyDescriptor(KnowledgeItemFilterPropertyId propertyId)
    {
        _propertyId = propertyId;
    }

    #endregion

    #region Private Properties

    /// <summary>
    /// Fixed at construction; it selects which filter property every member of this instance reads
    /// or writes.
    /// </summary>
    private KnowledgeItemFilterPropertyId _propertyId;

    #endregion

    #region Properties

    public override bool CanSetValue
    {
        get
        {
            // Agrees with SetValue: Invert is the only id it writes, so the other three report
            // read-only.
            switch (_propertyId)
            {
                case KnowledgeItemFilterPropertyId.Invert:
                    return true;
                default:
                    return false;
            }
        }
    }


    public override Type ComponentType => typeof(KnowledgeItemFilter);


    /// <summary>
    /// Boxes the id, letting callers tell descriptors apart by enum value.
    /// </summary>
    public override Enum PropertyEnum => _propertyId;

    #endregion

    #region Static Properties

    private static KnowledgeItemFilterPropertyDescriptor _description ;
    public static KnowledgeItemFilterPropertyDescriptor Description
    {
        get
        {
            // Created on first access and cached, so every read returns the same instance and
            // descriptors can be compared by reference.
            if (_description == null)
                _description = new KnowledgeItemFilterPropertyDescriptor(KnowledgeItemFilterPropertyId.Description);
            return _description;
        }
    }

    private static KnowledgeItemFilterPropertyDescriptor _excludeKnowledgeItems ;
    public static KnowledgeItemFilterPropertyDescriptor ExcludeKnowledgeItems
    {
        get
        {
            if (_excludeKnowledgeItems == null)
                _excludeKnowledgeItems = new KnowledgeItemFilterPropertyDescriptor(KnowledgeItemFilterPropertyId.ExcludeKnowledgeItems);
            return _excludeKnowledgeItems;
        }
    }

    private static KnowledgeItemFilterPropertyDescriptor _includeKnowledgeItems ;
    public static KnowledgeItemFilterPropertyDescriptor IncludeKnowledgeItems
    {
        get
        {
            if (_includeKnowledgeItems == null)
                _includeKnowledgeItems = new KnowledgeItemFilterPropertyDescriptor(KnowledgeItemFilterPropertyId.IncludeKnowledgeItems);
            return _includeKnowledgeItems;
        }
    }

    private static KnowledgeItemFilterPropertyDescriptor _invert ;
    public static KnowledgeItemFilterPropertyDescriptor Invert
    {
        get
        {
            if (_invert == null)
                _invert = new KnowledgeItemFilterPropertyDescriptor(KnowledgeItemFilterPropertyId.Invert);
            return _invert;
        }
    }

    #endregion

    #region ICitaviPropertyDescriptor Methods

    /// <summary>
    /// Every pair compares equal, so sorting by this descriptor gives no ordering among filters.
    /// </summary>
    public override int Compare(KnowledgeItemFilter x, KnowledgeItemFilter y)
    {
        return 0;
    }

    /// <summary>
    /// No display name is supplied; callers receive an empty string for every property and culture.
    /// </summary>
    public override string GetNameLocalized(bool shortVersion = false, CultureInfo culture = null)
    {
        return string.Empty;
    }

    public override object GetValue(KnowledgeItemFilter item)
    {
        switch (_propertyId)
        {
            case KnowledgeItemFilterPropertyId.Description:
                return item.Description;
            case KnowledgeItemFilterPropertyId.ExcludeKnowledgeItems:
                return item.ExcludeKnowledgeItems;
            case KnowledgeItemFilterPropertyId.IncludeKnowledgeItems:
                return item.IncludeKnowledgeItems;
            case KnowledgeItemFilterPropertyId.Invert:
                return item.Invert;

            // Ids outside the four known cases yield null.
            default:
                return null;
        }
    }

    public override void SetValue(KnowledgeItemFilter item, object value)
    {
        switch (_propertyId)
        {
            // Writes for any other id are ignored. The cast throws InvalidCastException for a
            // non-bool value and NullReferenceException for null.
            case KnowledgeItemFilterPropertyId.Invert:
                item.Invert = (bool)value;
                break;
        }
    }

    #endregion
}
