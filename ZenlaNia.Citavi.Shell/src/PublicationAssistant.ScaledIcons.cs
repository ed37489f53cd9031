/*
 * Keeps one lazily built bitmap per icon resource, each made by passing the resource through
 * Control2.ScaleBitmap, for other parts of this partial form class to read. The fields are static,
 * so every instance of the form shares one bitmap per icon. The scaling call for an icon runs only
 * when its field's Value is first read, not when the type loads.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;
using Microsoft.Office.Interop.Word;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn.Interop;
using ZenlaNia.Controls;
using ZenlaNia.Logging;
using Control = System.Windows.Forms.Control;
using Font = System.Drawing.Font;

#endregion Using Directives

namespace ZenlaNia.Citavi.Shell
{
    public partial class PublicationAssistant : ProjectShellForm, Infragistics.Win.IUIElementDrawFilter
    {
        #region All about the Miscellaneous elements
        /// <summary>
        /// A Lazy&lt;T&gt; built with only a factory uses the thread-safe default mode, so two
        /// threads reading Value at once still run the factory once and get the same bitmap; an
        /// exception thrown by the factory is cached and rethrown on every later read.
        /// </summary>
        private static Lazy<Bitmap> _scaledCategoryIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Category));
        private static Lazy<Bitmap> _scaledKeywordIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Keyword));
        private static Lazy<Bitmap> _scaledPersonIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Person));
        private static Lazy<Bitmap> _scaledReferenceIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Reference));
        private static Lazy<Bitmap> _scaledThoughtTextOnIcon = new(() => Control2.ScaleBitmap(Properties.Resources.ThoughtTextOn));
        private static Lazy<Bitmap> _scaledThoughtFileIcon = new(() => Control2.ScaleBitmap(Properties.Resources.ThoughtFile));
        private static Lazy<Bitmap> _scaledSubheadingIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Subheading));
        private static Lazy<Bitmap> _scaledEmptyIcon = new(() => Control2.ScaleBitmap(Properties.Resources.Empty));
        private static Lazy<Bitmap> _scaledQuotationCommentIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationComment));
        private static Lazy<Bitmap> _scaledQuotationTextIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationText));
        private static Lazy<Bitmap> _scaledQuotationIndirectIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationIndirect));
        private static Lazy<Bitmap> _scaledQuotationQuickReferenceIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationQuickReference));
        private static Lazy<Bitmap> _scaledQuotationFileIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationFile));
        /// <summary>
        /// Each Value is held by its static field for the life of the process and nothing here
        /// disposes it, so code that draws with it must not dispose it either, or every later
        /// reader gets a disposed bitmap.
        /// </summary>
        private static Lazy<Bitmap> _scaledQuotationSummaryIcon = new(() => Control2.ScaleBitmap(Properties.Resources.QuotationSummary));
        #endregion Miscellaneous elements
    }
}
