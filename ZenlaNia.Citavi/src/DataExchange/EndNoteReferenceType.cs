/*
 * Maps EndNote reference types to explicit numbers from 0 to 57. A C# cast from any int succeeds,
 * so a number in a gap or above 57 becomes an unnamed value that only a check such as
 * Enum.IsDefined reveals.
 */
namespace ZenlaNia.Citavi.DataExchange
{
	internal enum EndNoteReferenceType
	{
		JournalArticle			= 0,
		Book					= 1,
		Thesis					= 2,
		ConferenceProceedings	= 3,
		PersonalCommunication	= 4,
		NewspaperArticle		= 5,
		ComputerProgram			= 6,
		BookSection				= 7,
		MagazineArticle			= 8,
		EditedBook				= 9,
		Report					= 10,
		Map						= 11,
		AudiovisualMaterial		= 12,
		Artwork					= 13,
		/// <summary>
		/// No member has 14, so the values jump from Artwork at 13 to Patent at 15.
		/// </summary>
		Patent					= 15,
		WebPage					= 16,
		Bill					= 17,
		Case					= 18,
		Hearing					= 19,
		Manuscript				= 20,
		FilmOrBroadcast			= 21,
		Statute					= 22,
		/// <summary>
		/// 23 and 24 are unassigned as well; Figure comes after Statute at 22.
		/// </summary>
		Figure					= 25,
		ChartOrTable			= 26,
		Equation				= 27,
		ElectronicArticle		= 28,
		ElectronicBook			= 29,
		OnlineDatabase			= 30,
		Generic					= 31,
		GovernmentDocument		= 32,
		ConferencePaper			= 33,
		OnlineMultimedia		= 34,
		ClassicalWork			= 35,
		LegalRuleOrRegulation	= 36,
		UnpublishedWork			= 37,
		AncientText				= 38,
		Dictionary				= 39,
		Encyclopedia			= 40,
		Grant					= 41,
		AggregatedDatabase		= 42,
		Blog					= 43,
		Catalog					= 44,
		Pamphlet				= 45,
		Serial					= 46,
		Standard				= 47,
		Dataset					= 48,
		ElectronicBookSection	= 49,
		Music					= 50,
		Podcast					= 51,
		PressRelease			= 52,
		Interview				= 53,
		DiscussionForum			= 54,
		SocialMedia				= 55,
		TelevisionEpisode		= 56,
		MultimediaApplication	= 57
	}
}
