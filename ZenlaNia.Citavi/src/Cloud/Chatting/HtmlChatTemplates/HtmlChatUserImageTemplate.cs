#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    /// <summary>
    /// The user's picture embedded as a data URI (base64 bytes and their MIME type).
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatUserImageTemplate : HtmlChatUserImageTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<img src=\"data:");
            Write(WebUtility.HtmlEncode(MimeType));
            Write(";base64,");
            Write(WebUtility.HtmlEncode(ImageDataBase64));
            Write("\" class=\"round round-lg\" id=\"chatMessageImage\" />\r\n");
            return GenerationEnvironment.ToString();
        }

        public HtmlChatUserImageTemplate(string imageDataBase64, string mimeType)
        {
            ImageDataBase64 = imageDataBase64;
            MimeType = mimeType;
        }

        public string ImageDataBase64 { get; private set; }
        public string MimeType { get; private set; }
    }
}
