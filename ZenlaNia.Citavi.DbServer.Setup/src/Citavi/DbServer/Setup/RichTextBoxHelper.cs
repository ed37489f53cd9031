using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ZenlaNia.Citavi.DbServer.Setup
{
    /// <summary>
    /// Attached property that lets an RTF string be bound to a RichTextBox, whose Document cannot
    /// be bound directly.
    /// </summary>
    public class RichTextBoxHelper : DependencyObject
	{
        public static string GetDocumentRtf(DependencyObject obj) => (string)obj.GetValue(DocumentRtfProperty);

        public static readonly DependencyProperty DocumentRtfProperty = DependencyProperty.RegisterAttached("DocumentRtf", typeof(string), typeof(RichTextBoxHelper),
            new FrameworkPropertyMetadata
            {
                PropertyChangedCallback = new PropertyChangedCallback((obj, e) => {
                    // The property may only be attached to a RichTextBox; any other target throws
                    // an invalid cast.
                    var richTextBox = (RichTextBox)obj;

                    // Parse the DependencyProperty as RTF.
                    var documentRtf = RichTextBoxHelper.GetDocumentRtf(richTextBox);

                    // A flow document is used to enable scrolling or pagination.
                    var flowDocument = new FlowDocument();
                    
                    // The RTF is loaded into a TextRange within its bounds.
                    var documentTextRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);

                    try
                    {
                        // ASCII encoding suits RTF, which escapes non-ASCII characters; a null
                        // string throws here and is treated like invalid RTF.
                        documentTextRange.Load(new MemoryStream(Encoding.ASCII.GetBytes(documentRtf)), System.Windows.DataFormats.Rtf);
                        richTextBox.Document = flowDocument;
                    }
                    catch (Exception)
                    {
                        // String is not RTF: the current document is left unchanged.
                    }
                })
            });

        /// <summary>
        /// Setting the same value again raises no change, so the document is not reloaded.
        /// </summary>
        public static void SetDocumentRtf(DependencyObject obj, string value) => obj.SetValue(DocumentRtfProperty, value);
    }
}
