#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatUserImageUrlTemplate : HtmlChatUserImageTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<img src=\"");
            Write(WebUtility.HtmlEncode(ImageUrl));
            Write("\" class=\"round round-lg\" id=\"chatMessageImage\" />\r\n");
            return GenerationEnvironment.ToString();
        }

        public HtmlChatUserImageUrlTemplate(string imageUrl)
        {
            ImageUrl = imageUrl;
        }

        public string ImageUrl { get; private set; }
    }
}
