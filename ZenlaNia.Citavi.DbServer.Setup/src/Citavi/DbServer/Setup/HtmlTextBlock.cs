/*
 * Shows an HTML string as rich text: setting Html converts it to XAML, loads that into a new
 * FlowDocument and makes it the control's document. Every Hyperlink in that document, found by a
 * recursive walk of the logical tree, is wired to open its address in an external process. Both
 * constructors take their style from the application's Styles.xaml resources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    public class HtmlTextBlock : RichTextBox
    {
        #region Properties

        /// <summary>
        /// The default is an empty string, and the callback runs only on actual changes, so no
        /// document is built until Html is set.
        /// </summary>
        public static readonly DependencyProperty HtmlProperty =
            DependencyProperty.Register(nameof(Html), typeof(string), typeof(HtmlTextBlock), new UIPropertyMetadata(string.Empty, OnHtmlChanged));

        public string Html
        {
            get => (string)GetValue(HtmlProperty);
            set => SetValue(HtmlProperty, value);
        }

        #endregion

        #region Events

        /// <summary>
        /// A null or non-string value is ignored, and any exception in conversion or loading is
        /// swallowed, so in both cases the previous document stays.
        /// </summary>
        private static void OnHtmlChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Make sure we are dealing with the correct object type
            if (depObj is not HtmlTextBlock htmlTextBlock || e.NewValue is not string)
                return;
            try
            {
                // Render HTML to XAML
                string xaml = HtmlToXamlConverter.ConvertHtmlToXaml(e.NewValue as string, false);
                // Create flow document
                FlowDocument flowDocument = new FlowDocument();
                var textrange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                // The XAML is passed as UTF-8 bytes and loaded into the range spanning the new,
                // empty document.
                textrange.Load(new MemoryStream(Encoding.UTF8.GetBytes(xaml)), DataFormats.Xaml);
                // Subscribe to requests
                SubscribeToAllHyperlinks(flowDocument);
                // Set document
                htmlTextBlock.Document = flowDocument;
            }

            // In case something goes wrong...
            catch
            {
            }
        }

        private static void SubscribeToAllHyperlinks(FlowDocument flowDocument)
        {
            foreach (Hyperlink item in GetVisuals(flowDocument).OfType<Hyperlink>().ToList())
                item.RequestNavigate += Hyperlink_RequestNavigate;
        }

        /// <summary>
        /// Finds the correct style
        /// </summary>
        private Style FindStyle()
        {
            try
            {
                // The dictionary is loaded anew on each call, and a missing resource or one that
                // is not a Style yields null.
                ResourceDictionary dictionary = new ResourceDictionary() { Source = new Uri("pack://application:,,,/Resources/Styles.xaml", UriKind.RelativeOrAbsolute) };
                return dictionary["HtmlTextBlock"] as Style;
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Iterates recursively over all dependency objects in an flow document
        /// </summary>
        private static IEnumerable<DependencyObject> GetVisuals(DependencyObject root)
        {
            // Pre-order walk: each child comes before its descendants, e.g. a Paragraph, then its
            // Hyperlink, then the Run inside it; children that are not DependencyObjects, such as
            // text strings, are skipped.
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                yield return child;
                foreach (DependencyObject descendants in GetVisuals(child))
                    yield return descendants;
            }
        }

        private static void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        #endregion

        public HtmlTextBlock()
        {
            // Set style
            Style = FindStyle();
        }

        public HtmlTextBlock(FlowDocument document) : base(document)
        {
            // Set style
            Style = FindStyle();
        }

    }
}
