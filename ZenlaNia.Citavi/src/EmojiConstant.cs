/*
 * Maps text emoticons such as ":-)" to named emoji codes such as ":smiley:". Each instance pairs
 * one code with its emoticons. The ten instances are collected once, on first use, into a static
 * set. ReplaceEmojiConstants rewrites the emoticons in a text to their codes, which ChatMessage
 * then turns into markup.
 */
using System.Collections.Generic;
using System.Threading;

namespace ZenlaNia.Citavi
{	
	internal struct EmojiConstant
	{
		#region Emojis
		private const string SmileEmoji = ":smiley:";
		private const string StuckOutTongueEmoji = ":stuck_out_tongue:";
		private const string LaughingEmoji = ":laughing:";
		private const string SunglassesEmoji = ":sunglasses:";
		private const string KissingEmoji = ":kissing:";
		private const string OpenMouthEmoji = ":open_mouth:";
		private const string HeartEmoji = ":heart:";
		private const string NeutralFaceEmoji = ":neutral_face:";
		private const string DissappointedEmoji = ":disappointed:";
		private const string WinkEmoji = ":wink:";
		#endregion

		#region Private member

		static HashSet<EmojiConstant> _emojiConstants;

		#endregion

		#region Properties
		public IEnumerable<string> Constants { get; private set; }

		public string Emoji { get; private set; }

		/// <summary>
		/// LazyInitializer builds the set on first access. If two threads race, the factory may run
		/// twice, but only one set is stored and returned to all callers.
		/// </summary>
		public static HashSet<EmojiConstant> EmojiConstants => LazyInitializer.EnsureInitialized(ref _emojiConstants, () => new HashSet<EmojiConstant>(new[]
		{
				Laughing,
				Smiley,
				StuckOutTongue,
				Sunglasses,
				Kissing,
				OpenMouth,
				Heart,
				NeutralFace,
				Dissappointed,
				Wink
		}));

		#region Emoji Constants

		public static EmojiConstant Dissappointed => new EmojiConstant(DissappointedEmoji, ":(", ":-(", ":[", ":-[");

		public static EmojiConstant Heart => new EmojiConstant(HeartEmoji, "<3");

		public static EmojiConstant Kissing => new EmojiConstant(KissingEmoji, ":-*");

		public static EmojiConstant Laughing => new EmojiConstant(LaughingEmoji, ":-D");

		public static EmojiConstant NeutralFace => new EmojiConstant(NeutralFaceEmoji, ":-|");

		public static EmojiConstant OpenMouth => new EmojiConstant(OpenMouthEmoji, ":-O", ":-o");

		public static EmojiConstant Sunglasses => new EmojiConstant(SunglassesEmoji, "8-)", "8-]");

		public static EmojiConstant Smiley => new EmojiConstant(SmileEmoji, ":)", ":-)", ":]", ":-]");

		public static EmojiConstant StuckOutTongue => new EmojiConstant(StuckOutTongueEmoji, ":-P");

		public static EmojiConstant Wink => new EmojiConstant(WinkEmoji, ";-)", ";-]");
		#endregion

		#endregion Properties

		#region Constructor
		/// <summary>
		/// params lets each emoji take any number of emoticons: Dissappointed has four, Heart has
		/// one.
		/// </summary>
		EmojiConstant(string emoji, params string[] constants)
		{
			Constants = constants;
			Emoji = emoji;
		}

		#endregion Constructor

		#region Public member

		public static string ReplaceEmojiConstants(string text)
		{
			var convertedText = text;
			// Each emoticon is replaced everywhere in the text, in the set's order, working on the
			// result of the earlier replacements. For example, "Hi :-)" becomes "Hi :smiley:". An
			// empty text comes back empty, and null text fails at the first Replace call.
			foreach (var o in EmojiConstants)
			{
				foreach (var s in o.Constants)
				{
					convertedText = convertedText.Replace(s, o.Emoji);
				}
			}
			return convertedText;
		}

		#endregion
	}
}
