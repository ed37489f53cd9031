/*
 * Refreshes a WordField by running a Word macro keyed by its Tag; a null result leaves the field
 * unchanged.
 */
using ZenlaNia.Citavi.WordAddIn.Interop;

using Microsoft.Office.Interop.Word;
namespace ZenlaNia.Citavi.Citations
{
    public static class WordFieldUtility
    {
        public static void Refresh(this WordField field, Document doc)
        {
            var refreshedField = VBABridge.RunMacro<WordField>(doc, WordMacro.GetFieldInfo, field.Tag);
            if (refreshedField is null) return;  // refresh failed
            field.Field = refreshedField.Field;
        }
    }
}
