#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    /// <summary>
    /// Stand-in for a missing user picture: the first letter in a round badge of the contact's
    /// chat color (a ChatUserColor CSS class name).
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatImagePlaceholderTemplate : HtmlChatImagePlaceholderTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<div class=\"round round-lg ");
            Write(WebUtility.HtmlEncode(CssColorName));
            Write("\" id=\"chatMessageImage\">\r\n\t<span class=\"round-letter\">");
            Write(WebUtility.HtmlEncode(Letter));
            Write("</span>\r\n</div>\r\n");
            return GenerationEnvironment.ToString();
        }

        public HtmlChatImagePlaceholderTemplate(string cssColorName, string letter)
        {
            CssColorName = cssColorName;
            Letter = letter;
        }

        public string CssColorName { get; private set; }
        public string Letter { get; private set; }
    }
}
