#pragma warning disable 1591

using System.CodeDom.Compiler;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlCircleTemplate : HtmlCircleTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<i class=\"fa fa-spinner fa-pulse fa-2x fa-fw\"></i>\r\n<span class=\"sr-only\">Lo" +
                    "ading...</span>");
            return GenerationEnvironment.ToString();
        }
    }
}
