/*
 * Tests whether a citation's reference holds a numeric edition. It is a built-in template
 * condition with one shared instance, exposed through Default. IsRelevantFor offers it only for
 * reference types that have Edition as a core field, and IsMet does the check for each citation.
 * The display name is built from the localized Edition field label, and serialization writes only
 * the condition id through a helper type.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class EditionIsNumericTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  /// <summary>
  /// Private, so _default stays the only instance created here and callers go through Default.
  /// </summary>
  private EditionIsNumericTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.EditionIsNumeric;
    }
  }


  public static EditionIsNumericTemplateCondition Default
  {
    get
    {
      return _default;
    }
  }


  public override string Notes
  {
    get
    {
      return "Edition field contains a numeric value.";
    }
  }


  public override TemplateConditionScope Scope
  {
    get
    {
      return TemplateConditionScope.Data;
    }
  }

  #endregion


  #region Methods

  public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    return GetNameLocalizedForReferenceType(referenceType, parentReferenceType, null);
  }

  /// <summary>
  /// With no reference type there is no field label to insert, so the generic Name is returned;
  /// otherwise the Edition label for that type fills the resource format string.
  /// </summary>
  public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
  {
    if (referenceType == null)
      return Name;
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionId_EditionIsNumeric, ReferencePropertyDescriptor.Edition.GetNameLocalized(referenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;
    // When the reference type has no Edition core field, the parse is skipped and the method falls
    // through to true.
    if (reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Edition))
    {
      // decimal.TryParse uses the current culture here: an edition of "3" passes, while "3rd" or
      // an empty value returns false.
      if (string.IsNullOrEmpty(reference.Edition) || !decimal.TryParse(reference.Edition, out var _))
        return false;
    }
    return true;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    if (referenceType == null)
      return false;

    return referenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.Edition);
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static EditionIsNumericTemplateCondition _default = new EditionIsNumericTemplateCondition();

  #endregion
}
