/*
 * Imports a user's Mendeley library into the current project through MendeleyApiClient.
 * ImportAsync checks the access token and refreshes it if needed, turns Mendeley folders into
 * project categories, then fetches all documents and converts each into a Reference. Attachments
 * are written to the temp folder during conversion, and PDF files are queued in
 * _pendingAnnotations. Only after every document is converted are those queued files revisited to
 * turn their annotations into quotations. Folders must be mapped before documents are converted,
 * because conversion looks up categories in _folderMap. A failure on one document, file or
 * annotation is logged and skipped, while any other failure is stored in Exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;

namespace ZenlaNia.Citavi.DataExchange
{
	public class MendeleyImport : ImportSession
	{
		#region Constants

		/// <summary>
		/// Hides the base Id with the identifier of the Mendeley API transformer, so this session
		/// and its Transformer share one Id.
		/// </summary>
		public static new readonly Guid Id = Transformer.MendeleyApiTransformerId;

		#endregion

		#region Properties

		/// <summary>
		/// Credentials and tokens are not readonly because ImportAsync replaces the access token,
		/// and possibly the refresh token, after a successful refresh.
		/// </summary>
		private string _clientId;
		private string _clientSecret;
		private string _accessToken;
		private string _refreshToken;
		private readonly bool _downloadAttachments;
		private readonly bool _downloadAnnotations;

		/// <summary>
		/// Keyed by Mendeley folder Id; filled by BuildFolderMap and read when assigning categories
		/// to references.
		/// </summary>
		private Dictionary<string, Category> _folderMap;
		/// <summary>
		/// Keyed by Mendeley document Id; a later document with the same Id replaces the earlier
		/// entry.
		/// </summary>
		private Dictionary<string, Reference> _referenceMap;
		/// <summary>
		/// Filled by DownloadAttachmentsAsync during conversion and consumed by ImportAsync once
		/// all documents are done; ReferenceId holds the document Id used to look up _referenceMap.
		/// </summary>
		private List<(MendeleyDocumentDto Document, MendeleyFileDto File, string ReferenceId)> _pendingAnnotations;

		#endregion

		#region Constructors

		public MendeleyImport(DataExchangeProperty property, string clientId, string clientSecret, string accessToken, string refreshToken, bool downloadAttachments = true, bool downloadAnnotations = true)
		{
			DataExchangeProperty = property;
			Name = Resources.Strings.MendeleyImport_Name;

			_clientId = clientId;
			_clientSecret = clientSecret;
			_accessToken = accessToken;
			_refreshToken = refreshToken;
			_downloadAttachments = downloadAttachments;
			_downloadAnnotations = downloadAnnotations;

			_folderMap = new Dictionary<string, Category>();
			_referenceMap = new Dictionary<string, Reference>();
			_pendingAnnotations = new List<(MendeleyDocumentDto, MendeleyFileDto, string)>();
		}

		/// <summary>
		/// Reads settings positionally from the first six Args: client id, client secret, access
		/// token, refresh token, attachment flag and annotation flag; with fewer args every string
		/// is empty and both flags are true.
		/// </summary>
		public MendeleyImport(DataExchangeProperty property)
		{
			DataExchangeProperty = property;
			Name = Resources.Strings.MendeleyImport_Name;

			if (property is FileImportDataExchangeProperty fileImport && fileImport.Args != null && fileImport.Args.Length >= 6)
			{
				// An argument of any other type falls back to an empty string instead of throwing.
				_clientId = fileImport.Args[0] as string ?? string.Empty;
				_clientSecret = fileImport.Args[1] as string ?? string.Empty;
				_accessToken = fileImport.Args[2] as string ?? string.Empty;
				_refreshToken = fileImport.Args[3] as string ?? string.Empty;
				// A boxed bool unboxes through "as bool?"; a value of any other type gives null
				// and the flag defaults to true.
				_downloadAttachments = fileImport.Args[4] as bool? ?? true;
				_downloadAnnotations = fileImport.Args[5] as bool? ?? true;
			}
			else
			{
				_clientId = string.Empty;
				_clientSecret = string.Empty;
				_accessToken = string.Empty;
				_refreshToken = string.Empty;
				_downloadAttachments = true;
				_downloadAnnotations = true;
			}

			_folderMap = new Dictionary<string, Category>();
			_referenceMap = new Dictionary<string, Reference>();
			_pendingAnnotations = new List<(MendeleyDocumentDto, MendeleyFileDto, string)>();
		}

		#endregion

		#region Transformer

		/// <summary>
		/// Built once on first access of Transformer and shared by all instances.
		/// </summary>
		private static Lazy<Transformer> _transformer = new Lazy<Transformer>(() =>
		{
			var result = new Transformer
			{
				Id = Id,
				Name = Resources.Strings.ImportExportWizard_Option_ImportMendeley,
				Status = BackOfficeEntityStatus.Enabled,
			};

			result.RecordLayout = new RecordLayout(result);
			result.RecordLayout.Format = ImportRecordFormat.Application;

			result.FileImportSettings = new TransformerFileImportSettings();
			result.FileImportSettings.HelpContext = new TransformerHelpContext();
			result.FileImportSettings.HelpContext.HelpContextEx = HelpContext.ImportWizardMendeley;

			return result;
		});

		public static Transformer Transformer => _transformer.Value;

		#endregion

		#region Methods

		/// <summary>
		/// Returns the References collected so far in every outcome, including refresh failure,
		/// cancellation and unexpected errors, so callers must check Exception and the reported
		/// status.
		/// </summary>
		public override async Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken = default, IProgress<PercentageAndTextProgressInfo> progress = null)
		{
			try
			{
				OnProgress(0);
				ProgressText = Resources.Strings.MendeleyImport_Progress_Starting;

				Telemetry.TrackTrace(
					"Mendeley import started",
					SeverityLevel.Verbose,
					("HasClientId", (!string.IsNullOrEmpty(_clientId)).ToString()),
					("HasAccessToken", (!string.IsNullOrEmpty(_accessToken)).ToString())
				);

				OnProgress();

				ProgressText = Resources.Strings.MendeleyImport_Progress_ValidatingCredentials;
				var (tokenValid, errorMessage) = await MendeleyApiClient.ValidateTokenAsync(_accessToken, cancellationToken);
				// An invalid token is not fatal yet; the refresh below is tried first, and
				// errorMessage is not used.
				if (!tokenValid)
				{
					try
					{
						OnProgress();
						ProgressText = Resources.Strings.MendeleyImport_Progress_RefreshingToken;
						var newToken = await MendeleyApiClient.RefreshAccessTokenAsync(_refreshToken, _clientId, _clientSecret, cancellationToken);
						_accessToken = newToken.AccessToken;
						// Keeps the previous refresh token when the response does not supply a new
						// one.
						_refreshToken = newToken.RefreshToken ?? _refreshToken;
						Telemetry.TrackTrace("Mendeley token refreshed successfully", SeverityLevel.Verbose);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled);
						this.Exception = new Exception("Failed to refresh Mendeley token: " + ex.Message);
						OnProgress(ProgressStatus.Error);
						// No references have been added by this method yet, so this returns
						// whatever References already held.
						return this.References.AsEnumerable();
					}
				}

				OnProgress();
				ProgressText = Resources.Strings.MendeleyImport_Progress_FetchingFolders;
				var folders = await MendeleyApiClient.GetFoldersAsync(_accessToken, cancellationToken);
				// Must run before documents are converted, since ConvertDocumentToReferenceAsync
				// only assigns categories found in _folderMap.
				BuildFolderMap(folders);

				OnProgress();
				ProgressText = Resources.Strings.MendeleyImport_Progress_FetchingDocuments;
				var documents = await MendeleyApiClient.GetDocumentsAsync(
					_accessToken,
					cancellationToken,
					(current, total) =>
					{
						ProgressText = string.Format(Resources.Strings.MendeleyImport_Progress_FetchedDocumentsFormat, current);
						OnProgress();
					}
				);

				// Cancellation during the fetch returns before anything is converted.
				if (CancelRequested)
				{
					OnProgress(ProgressStatus.Cancel);
					return this.References.AsEnumerable();
				}

				OnProgress(documents.Count);
				ProgressText = Resources.Strings.MendeleyImport_Progress_ConvertingDocuments;

				int documentIndex = 0;
				foreach (var document in documents)
				{
					if (CancelRequested)
					{
						OnProgress(ProgressStatus.Cancel);
						break;
					}

					try
					{
						var reference = await ConvertDocumentToReferenceAsync(document, cancellationToken);

						if (reference != null)
						{
							References.Add(reference);
							// Only converted references enter the map, so annotation processing
							// later skips documents that failed or were skipped.
							_referenceMap[document.Id] = reference;
						}
					}
					catch (Exception ex)
					{
						// A failing document is logged and the loop continues, so one bad record
						// doesn't abort the import.
						Telemetry.TrackException(
							ex,
							SeverityLevel.Warning,
							ExceptionFlow.Handled,
							("DocumentId", document.Id ?? "unknown")
						);
					}

					documentIndex++;
					ProgressText = string.Format(Resources.Strings.MendeleyImport_Progress_ConvertingDocumentsFormat, documentIndex, documents.Count);
					OnProgress();
				}

				if (_pendingAnnotations.Any())
				{
					ProgressText = Resources.Strings.MendeleyImport_Progress_ProcessingAnnotations;
					OnProgress();

					int annotationIndex = 0;
					// Runs after all documents so every annotation lookup finds a finished
					// reference in _referenceMap.
					foreach (var (document, file, referenceId) in _pendingAnnotations)
					{
						if (CancelRequested)
							break;

						try
						{
							if (_referenceMap.TryGetValue(referenceId, out var reference))
							{
								await DownloadAnnotationsAsync(document, file, reference, cancellationToken);
							}
						}
						catch (Exception ex)
						{
							Telemetry.TrackException(
								ex,
								SeverityLevel.Warning,
								ExceptionFlow.Handled,
								("DocumentId", document.Id),
								("FileId", file.Id)
							);
						}

						annotationIndex++;
						ProgressText = string.Format(Resources.Strings.MendeleyImport_Progress_ProcessingAnnotationsFormat, annotationIndex, _pendingAnnotations.Count);
						OnProgress();
					}
				}

				// Reached only when no exception escaped, including after a cancelled conversion
				// loop.
				this.EndImport();
				this.OnProgress(ProgressStatus.End);

				Telemetry.TrackTrace("Mendeley import completed", SeverityLevel.Verbose, ("ImportedReferences", this.References.Count.ToString()));
			}
			catch (Exception ex1)
			{
				Telemetry.TrackException(ex1, SeverityLevel.Error, ExceptionFlow.Handled);
				this.Exception = ex1;
				this.OnProgress(ProgressStatus.Error);
			}

			return this.References.AsEnumerable();
		}

		/// <summary>
		/// Returns null for a null or untitled document, which the caller treats as skipped rather
		/// than as an error.
		/// </summary>
		private async Task<Reference> ConvertDocumentToReferenceAsync(MendeleyDocumentDto document, CancellationToken cancellationToken)
		{
			if (document == null || string.IsNullOrEmpty(document.Title))
				return null;

			// Determine reference type
			var referenceType = MendeleyToCitaviConverter.MapReferenceType(document.Type);
			var reference = new Reference(Project, referenceType);

			// Basic fields
			reference.Title = document.Title;
			if (!string.IsNullOrEmpty(document.Abstract))
				reference.Abstract.Text = document.Abstract;
			reference.Doi = document.DOI;
			reference.Isbn = document.ISBN;
			// Only the first website is kept; a null Websites list leaves OnlineAddress null.
			reference.OnlineAddress = document.Websites?.FirstOrDefault();

			if (document.Year.HasValue)
				reference.Year = document.Year.Value.ToString();

			// Journal/Periodical handling for journal articles
			if (referenceType == ReferenceType.JournalArticle)
			{
				if (!string.IsNullOrEmpty(document.Source))
				{
					// The Mendeley Source field is treated as the journal name, and its ISSN is
					// applied only if a new periodical is created.
					reference.Periodical = GetOrCreatePeriodical(document.Source, document.ISSN);
				}
				reference.Volume = document.Volume;
				reference.Number = document.Issue;

				// Page range
				if (!string.IsNullOrEmpty(document.Pages))
				{
					try
					{
						// Only an out-of-range page value is tolerated here; any other exception
						// ends this conversion and is caught per document by ImportAsync.
						reference.PageRange = MendeleyToCitaviConverter.ParsePageRange(document.Pages);
					}
					catch (ArgumentOutOfRangeException ex)
					{
						Telemetry.TrackException(
							ex,
							SeverityLevel.Warning,
							ExceptionFlow.Handled,
							("Pages", document.Pages),
							("DocumentId", document.Id ?? "unknown")
						);
					}
				}
			}

			// Book-specific fields
			if (referenceType == ReferenceType.Book || referenceType == ReferenceType.Contribution)
			{
				if (!string.IsNullOrEmpty(document.Publisher))
				{
					var publisher = new Publisher(Project, document.Publisher);
					reference.Publishers.Add(publisher);
				}

				if (!string.IsNullOrEmpty(document.City))
					reference.PlaceOfPublication = document.City;

				if (!string.IsNullOrEmpty(document.Edition))
					reference.Edition = document.Edition;

				if (!string.IsNullOrEmpty(document.Series))
				{
					var seriesTitle = new SeriesTitle(Project, document.Series);
					reference.SeriesTitle = seriesTitle;
				}
			}

			// Authors
			if (document.Authors != null && document.Authors.Any())
			{
				foreach (var authorDto in document.Authors)
				{
					var person = MendeleyToCitaviConverter.CreatePerson(Project, authorDto);
					if (person != null)
					{
						reference.Authors.Add(person);
					}
				}
			}

			// Editors
			if (document.Editors != null && document.Editors.Any())
			{
				foreach (var editorDto in document.Editors)
				{
					var person = MendeleyToCitaviConverter.CreatePerson(Project, editorDto);
					if (person != null)
					{
						reference.Editors.Add(person);
					}
				}
			}

			// Keywords
			if (document.Keywords != null && document.Keywords.Any())
			{
				foreach (var keyword in document.Keywords)
				{
					if (!string.IsNullOrWhiteSpace(keyword))
					{
						// Keywords and tags below are both stored as Citavi keywords, and values
						// appearing in both lists are added twice.
						reference.Keywords.Add(new Keyword(Project, keyword));
					}
				}
			}

			// Tags
			if (document.Tags != null && document.Tags.Any())
			{
				foreach (var tag in document.Tags)
				{
					if (!string.IsNullOrWhiteSpace(tag))
					{
						// Mendeley tags can be added as keywords
						reference.Keywords.Add(new Keyword(Project, tag));
					}
				}
			}

			// Notes as quotation
			if (!string.IsNullOrEmpty(document.Notes))
			{
				// The whole notes text becomes one comment knowledge item stored as HTML.
				var noteQuotation = new KnowledgeItem(reference)
				{
					QuotationType = QuotationType.Comment,
					TextHtml = document.Notes,
				};
				reference.Quotations.Add(noteQuotation);
			}

			// Folders → Categories
			if (document.FolderIds != null && document.FolderIds.Any())
			{
				foreach (var folderId in document.FolderIds)
				{
					// Folder Ids missing from _folderMap are ignored.
					if (_folderMap.TryGetValue(folderId, out var category))
					{
						reference.Categories.Add(category);
					}
				}
			}

			// Attachments
			if (_downloadAttachments && document.FileAttached)
			{
				// Runs last, after all metadata is set, and only when attachments are enabled and
				// Mendeley reports a file.
				await DownloadAttachmentsAsync(document, reference, cancellationToken);
			}

			return reference;
		}

		/// <summary>
		/// Errors are logged and never thrown, so a reference is still returned when its files fail
		/// to download.
		/// </summary>
		private async Task DownloadAttachmentsAsync(MendeleyDocumentDto document, Reference reference, CancellationToken cancellationToken)
		{
			try
			{
				var files = await MendeleyApiClient.GetDocumentFilesAsync(document.Id, _accessToken, cancellationToken);

				foreach (var file in files)
				{
					if (CancelRequested)
						break;

					try
					{
						var fileData = await MendeleyApiClient.DownloadFileAsync(file.Id, _accessToken, cancellationToken);

						// Save to temp location
						var tempFolder = Path.GetFullPath(Path.GetTempPath());
						// GetFileName strips any directory part, so a name like "..\x.pdf" becomes
						// "x.pdf" before it is joined to the temp folder.
						var fileName = Path.GetFileName(file.FileName ?? string.Empty);
						var tempPath = Path.GetFullPath(Path.Combine(tempFolder, fileName));
						// Thrown into the per-file catch, so the file is logged and skipped while
						// the other files continue.
						if (string.IsNullOrWhiteSpace(fileName) || !IsInsideFolder(tempPath, tempFolder))
							throw new InvalidDataException("Invalid attachment file name: " + file.FileName);
						// WriteAllBytes replaces any existing file at that path in the temp
						// folder.
						File.WriteAllBytes(tempPath, fileData);

						// Add as attachment location
						reference.Locations.Add(tempPath, AttachmentAction.Copy, AttachmentNaming.Auto);

						// Track for annotation download if it is a PDF and annotations are enabled
						if (_downloadAnnotations && file.MimeType == "application/pdf")
						{
							// Only PDFs are queued, and only when annotations are enabled; their
							// annotations are handled after all documents are converted.
							_pendingAnnotations.Add((document, file, document.Id));
						}
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(
							ex,
							SeverityLevel.Warning,
							ExceptionFlow.Handled,
							("FileId", file.Id),
							("DocumentId", document.Id)
						);
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(
					ex,
					SeverityLevel.Warning,
					ExceptionFlow.Handled,
					("DocumentId", document.Id)
				);
			}
		}

		/// <summary>
		/// Turns the annotations of one queued PDF into quotations on the reference, logging
		/// failures rather than throwing them.
		/// </summary>
		private async Task DownloadAnnotationsAsync(MendeleyDocumentDto document, MendeleyFileDto file, Reference reference, CancellationToken cancellationToken)
		{
			try
			{
				var annotations = await MendeleyApiClient.GetAnnotationsAsync(document.Id, _accessToken, cancellationToken);
				// Annotations are fetched for the whole document, and the FileHash filter keeps
				// only those of this file, so a document with two PDFs is fetched twice.
				var fileAnnotations = annotations.Where(a => a.FileHash == file.FileHash).ToList();

				foreach (var annotation in fileAnnotations)
				{
					if (CancelRequested)
						break;

					try
					{
						// Skip annotations without any content
						if (string.IsNullOrEmpty(annotation.Text) && string.IsNullOrEmpty(annotation.Note))
							continue;

						// Highlights default to direct quotations, while "sticky_note" and "note"
						// types become comments.
						QuotationType quotationType = QuotationType.DirectQuotation;

						if (annotation.Type == "sticky_note" || annotation.Type == "note")
						{
							quotationType = QuotationType.Comment;
						}

						var quotation = new KnowledgeItem(reference)
						{
							QuotationType = quotationType
						};

						// Text vs. comment: store highlighted text as the quotation, note as a comment
						if (!string.IsNullOrEmpty(annotation.Text))
						{
							quotation.TextHtml = annotation.Text;
						}
						else if (!string.IsNullOrEmpty(annotation.Note))
						{
							quotation.TextHtml = annotation.Note;
						}

						// Store both text and note separately if both exist
						if (!string.IsNullOrEmpty(annotation.Text) && !string.IsNullOrEmpty(annotation.Note))
						{
							// When both highlight text and note exist, the text stays the
							// quotation body and the note becomes the core statement, with the
							// update type set to manual before assignment.
							quotation.CoreStatementUpdateType = UpdateType.Manual;
							quotation.CoreStatement = annotation.Note;
						}

						// Page: prefer the top-level Page property, fallback to first Position.Page
						int? pageNumber = annotation.Page;
						// Falls back to the first position's page when the annotation has no
						// top-level page.
						if (pageNumber == null && annotation.Positions != null && annotation.Positions.Any())
						{
							pageNumber = annotation.Positions[0].Page;
						}

						if (pageNumber.HasValue)
						{
							try
							{
								// An out-of-range page is logged and the quotation is still kept,
								// without a page range.
								quotation.PageRange = PageRange.Empty.Update(pageNumber.Value.ToString());
							}
							catch (ArgumentOutOfRangeException ex)
							{
								Telemetry.TrackException(
									ex,
									SeverityLevel.Warning,
									ExceptionFlow.Handled,
									("Page", pageNumber.Value.ToString()),
									("AnnotationId", annotation.Id)
								);
							}

							// The formatted page line is prefixed to the content, for example page
							// 12 gives the resource text for 12, a blank line, then the highlight;
							// Text is tested before TextHtml, and with neither set the page line
							// alone becomes Text.
							string pageInfo = string.Format(Resources.Strings.MendeleyImportAnnotationPageInfo, pageNumber.Value);
							if (!string.IsNullOrEmpty(quotation.Text))
							{
								quotation.Text = pageInfo + "\n\n" + quotation.Text;
							}
							else if (!string.IsNullOrEmpty(quotation.TextHtml))
							{
								quotation.TextHtml = pageInfo + "\n\n" + quotation.TextHtml;
							}
							else
							{
								quotation.Text = pageInfo;
							}
						}

						// Link to the PDF attachment if one exists
						var attachmentLocation = reference.Locations.FirstOrDefault(loc => loc.Address != null && loc.Address.LinkedResourceType == LinkedResourceType.AttachmentFile);
						// Links the quotation to the first attachment-file location of the
						// reference, if there is one.
						if (attachmentLocation != null)
						{
							quotation.Address = attachmentLocation.Address;
						}

						reference.Quotations.Add(quotation);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(
							ex,
							SeverityLevel.Warning,
							ExceptionFlow.Handled,
							("AnnotationId", annotation.Id)
						);
					}
				}

				Telemetry.TrackTrace(
					"Mendeley annotations imported",
					SeverityLevel.Verbose,
					("DocumentId", document.Id),
					("AnnotationCount", fileAnnotations.Count.ToString())
				);
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(
					ex,
					SeverityLevel.Warning,
					ExceptionFlow.Handled,
					("DocumentId", document.Id)
				);
			}
		}

		/// <summary>
		/// Requires fullPath to lie strictly under folder: with folder "C:\Temp", "C:\Temp\a.pdf"
		/// passes, while "C:\Temp\" and "C:\Temp2\a.pdf" fail because of the appended separator and
		/// the length check.
		/// </summary>
		private static bool IsInsideFolder(string fullPath, string folder)
		{
			// Appending the separator stops a sibling like "C:\Temp2" from matching the prefix
			// "C:\Temp".
			var basePath = folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? folder : folder + Path.DirectorySeparatorChar;
			return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) && fullPath.Length > basePath.Length;
		}

		/// <summary>
		/// A null or empty list leaves the map empty, so no categories are assigned to any
		/// reference.
		/// </summary>
		private void BuildFolderMap(List<MendeleyFolderDto> folders)
		{
			if (folders == null || !folders.Any())
				return;

			// First pass: create all categories
			foreach (var folder in folders)
			{
				// Every folder is first added at the project root, so a child listed before its
				// parent still finds the parent in the second pass; if two folders share an Id,
				// both categories are added but the map keeps the later one.
				var category = new Category((ICategoryHierarchyParent)Project, folder.Name);
				ProjectCategories.Add(category);
				_folderMap[folder.Id] = category;
			}

			// Second pass: establish hierarchy
			foreach (var folder in folders)
			{
				// A folder whose parent Id is unknown stays at the root; a nested one is moved
				// from the root under its parent.
				if (!string.IsNullOrEmpty(folder.ParentId) && _folderMap.TryGetValue(folder.ParentId, out var parentCategory) && _folderMap.TryGetValue(folder.Id, out var childCategory))
				{
					// Remove from root if nested
					if (ProjectCategories.Contains(childCategory))
						ProjectCategories.Remove(childCategory);

					parentCategory.Categories.Add(childCategory);
				}
			}
		}

		/// <summary>
		/// Matches existing periodicals by name, ignoring case, and returns an existing match as is
		/// without setting its ISSN.
		/// </summary>
		private Periodical GetOrCreatePeriodical(string name, string issn)
		{
			if (string.IsNullOrWhiteSpace(name))
				return null;

			// Try to find existing periodical
			var existing = Project.Periodicals.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
			if (existing != null)
				return existing;

			// Create new periodical
			var periodical = new Periodical(Project, name);
			if (!string.IsNullOrEmpty(issn))
				periodical.Issn = issn;

			// The new periodical is returned as created here, and no call in this method adds it
			// to Project.Periodicals.
			return periodical;
		}

		#endregion
	}
}
