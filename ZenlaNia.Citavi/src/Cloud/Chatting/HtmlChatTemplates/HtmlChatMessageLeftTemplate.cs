#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    /// <summary>
    /// A received message: avatar on the left, name and time above the text. image and text are
    /// markup already (the text sanitized by ChatMessage); id, name and time are encoded here.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatMessageLeftTemplate : HtmlChatMessageLeftTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<li class=\"left clearfix\" id=\"");
            Write(WebUtility.HtmlEncode(MessageId));
            Write("\">\r\n\t<span class=\"chat-img pull-left\">\r\n\t\t");
            Write(Image);
            Write("\r\n\t</span>\r\n\t<div class=\"chat-body clearfix\">\r\n\t\t<div class=\"header\">\r\n\t\t\t<strong class=\"primary-font\">");
            Write(WebUtility.HtmlEncode(Name));
            Write("</strong>\r\n\t\t\t<small class=\"pull-right text-muted\"><i class=\"fa fa-clock-o fa-fw\"></i>");
            Write(WebUtility.HtmlEncode(DateTime));
            Write("</small>\r\n\t\t</div>\r\n\t\t<p>");
            Write(Text);
            Write("</p>\r\n\t</div>\r\n</li>");
            return GenerationEnvironment.ToString();
        }

        public HtmlChatMessageLeftTemplate(string messageId, string image, string name, string dateTime, string text)
        {
            MessageId = messageId;
            Image = image;
            Name = name;
            DateTime = dateTime;
            Text = text;
        }

        public string MessageId { get; private set; }
        public string Image { get; private set; }
        public string Name { get; private set; }
        public string DateTime { get; private set; }
        public string Text { get; private set; }
    }
}
