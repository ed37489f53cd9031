/*
 * Turns the form's special-character and table toolbar tools on or off as groups, each method
 * writing one flag to every tool it names through the shared toolbarsManager by tool key. Setting
 * SharedProps changes every instance of a tool at once, wherever it is placed. Merge Cells is the
 * one tool whose state comes from the word processor instead of the flag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KnowledgeItemTextForm : ProjectShellForm, ICitaviEntityDataForm, IMessageFilter
    {
        /// <summary>
        /// Applies the same flag to all twenty character-insertion tools with no per-tool check, so
        /// the caller decides whether inserting characters fits the current state. Each key here
        /// must match a tool registered in toolbarsManager.
        /// </summary>
        void UpdateSpecialCharsTools(bool enabled)
        {
            toolbarsManager.Tools["SpecialCharsNonBreakingSpace"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsNonBreakingHyphen"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsBrackets"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsBracketsWithEllipsis"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsConvertTextToUnicodeCharacter"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsDash"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsGuillemets"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsGuillemetsGerman"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsGuillemetsSingle"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsGuillemetsSingleGerman"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsLowerUpperQuotes"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsLowerUpperQuotesSingle"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsParentheses"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsParenthesesWithEllipsis"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsEllipsis"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsUpperQuotes"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsUpperQuotesSingle"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsHalf"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsOneThird"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["SpecialCharsOneQuarter"].SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Sets eleven of the twelve table tools straight from the flag.
        /// </summary>
        void UpdateTableTools(bool enabled)
        {
            toolbarsManager.Tools["TableDeleteColumn"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableDeleteRow"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableDeleteTable"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableInsertColumnToTheLeft"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableInsertColumnToTheRight"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableInsertRowAbove"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableInsertRowBelow"].SharedProps.Enabled = enabled;
            // Merge Cells ignores the flag and takes its state from the editor's TerMenuEnable2
            // result. It can therefore stay disabled while the other table tools are on, or be
            // enabled while they are off.
            toolbarsManager.Tools["TableMergeCells"].SharedProps.Enabled = wordProcessor.Editor.TerMenuEnable2(697);
            toolbarsManager.Tools["TableSelectColumn"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableSelectRow"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableSelectTable"].SharedProps.Enabled = enabled;
            toolbarsManager.Tools["TableSplitCells"].SharedProps.Enabled = enabled;
        }
    }
}
