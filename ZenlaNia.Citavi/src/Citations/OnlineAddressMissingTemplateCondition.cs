/*
 * Tests whether the Online address field is blank on reference types that have that field. It is a
 * built-in template condition with one shared instance from Default. IsRelevantFor offers it for
 * every reference type and rule set. The core-field check happens in IsMet instead, which returns
 * false for types without an OnlineAddress core field.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class OnlineAddressMissingTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private OnlineAddressMissingTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.OnlineAddressMissing;
    }
  }


  public static OnlineAddressMissingTemplateCondition Default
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
      return "Field \"Online address\" is empty.";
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

  public override string GetNameLocalizedForReferenceType(ReferenceType referenceType, ReferenceType parentReferenceType, CultureInfo culture)
  {
    // BuiltInTemplateConditionFieldEmpty is a shared format string, filled here with the localized
    // Online address label for the given type.
    if (referenceType == null)
      return Name;
    else
      return string.Format(StyleEditor.BuiltInTemplateConditionFieldEmpty, ReferencePropertyDescriptor.OnlineAddress.GetNameLocalized(referenceType, culture));
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // A type without the field never meets the condition, so an absent field is not treated as
    // empty.
    if (!reference.ReferenceType.CoreFields.Contains(ReferenceTypeCoreFieldId.OnlineAddress))
      return false;
    // IsNullOrWhiteSpace treats an address made only of spaces as missing: " " returns true.
    return string.IsNullOrWhiteSpace(reference.OnlineAddress);
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    // Returns true even for a null reference type, because filtering by field happens for each
    // citation in IsMet.
    return true;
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

  private static OnlineAddressMissingTemplateCondition _default = new OnlineAddressMissingTemplateCondition();

  #endregion
}
