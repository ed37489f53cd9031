/*
 * Identifies which form hosts an add-on. The members run from None through FormatPublicationForm
 * and cover the main, list and editor forms.
 */
namespace ZenlaNia.Citavi.Shell
{
	public enum AddOnHostingForm
	{
		None,
		AdditionalFieldsForm,
		CategoryList,
		EntityLinkForm,
		/// <summary>
		/// The explicit 5 leaves value 4 unnamed, so GroupList becomes 6 and each later member
		/// counts on from there.
		/// </summary>
		GroupForm = 5,
		GroupList,
		KeywordForm,
		KeywordList,
		KnowledgeItemFileForm,
		KnowledgeItemTextForm,
		LibraryForm,
		LibraryList,
		LocationForm,
		MainForm,
		PeriodicalForm,
		PeriodicalList,
		PersonForm,
		PersonList,
		PublicationAssistant,
		PublisherForm,
		PublisherList,
		ReferenceGridForm,
		RtfForm,
		SeriesTitleForm,
		SeriesTitleList,
		TaskItemForm,
		FormatPublicationForm
	}
}
