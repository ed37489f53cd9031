#pragma warning disable 1591

using System.CodeDom.Compiler;

namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class HtmlSentFailTemplate : HtmlSentFailTemplateBase
    {
#line hidden
        public virtual string TransformText()
        {
            Write("<i class=\"fa fa-times-circle fa-3x text-danger\"></i>");
            return GenerationEnvironment.ToString();
        }
    }
}
