using Newtonsoft.Json;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates;
using Ganss.Xss;
using AngleSharp;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// A chat line exchanged in a cloud project, serialized with Json.NET. Members marked
	/// JsonIgnore stay local to this instance.
	/// </summary>
	public class ChatMessage
	{
		#region Enums

		/// <summary>
		/// Json.NET writes these as numbers by default, so the explicit values must stay stable.
		/// </summary>
		public enum ChatMessageOrigin
		{
			Sent = 0,
			Received = 1,
			ReceivedSent = 2,
			ReceivedSentFromOtherInstance = 3,
			SentFailed = 4,
			Scheduled = 5
		}

		public enum ChatMessageRenderingPosition
		{
			Left = 0,

			Right = 1
		}

		public enum ChatMessageType
		{
			/// <summary>
			/// Is a regular chat message that sent a text to the chat
			/// </summary>
			Text = 0,
			/// <summary>
			/// Is a local message that notifies the user you chat with that the he/she is typing
			/// </summary>
			Typing = 1,
			SystemMessage = 2
		}

		#endregion Enums

		#region Properties

		public ChatMessageOrigin Origin { get; set; }

		public string ContactKey { get; set; }

		[JsonIgnore]
		public bool DidRead { get; set; }

		public string FirstName { get; set; }

		[JsonIgnore]
		public string FullName => FirstName + " " + LastName;

		/// <summary>
		/// The private setter plus JsonProperty lets deserialization restore the sender's Id
		/// instead of leaving Guid.Empty.
		/// </summary>
		[JsonProperty]
		public System.Guid Id { get; private set; }

		public string LastName { get; set; }

		[JsonIgnore]
		public Project Project { get; set; }

		[JsonIgnore]
		public ChatMessageRenderingPosition RenderingPosition { get; set; }

		public System.DateTime SendDate { get; set; }

		public string Text { get; set; }

		public ChatMessageType Type { get; set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Used for outgoing messages: gets a fresh Id and Origin Sent, and counts as already read.
		/// </summary>
		public ChatMessage(string contactKey, string firstName, string lastName, string text, System.DateTime sendDate)
		{
			ContactKey = contactKey;
			FirstName = firstName;
			LastName = lastName;
			Text = text;
			SendDate = sendDate;
			Id = System.Guid.NewGuid();
			Origin = ChatMessageOrigin.Sent;
			DidRead = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChatMessage"/> class
		/// </summary>
		public ChatMessage()
		{
		}

		#endregion Constructors

		#region Methods

		private string GetHtmlString(string image)
		{
			var name = FullName;
			var dateTime = SendDate.ToString();

			if (RenderingPosition == ChatMessageRenderingPosition.Left)
				return new HtmlChatMessageLeftTemplate(Id.ToString(), image, name, dateTime, ReplaceEmojisInText()).TransformText();

			return new HtmlChatMessageRightTemplate(Id.ToString(), image, name, dateTime, ReplaceEmojisInText()).TransformText();
		}

		/// <summary>
		/// Returns avatar markup: a user image or lettered placeholder for received messages, a
		/// status marker for own ones. Returns an empty string when Project is null.
		/// </summary>
		public string GetImage()
		{
			// This runs before the Project check, so a Left message assigns its contact a color
			// even when no markup is returned.
			var cssColorName = RenderingPosition == ChatMessageRenderingPosition.Left ? ChatUserColor.GetCssColorName(ContactKey) : ChatUserColor.MeCssName;
			if (Project is null)
				return string.Empty;
			var user = Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.FirstOrDefault(i => i.ContactKey == ContactKey);
			// Since current user won't receive his chat message from ably, this origin must be checked.
			if (Origin is ChatMessageOrigin.Received || Origin == ChatMessageOrigin.ReceivedSent || Origin == ChatMessageOrigin.ReceivedSentFromOtherInstance)
			{
				if (user != null && user.UserImage != null)
				{
					// First throws if no installed decoder matches the image's raw format.
					var codecInfo = ImageCodecInfo.GetImageDecoders().First(c => c.FormatID == user.UserImage.RawFormat.Guid);
					return new HtmlChatUserImageTemplate(user.UserImageDataBase64, codecInfo.MimeType).TransformText();
				}
				else
				{
					// The placeholder shows the first character of FirstName, or "?" when it is
					// null or empty.
					return new HtmlChatImagePlaceholderTemplate(cssColorName, string.IsNullOrEmpty(FirstName) ? "?" : FirstName[0].ToString()).TransformText();
				}
			}

			if (Origin == ChatMessageOrigin.SentFailed)
			{
				return new HtmlSentFailTemplate().TransformText();
			}
			else
			{
				return new HtmlCircleTemplate().TransformText();
			}
		}

		static HtmlSanitizer htmlSanitizer = new HtmlSanitizer();
		/// <summary>
		/// Matches codes like ":stuck_out_tongue:" (lowercase letters, digits, _, -, +) unless a
		/// backtick sits right before or after.
		/// </summary>
		private static readonly Regex EmojiRegex = new Regex(@"(?<!`)(:([\-\+a-z0-9_]+):)(?!`)");
		/// <summary>
		/// Replaces emoji codes in the text by web emoji elements.
		/// </summary>
		/// <param name="_text"></param>
		/// <returns></returns>
		public string ReplaceEmojisInTextWeb(string _text)
		{
			var text = EmojiConstant.ReplaceEmojiConstants(_text);
			var match = EmojiRegex.Matches(text);
			var replacedText = text;
			foreach (Match m in match)
			{
				// For example, ":stuck_out_tongue:" becomes class "twa twa-stuck-out-tongue".
				replacedText = replacedText.Replace(m.Value, $"<i class=\"twa twa-{m.Value.Replace("_", "-").Replace(":", string.Empty)}\"></i>");
			}
			return replacedText;
		}

		private string ReplaceEmojisInText()
		{
			// Shortcuts such as ":-)" are first turned into ":smiley:" so the regex also catches
			// them.
			var text = EmojiConstant.ReplaceEmojiConstants(Text);
			var match = EmojiRegex.Matches(text);
			// Sanitizing happens before emoji markup is inserted, so the inserted spans are not
			// stripped.
			var safeText = htmlSanitizer.Sanitize(text);
			var replacedText = safeText;
			foreach (Match m in match)
			{
				replacedText = replacedText.Replace(m.Value, $"<span class=\"twa twa-2x twa-{m.Value.Replace("_", "-").Replace(":", string.Empty)}\"></span>");
			}
			return replacedText;
		}

		/// <summary>
		/// Transforms the ChatMessageData to complete html where the UserImage is on the left side or right side in the HTML page.
		/// The Image of left ChatMessageData is defined with all available information.
		/// </summary>
		/// <returns></returns>
		public string ToHtmlString()
		{
			var image = GetImage();
			return GetHtmlString(image);
		}

		public override string ToString()
		{
			// Plain-text form: "[First Last - date]" followed by the text, each on its own line.
			return "[" + FirstName + " " + LastName + " - " + SendDate.ToString() + "]" + System.Environment.NewLine + Text + System.Environment.NewLine;
		}
		#endregion
	}
}
