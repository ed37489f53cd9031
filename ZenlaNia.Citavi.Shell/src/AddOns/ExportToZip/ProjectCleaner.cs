/*
 * Strips data from the exported project according to ExporterSettings and hands removed file paths
 * to a RecycleBin. Two fixed action lists run in order, each action followed by a save and a
 * cancellation check: PreClean trims reference data and then prunes attachments, and PostClean
 * clears quotations. The Project passed to PreClean and PostClean is the one modified, while the
 * constructor's project serves as the source project for matching used knowledge items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Collections;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip;

internal class ProjectCleaner
{
	private readonly ExporterSettings _settings;

	private readonly Project _project;

	private readonly RecycleBin _recycleBin;

	private readonly List<Action<Project>> _preCleanActions;

	private readonly List<Action<Project>> _postCleanActions;

	public ProjectCleaner(ExporterSettings settings, Project project, RecycleBin recycleBin)
	{
		_settings = settings;
		_project = project;
		_recycleBin = recycleBin;
		// Pre-clean order is fixed: reference data first, then attachment pruning; each action
		// sees the project as saved after the previous one.
		_preCleanActions = [CleanReferencesBySelectMoreData, CleanLocationsIfItNotExported];
		_postCleanActions = [CleanQuoationsAfterExportAttachments];
	}

	public async Task PreClean(Project project, CancellationToken cancellationToken)
	{
		foreach (var preCleanAction in _preCleanActions)
		{
			preCleanAction(project);
			// The save comes before the cancellation check, so a cancel still leaves the actions
			// run so far saved.
			await project.TrySaveAsync(cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();
		}
	}

	public async Task PostClean(Project project, CancellationToken cancellationToken)
	{
		foreach (var postCleanAction in _postCleanActions)
		{
			postCleanAction(project);
			await project.TrySaveAsync(cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();
		}
	}

	/// <summary>
	/// Only for Citavi file exports: ratings are reset to 0 unless ratings are kept, and covers are
	/// dropped unless covers are kept, with their paths going to the recycle bin.
	/// </summary>
	private void CleanReferencesBySelectMoreData (Project project)
	{
		if (!_settings.SelectDataFormatPage_CitaviFile)
			return;
		foreach (Reference reference in (NotificationCollection<Reference>)project.References)
		{
			if (!_settings.SelectMoreDataPage_AddRating)
				reference.Rating = (short) 0;
			if (!_settings.SelectMoreDataPage_AddCover)
			{
				_recycleBin.AddFile((string) reference.CoverPath);
				reference.CoverPath = null;
			}
		}
	}

	/// <summary>
	/// When attachments are exported, keeps only each reference's main document attachment or the
	/// attachments behind knowledge items used in the Word publication, and passes the detached
	/// file paths to the recycle bin. Any other selection option leaves the keep list empty, which
	/// removes nothing.
	/// </summary>
	private void CleanLocationsIfItNotExported(Project project)
	{
		if (!_settings.SelectAttachmentSchemaPage_ExportAttachments)
			return;
		IEnumerable<Location> locations = Enumerable.Empty<Location>();
		switch (_settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions)
		{
			case SelectAttachmentSchemaPage_AttachmentSelectionOptions.MainDocumentAttachments:
				locations = Extensions.FilterByDefaultFileLocation((ProjectAllLocationsCollection) project.AllLocations).ToList<Location>();
				break;
			case SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments:
				// _project is the source project whose knowledge items are matched by StaticIds
				// against the project being cleaned.
				locations = Extensions.FilterByQuoted((ProjectAllLocationsCollection) project.AllLocations, _project);
				break;
		}
		_recycleBin.AddFiles(Extensions.RemoveAllWhenNotIn((ProjectAllLocationsCollection) project.AllLocations, locations));
	}

	/// <summary>
	/// Quotations are kept when citations go into a Citavi file export or when attachments are not
	/// exported. Otherwise every reference's quotations are cleared, but only if
	/// used-knowledge-item attachments or annotations saved in the PDF were chosen.
	/// </summary>
	private void CleanQuoationsAfterExportAttachments(Project project)
	{
		if (_settings.SelectMoreDataPage_AddCitations && _settings.SelectDataFormatPage_CitaviFile)
			return;
		if (!_settings.SelectAttachmentSchemaPage_ExportAttachments)
			return;
		if (_settings.SelectAttachmentSchemaPage_AttachmentSelectionOptions != SelectAttachmentSchemaPage_AttachmentSelectionOptions.UsedKnowledgeItemAttachments && !_settings.SelectAttachmentSchemaPage_SaveAnnotationsInPdf)
			return;
		
		foreach (Reference reference in (NotificationCollection<Reference>)project.References)
			((NotificationCollection<KnowledgeItem>)reference.Quotations).Clear();
	}
}
