/*
 * Decides whether a bibliography entry's parent reference is cited as well. It is a built-in
 * template condition with one shared instance from Default. Its scope is Context because the
 * answer comes from BibliographyCitation.HasParentCitation, which reflects the citation's place
 * among other citations rather than the reference's own fields. IsRelevantFor offers it only for
 * bibliography rule sets, and only when a parent reference type is given.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class HasParentCitationTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private HasParentCitationTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.HasParentCitation;
    }
  }


  public static HasParentCitationTemplateCondition Default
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
      return "The parent reference itself is also cited in the publication and appears in the listn of references.";
    }
  }


  public override TemplateConditionScope Scope
  {
    get
    {
      return TemplateConditionScope.Context;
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
    // The resource key joins the enum type name and the member name, giving
    // "BuiltInTemplateConditionId_HasParentCitation". A null culture makes ResourceManager use the
    // current UI culture, and neither reference type argument is used.
    return StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.HasParentCitation.ToString()), culture);
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    if (citation.Reference == null)
      return false;
    // Footnote and in-text citations never meet this condition, since only BibliographyCitation
    // carries the flag read below.
    if (citation is not BibliographyCitation bibliographyCitation)
      return false;

    return bibliographyCitation.HasParentCitation;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    return parentReferenceType != null;
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    return ruleSetType == RuleSetType.Bibliography;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    // Only the id is written, under the key "_builtInTemplateConditionId". SetType records
    // BuiltInTemplateConditionSerializationHelper as the type to create on deserialization in
    // place of this class.
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static HasParentCitationTemplateCondition _default = new HasParentCitationTemplateCondition();

  #endregion
}
