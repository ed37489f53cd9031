/*
 * Special rows use negative values -3 to -1; ordinary rows use Default 0.
 */
namespace ZenlaNia.Citavi.Shell.Controls.Editors;

public enum KnowledgeKeywordEditorRowType
{
    None = -3,
    AllEntries = -2,
    EntriesWithNoKeyword = -1,
    Default = 0
}
