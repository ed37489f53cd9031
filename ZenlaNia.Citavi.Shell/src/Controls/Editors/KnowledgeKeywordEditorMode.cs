/*
 * Which smart repeater filter the keyword editor serves: references or knowledge items.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors;

public enum KnowledgeKeywordEditorMode
{
    ReferenceSmartRepeaterFilter,
    KnowledgeItemSmartRepeaterFilter
}
