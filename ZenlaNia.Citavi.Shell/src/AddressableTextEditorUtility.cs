/*
 * Extension methods that build the user-visible captions for an AddressableTextEditor's insert
 * commands. Each fills a localized resource template with the editor's name: the EditorType enum
 * member's text, or a localized resource string when the type is NotSet.
 */
using ZenlaNia.WordProcessing;

namespace ZenlaNia.Citavi.Shell
{
    internal static class AddressableTextEditorUtility
    {

        /// <summary>
        /// Ignores the editor entirely, so this caption is the same resource text whatever the
        /// EditorType.
        /// </summary>
        internal static string GetCaptionInsertAsFootnoteButton(this AddressableTextEditor textEditor)
        {
            return Resources.Strings.InsertAsFootnoteButtonText_Word;
        }

        internal static string GetCaptionInsertKnowledgeItemAsFootnote(this AddressableTextEditor textEditor)
        {
            // The footnote captions (this one and GetCaptionInsertPlaceholderAsFootnote)
            // substitute LaTeXEditor_None2 for NotSet, whereas the two placeholder captions below
            // use LaTeXEditor_None.
            string editorName = textEditor.EditorType.ToString();
            if (textEditor.EditorType == AddressableTextEditorType.NotSet)
                editorName = Resources.Enums.LaTeXEditor_None2;

            return string.Format(Resources.Tools.InsertKnowledgeItemAsFootnote, editorName);
        }

        internal static string GetCaptionInsertPlaceholder(this AddressableTextEditor textEditor)
        {
            string editorName = textEditor.EditorType.ToString();
            if (textEditor.EditorType == AddressableTextEditorType.NotSet)
                editorName = Resources.Enums.LaTeXEditor_None;

            return string.Format(Resources.Tools.InsertPlaceholder, editorName);
        }

        internal static string GetCaptionInsertPlaceholderMenu(this AddressableTextEditor textEditor)
        {
            // Same steps as GetCaptionInsertPlaceholder, but the name goes into the menu template.
            string editorName = textEditor.EditorType.ToString();
            if (textEditor.EditorType == AddressableTextEditorType.NotSet)
                editorName = Resources.Enums.LaTeXEditor_None;

            return string.Format(Resources.Tools.InsertPlaceholderMenu, editorName);
        }

        internal static string GetCaptionInsertPlaceholderAsFootnote(this AddressableTextEditor textEditor)
        {
            string editorName = textEditor.EditorType.ToString();
            if (textEditor.EditorType == AddressableTextEditorType.NotSet)
                editorName = Resources.Enums.LaTeXEditor_None2;

            return string.Format(Resources.Tools.InsertPlaceholderAsFootnote, editorName);
        }
    }
}
