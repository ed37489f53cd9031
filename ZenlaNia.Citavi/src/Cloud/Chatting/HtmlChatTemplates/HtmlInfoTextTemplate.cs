#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlInfoTextTemplate : HtmlInfoTextTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<li class=\"right clearfix\">\r\n\t<span class=\"text-muted\">\r\n\t\t<em>");
            Write(WebUtility.HtmlEncode(InfoText));
            Write("</em>\r\n\t</span>\r\n</li>");
            return GenerationEnvironment.ToString();
        }

        public string InfoText { get; private set; }

        public HtmlInfoTextTemplate(string infoText) { InfoText = infoText; }
    }
}
