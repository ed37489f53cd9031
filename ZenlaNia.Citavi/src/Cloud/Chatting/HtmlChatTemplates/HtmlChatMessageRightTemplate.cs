#pragma warning disable 1591

using System.CodeDom.Compiler;
using System.Net;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    /// <summary>
    /// An own message: avatar (or send status) on the right, time and name above the text. image and text are
    /// markup already (the text sanitized by ChatMessage); id, name and time are encoded here.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatMessageRightTemplate : HtmlChatMessageRightTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<li class=\"right clearfix\" id=\"");
            Write(WebUtility.HtmlEncode(MessageId));
            Write("\">\r\n\t<span class=\"chat-img pull-right\">\r\n\t\t");
            Write(Image);
            Write("\r\n\t</span>\r\n\t<div class=\"chat-body clearfix\">\r\n\t\t<div class=\"header\">\r\n\t\t\t<small class=\"text-muted\"><i class=\"fa fa-clock-o fa-fw\"></i>");
            Write(WebUtility.HtmlEncode(DateTime));
            Write("</small>\r\n\t\t\t<strong class=\"pull-right primary-font\">");
            Write(WebUtility.HtmlEncode(Name));
            Write("</strong>\r\n\t\t</div>\r\n\t\t<p>");
            Write(Text);
            Write("</p>\r\n\t</div>\r\n</li>");
            return GenerationEnvironment.ToString();
        }

        public HtmlChatMessageRightTemplate(string messageId, string image, string name, string dateTime, string text)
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
