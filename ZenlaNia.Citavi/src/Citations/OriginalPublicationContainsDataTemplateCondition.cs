/*
 * Tests whether a reference's OriginalPublication field holds text. It is a built-in template
 * condition with one shared instance from Default. It does not look at core fields: IsRelevantFor
 * is true for every reference type and rule set, and IsMet needs only a citation that has a
 * reference. The display name comes from the resource keyed by the enum type and member name,
 * whatever the reference type.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class OriginalPublicationContainsDataTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private OriginalPublicationContainsDataTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.OriginalPublicationContainsData;
    }
  }


  public static OriginalPublicationContainsDataTemplateCondition Default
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
      return "Field \"Original publication\" contains data.";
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
    // A null culture makes ResourceManager use the current UI culture, and GetString returns null
    // if the key is absent.
    return StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.OriginalPublicationContainsData.ToString()), culture);
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    var reference = citation.Reference;
    if (reference == null)
      return false;

    // IsNullOrEmpty is used, not IsNullOrWhiteSpace, so a value of only spaces counts as data
    // here, unlike the Online address check.
    return !string.IsNullOrEmpty(reference.OriginalPublication);
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    return true;
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return true;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    // Writes only the condition id and names the helper type as the type to create on
    // deserialization.
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static OriginalPublicationContainsDataTemplateCondition _default = new OriginalPublicationContainsDataTemplateCondition();

  #endregion
}
