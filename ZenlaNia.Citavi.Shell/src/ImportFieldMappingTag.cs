/*
 * Tags for the bibliographic fields that import field mappings target, from Abstract to Year.
 */
namespace ZenlaNia.Citavi.Shell
{
	internal enum ImportFieldMappingTag
	{
		Abstract,
		Authors,
		Doi,
		Editors,
		FilePath,
		Isbn,
		Keywords,
		Notes,
		Number,
		OnlineAddress,
		Pages,
		Periodical,
		PlaceOfPublication,
		PubMedId,
		Publisher,
		Title,
		Volume,
		Year
	}
}
