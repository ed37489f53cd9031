/*
 * Occasions for a desktop alert: lazy updates of items lacking a category, keyword or group, cloud
 * connection changes, and a finished PDF export.
 */
namespace ZenlaNia.Citavi.Shell
{
	internal enum DesktopAlertContext
	{
		LazyUpdateOfReferencesWithNoCategory,
		LazyUpdateOfReferencesWithNoKeyword,
		LazyUpdateOfReferencesWithNoGroup,
		LazyUpdateOfKnowledgeItemsWithNoCategory,
		LazyUpdateOfKnowledgeItemsWithNoKeyword,
		LazyUpdateOfKnowledgeItemsWithNoGroup,
		LostConnectionToCloud,
		PdfExportFinished,
		ReconnectedToCloud
	}
}
