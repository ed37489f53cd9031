#pragma warning disable 1591

using System.CodeDom.Compiler;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    /// <summary>
    /// The chat page: styles for the message, info and avatar templates and the empty list
    /// (id "citaviChat") into which the chat window writes them.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlChatTemplate : TextTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n\t<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />\r\n\t<meta charset=\"utf-8\" />\r\n\t<style>\r\n");
            Write("\t\tbody { font-family: 'Segoe UI', sans-serif; font-size: 9pt; margin: 0; padding: 4px; }\r\n");
            Write("\t\tul.chat { list-style: none; margin: 0; padding: 0; }\r\n");
            Write("\t\tul.chat li { margin-bottom: 8px; padding-bottom: 4px; border-bottom: 1px dotted #ccc; }\r\n");
            Write("\t\t.clearfix:after { content: ''; display: table; clear: both; }\r\n");
            Write("\t\t.pull-left { float: left; margin-right: 8px; }\r\n\t\t.pull-right { float: right; margin-left: 8px; }\r\n");
            Write("\t\t.chat-body p { margin: 2px 0 0 0; }\r\n\t\t.text-muted { color: #777; }\r\n\t\t.text-danger { color: #a94442; }\r\n");
            Write("\t\t.round { border-radius: 50%; }\r\n\t\t.round-lg { width: 32px; height: 32px; line-height: 32px; text-align: center; color: #fff; }\r\n");
            Write("\t\t.round-letter { font-weight: bold; }\r\n\t\t.sr-only { position: absolute; width: 1px; height: 1px; overflow: hidden; }\r\n");
            Write("\t</style>\r\n</head>\r\n<body>\r\n\t<ul class=\"chat\" id=\"citaviChat\"></ul>\r\n</body>\r\n</html>");
            return GenerationEnvironment.ToString();
        }
    }
}
