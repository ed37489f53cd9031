/*
 * Decides whether another contribution to the same parent reference is also cited. It is a
 * built-in template condition with one shared instance from Default, and its scope is Context
 * because the flag lives on the bibliography citation rather than in reference data. IsMet reads
 * HasSiblingCitation from a bibliography citation directly, or from the bibliography citation that
 * a footnote or in-text citation corresponds to. IsRelevantFor offers the condition for
 * bibliography and footnote rule sets when a parent reference type exists.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Citations;

[Serializable]
public sealed class HasSiblingCitationTemplateCondition : BuiltInTemplateCondition, ISerializable
{
  #region Constructors

  private HasSiblingCitationTemplateCondition()
  {
  }

  #endregion


  #region Properties

  public override BuiltInTemplateConditionId BuiltInTemplateConditionId
  {
    get
    {
      return BuiltInTemplateConditionId.HasSiblingCitation;
    }
  }


  public static HasSiblingCitationTemplateCondition Default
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
      return "At least one more contribution of the same parent reference is also cited in the publication and appears in the list of references.";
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
    // The key is the enum type name joined to the member name with an underscore; both reference
    // type arguments are ignored.
    return StyleEditor.ResourceManager.GetString(string.Format("{0}_{1}", typeof(BuiltInTemplateConditionId).Name, BuiltInTemplateConditionId.HasSiblingCitation.ToString()), culture);
  }


  internal override bool IsMet(Citation citation)
  {
    if (citation == null)
      return false;
    if (citation.Reference == null)
      return false;

    // Checked first, so a bibliography citation answers from its own flag.
    if (citation is BibliographyCitation bibliographyCitation)
      return bibliographyCitation.HasSiblingCitation;
    // A footnote or in-text citation with no corresponding bibliography citation falls through to
    // false.
    if (citation is FootnoteCitation footnoteCitation && footnoteCitation.CorrespondingBibliographyCitation != null)
      return footnoteCitation.CorrespondingBibliographyCitation.HasSiblingCitation;
    if (citation is InTextCitation inTextCitation && inTextCitation.CorrespondingBibliographyCitation != null)
      return inTextCitation.CorrespondingBibliographyCitation.HasSiblingCitation;
    // Any other citation type does not meet the condition.
    return false;
  }


  public override bool IsRelevantFor(ReferenceType referenceType, ReferenceType parentReferenceType)
  {
    return parentReferenceType != null;
  }

  public override bool IsRelevantFor(RuleSetType ruleSetType)
  {
    // In-text rule sets are not listed here, although IsMet can evaluate in-text citations.
    return ruleSetType == RuleSetType.Bibliography || ruleSetType == RuleSetType.Footnote;
  }


  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    info.SetType(typeof(BuiltInTemplateConditionSerializationHelper));
    info.AddValue("_builtInTemplateConditionId", BuiltInTemplateConditionId);
  }

  #endregion


  #region Variables

  private static HasSiblingCitationTemplateCondition _default = new HasSiblingCitationTemplateCondition();

  #endregion
}
