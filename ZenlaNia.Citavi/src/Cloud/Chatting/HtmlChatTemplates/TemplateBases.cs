namespace ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates
{
	// The bases of the chat templates in this namespace; the writing is done by TextTemplateBase.

	public abstract class HtmlChatUserImageTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlCircleTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlInfoTextTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlSentFailTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlChatMessageLeftTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlChatMessageRightTemplateBase : TextTemplateBase
	{
	}

	public abstract class HtmlChatImagePlaceholderTemplateBase : TextTemplateBase
	{
	}
}
