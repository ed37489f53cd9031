using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Saving;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using RtfUtility = System.RtfUtility;
using StringBuilder = System.Text.StringBuilder;

namespace ZenlaNia.Citavi.DataExchange
{
	public class ZoteroImport : ImportSession
	{
		public static readonly Guid Id = ZenlaNia.Citavi.DataExchange.Transformer.ZoteroApiTransformerId;

		private readonly string _userId;
		private readonly string _apiKey;
		private readonly bool _downloadAttachments;
		private readonly bool _downloadAnnotations;

		private Dictionary<string, Category> _collectionMap;
		private Dictionary<string, Reference> _referenceMap;
		private List<(byte[] ImageBytes, string ContentType, string AttachmentKey)> _largeImagesFromNotes;

		// Mapping from Zotero attachment keys to Citavi references for annotation linking
		private Dictionary<string, Reference> _attachmentToReferenceMap;
		private List<ZoteroAnnotationDto> _annotations;
		private List<ZoteroItemResponseDto> _notes;

		// Temporary directory that holds downloaded files before they are copied into Citavi
		private string _tempDirectoryPath;

		/// <summary>
		/// The absolute path to the temporary directory used during import.
		/// </summary>
		public string TempDirectoryPath => _tempDirectoryPath;

		private string GetTempDirectory()
		{
			// The directory is created lazily once per session under a unique name. Attachments
			// and note images share it.
			if (_tempDirectoryPath == null)
			{
				_tempDirectoryPath = Path.Combine(Path.GetTempPath(), "ZoteroImport_" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(_tempDirectoryPath);
			}

			return _tempDirectoryPath;
		}

		public ZoteroImport(DataExchangeProperty property, string userId, string apiKey, bool downloadAttachments = true, bool downloadAnnotations = true)
		{
			DataExchangeProperty = property;
			Name = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportZotero;
			_userId = userId;
			_apiKey = apiKey;
			_downloadAttachments = downloadAttachments;
			_downloadAnnotations = downloadAnnotations;

			// Initialize collections
			_collectionMap = new Dictionary<string, Category>();
			_referenceMap = new Dictionary<string, Reference>();
			_attachmentToReferenceMap = new Dictionary<string, Reference>();
			_annotations = new List<ZoteroAnnotationDto>();
			_notes = new List<ZoteroItemResponseDto>();

		}

		/// <summary>
		/// Creates a new ZoteroImport instance from the transformer properties
		/// This constructor is used when the import is created through the standard citavi import mechanism
		/// </summary>
		/// <param name="property">The data exchange property from the transformer</param>
		public ZoteroImport(DataExchangeProperty property)
		{
			DataExchangeProperty = property;
			Name = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportZotero;

			// Try to extract credentials from the FileImportDataExchangeProperty if available
			if (property is FileImportDataExchangeProperty fileProperty && fileProperty.Args != null && fileProperty.Args.Length >= 4)
			{
				_userId = fileProperty.Args[0] as string ?? string.Empty;
				_apiKey = fileProperty.Args[1] as string ?? string.Empty;
				_downloadAttachments = (fileProperty.Args[2] as bool?) ?? true;
				_downloadAnnotations = (fileProperty.Args[3] as bool?) ?? true;
			}
			else
			{
				// Fallback to empty credentials
				_userId = string.Empty;
				_apiKey = string.Empty;
				_downloadAttachments = true;
				_downloadAnnotations = true;
			}

			_collectionMap = new Dictionary<string, Category>();
			_referenceMap = new Dictionary<string, Reference>();
			_attachmentToReferenceMap = new Dictionary<string, Reference>();
			_annotations = new List<ZoteroAnnotationDto>();
			_notes = new List<ZoteroItemResponseDto>();
		}

		public static Transformer Transformer => _transformer.Value;

		/// <summary>
		/// Keys are lower-case and compared ordinally. The lookup lowercases the attachment's
		/// content type first.
		/// </summary>
		private static readonly Dictionary<string, (string FileExtension, string AttachmentType)> _supportedAttachmentContentTypes = new Dictionary<string, (string, string)>(StringComparer.Ordinal)
		{
			["application/pdf"] = (".pdf", "PDF"),
			["image/png"] = (".png", FileTypeImage),
			["image/jpeg"] = (".jpg", FileTypeImage),
			["image/jpg"] = (".jpg", FileTypeImage),
			["image/gif"] = (".gif", FileTypeImage),
			["image/bmp"] = (".bmp", FileTypeImage),
			["image/tiff"] = (".tiff", FileTypeImage),
			["text/plain"] = (".txt", "Text"),
			["application/epub+zip"] = (".epub", "EPUB"),
			["application/vnd.openxmlformats-officedocument.wordprocessingml.document"] = (".docx", FileTypeWord),
			["application/msword"] = (".doc", FileTypeWord),
		};
		/// <summary>
		/// The transformer is built once on first access and shared by all sessions.
		/// </summary>
		private static Lazy<Transformer> _transformer = new Lazy<Transformer>(() =>
		{
			var transformer = new Transformer
			{
				Id = Id,
				Name = ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportZotero,
				Status = BackOffice.BackOfficeEntityStatus.Enabled,
			};
			transformer.RecordLayout = new RecordLayout(transformer)
			{
				Format = ImportRecordFormat.Application,
			};
			transformer.FileImportSettings = new TransformerFileImportSettings()
			{
				HelpContext = new TransformerHelpContext()
				{
					HelpContextEx = HelpContext.ImportWizardZotero
				}
			};
			return transformer;
		});
		/// <summary>
		/// These are constants, so the dictionary initializer above can use them even though it is
		/// declared first.
		/// </summary>
		private const string FileTypeImage = "Image";
		private const string FileTypeWord = "Word";
		private const string ContentTypePng = "image/png";

		public override async Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken = default, IProgress<PercentageAndTextProgressInfo> progress = null)
		{
			try
			{
				// Initialize progress tracking
				OnProgress(0);
				ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressStarting;
				OnProgress();

				// Step 1: Validate credentials
				ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressValidatingCredentials;
				// On failed validation, Exception is set and the still-empty References list is
				// returned without fetching anything.
				var (isValid, errorMessage) = await ZoteroApiClient.ValidateCredentialsAsync(_userId, _apiKey, cancellationToken);
				if (!isValid)
				{
					Exception = new Exception($"Authentication failed: {errorMessage}");
					OnProgress(ProgressStatus.Error);
					return References;
				}
				OnProgress();

				// Step 2: Fetch collections
				ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressFetchingCollections;
				var collections = await ZoteroApiClient.GetUserCollectionsAsync(_userId, _apiKey, cancellationToken);
				BuildCollectionMap(collections);
				OnProgress();

				// Step 3: Fetch items
				ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressFetchingItems;
				var items = await ZoteroApiClient.GetUserItemsAsync(_userId, _apiKey, cancellationToken, (current, total) =>
				{
					ProgressText = string.Format(ZenlaNia.Resources.Strings.ZoteroImportProgressFetchingItemsWithCount, current, total);
					OnProgress();
				});

				// Cancellation during the item fetch is checked here, before any reference is
				// created.
				if (CancelRequested)
				{
					OnProgress(ProgressStatus.Cancel);
					return References;
				}

				// Step 3b: Fetch annotations separately
				if (_downloadAnnotations)
				{
					OnProgress();
					ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressFetchingAnnotations;
					_annotations = await ZoteroApiClient.GetAnnotationsAsync(_userId, _apiKey, cancellationToken);
				}

				// Step 4: Convert items to Citavi references
				OnProgress(items.Count);
				ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressConvertingItems;

				var itemIndex = 0;
				// Conversion must finish before annotations and notes are processed, because those
				// steps look up references in maps filled by this loop.
				foreach (var item in items)
				{
					if (CancelRequested)
					{
						OnProgress(ProgressStatus.Cancel);
						break;
					}

					try
					{
						var reference = await ConvertItemToReferenceAsync(item, cancellationToken);
						if (reference != null)
						{
							References.Add(reference);
							// The map is keyed by the item's key so that notes can be attached to
							// their parent reference later.
							_referenceMap[item.Key] = reference;
						}
					}
					catch (Exception ex)
					{
						// A failing item is logged and skipped, and the loop moves on to the next
						// item.
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
							new ("ItemKey", item.Key ?? "unknown"));
					}

					itemIndex++;
					ProgressText = string.Format(ZenlaNia.Resources.Strings.ZoteroImportProgressConvertingItemsWithCount, itemIndex, items.Count);
					OnProgress();
				}

				// Step 5: Process annotations and add them to references
				if (_downloadAnnotations && _annotations.Any())
				{
					OnProgress();
					ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressProcessingAnnotations;
					await ProcessAnnotationsAsync(cancellationToken);
				}

				// Step 6: Process standalone notes and add them as thoughts
				if (_notes.Any())
				{
					OnProgress();
					ProgressText = ZenlaNia.Resources.Strings.ZoteroImportProgressProcessingNotes;
					await ProcessNotesAsync(cancellationToken);
				}

				// Step 7: Finalize
				EndImport();
				OnProgress(ProgressStatus.End);

				Telemetry.TrackTrace("Zotero import completed",
					SeverityLevel.Verbose,
					("UserId", _userId),
					("ImportedReferences", References.Count.ToString()));

			}
			catch (Exception ex)
			{
				// An unexpected failure ends the import with Error, but the references already
				// converted are still returned.
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unhandled);
				Exception = ex;
				OnProgress(ProgressStatus.Error);
			}

			return References;
		}

		private async Task<Reference> ConvertItemToReferenceAsync(ZoteroItemResponseDto item, CancellationToken cancellationToken)
		{
			var itemData = item?.Data;
			if (itemData == null)
			{
				return null;
			}

			// Skip attachments and annotations as they will be handled separately
			if (itemData.ItemType == "attachment" || itemData.ItemType == "annotation")
			{
				return null;
			}

			// Handle notes separately
			if (itemData.ItemType == "note")
			{
				// Child notes have a ParentItem and are processed together with the attachments of their parent item
				var hasParentItem = !string.IsNullOrEmpty(itemData.ParentItem);

				// If it's a standalone note (no parent), store it separately to process later
				if (!hasParentItem)
				{
					// Only notes without a parent are queued here. Child notes arrive through
					// DownloadAttachmentsAsync.
					_notes.Add(item);
				}

				Telemetry.TrackTrace("Note item found",
					SeverityLevel.Verbose,
					("NoteKey", item.Key),
					("HasParentItem", hasParentItem.ToString()),
					("HasNoteContent", (!string.IsNullOrEmpty(itemData.Note)).ToString()));

				return null;
			}

			// Determine reference type
			var referenceType = ZoteroToCitaviConverter.MapReferenceType(itemData.ItemType);

			// Create reference
			var reference = new Reference(Project, referenceType)
			{
				Title = itemData.Title

			};

			// Add abstract if available
			if (!string.IsNullOrEmpty(itemData.AbstractNote))
			{
				reference.Abstract.Text = itemData.AbstractNote;
			}

			// Add basic metadata
			reference.Doi = itemData.DOI;
			reference.Isbn = itemData.ISBN;
			reference.OnlineAddress = itemData.Url;
			reference.Language = itemData.Language;
			reference.ShortTitle = itemData.ShortTitle;

			// Parse date/year
			if (!string.IsNullOrEmpty(itemData.Date))
			{
				reference.Year = ZoteroToCitaviConverter.ParseYear(itemData.Date);
			}

			// Handle access date
			if (!string.IsNullOrEmpty(itemData.AccessDate))
			{
				var accessDate = ZoteroToCitaviConverter.ParseDate(itemData.AccessDate);
				// A parsable access date is stored as yyyy-MM-dd. Otherwise the raw text is kept.
				reference.AccessDate = accessDate?.ToString("yyyy-MM-dd") ?? itemData.AccessDate;
			}

			// Add periodical info if applicable
			if (referenceType == ReferenceType.JournalArticle || referenceType == ReferenceType.NewspaperArticle)
			{
				if (!string.IsNullOrEmpty(itemData.PublicationTitle))
				{
					reference.Periodical = GetOrCreatePeriodical(itemData.PublicationTitle, itemData.ISSN);
				}

				reference.Volume = itemData.Volume;
				reference.Number = itemData.Issue;

				// A page string that fails to parse is logged, and the reference keeps its default
				// page range.
				if (!string.IsNullOrEmpty(itemData.Pages))
				{
					// Handle page parsing errors gracefully by using default page range
					try
					{
						reference.PageRange = ZoteroToCitaviConverter.ParsePageRange(itemData.Pages);
					}
					catch (ArgumentOutOfRangeException ex)
					{
						// Log invalid page range and continue with default page range
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
							new ("Pages", itemData.Pages),
							new ("ItemKey", item.Key ?? "unknown"));
					}
				}
			}

			// Add book info if applicable
			if (referenceType == ReferenceType.Book || referenceType == ReferenceType.Contribution)
			{
				if (!string.IsNullOrEmpty(itemData.Publisher))
				{
					var publisher = new Publisher(Project, itemData.Publisher);
					reference.Publishers.Add(publisher);
				}

				if (!string.IsNullOrEmpty(itemData.Place))
				{
					reference.PlaceOfPublication = itemData.Place;
				}

				if (!string.IsNullOrEmpty(itemData.Edition))
				{
					reference.Edition = itemData.Edition;
				}

				if (!string.IsNullOrEmpty(itemData.Series))
				{
					var seriesTitle = new SeriesTitle(Project, itemData.Series);
					reference.SeriesTitle = seriesTitle;
				}
			}

			// Add creators/authors
			if (itemData.Creators != null && itemData.Creators.Any())
			{
				foreach (var creator in itemData.Creators)
				{
					var person = ZoteroToCitaviConverter.CreatePerson(Project, creator);
					if (person != null)
					{
						var role = ZoteroToCitaviConverter.MapCreatorRole(creator.CreatorType);

						switch (role)
						{
							case PersonRole.Author:
								reference.Authors.Add(person);
								break;
							case PersonRole.Editor:
								reference.Editors.Add(person);
								break;
							case PersonRole.Collaborator:
								reference.Collaborators.Add(person);
								break;
							case PersonRole.Translator:
								// When Translators is null, translators are stored as
								// collaborators instead.
								if (reference.Translators != null)
									reference.Translators.Add(person);
								else
									reference.Collaborators.Add(person);
								break;
							case PersonRole.OthersInvolved:
								reference.Collaborators.Add(person);
								break;
							// Roles not listed here are dropped, so those creators are not added
							// to the reference.
							default:
								break;
						}
					}
				}
			}

			// Add tags/keywords
			if (itemData.Tags != null && itemData.Tags.Any())
			{
				foreach (var tag in itemData.Tags)
				{
					if (!string.IsNullOrWhiteSpace(tag.Tag))
					{
						// Keywords are matched case-insensitively, so "Physics" and "physics"
						// share one keyword.
						var keyword = GetOrCreateKeyword(tag.Tag);
						reference.Keywords.Add(keyword);
					}
				}
			}

			// Add to collections
			if (itemData.Collections != null && itemData.Collections.Any())
			{
				foreach (var collectionKey in itemData.Collections)
				{
					// Collection keys that are not in the map are ignored.
					if (_collectionMap.TryGetValue(collectionKey, out var category))
					{
						reference.Categories.Add(category);
					}
				}
			}

			// Fetch child notes, and download attachments if requested
			await DownloadAttachmentsAsync(reference, item.Key, cancellationToken);

			return reference;
		}

		private async Task ProcessAnnotationsAsync(CancellationToken cancellationToken)
		{
			if (_annotations == null || !_annotations.Any())
				return;

			foreach (var zoteroAnnotation in _annotations)
			{
				if (cancellationToken.IsCancellationRequested)
					break;

				try
				{
					// Get parent attachment info
					if (zoteroAnnotation?.Data?.ParentItem == null)
						continue;

					// Find corresponding Citavi reference via the saved attachment mapping
					if (!_attachmentToReferenceMap.TryGetValue(zoteroAnnotation.Data.ParentItem, out var reference))
					{
						Telemetry.TrackTrace("Annotation parent attachment not found in map", SeverityLevel.Verbose,
							("AnnotationKey", zoteroAnnotation.Key ?? "unknown"),
							("ParentAttachmentKey", zoteroAnnotation.Data.ParentItem ?? "null"));
						continue;
					}

					// Create knowledge item from annotation
					var knowledgeItem = new KnowledgeItem(reference)
					{
						QuotationType = QuotationType.DirectQuotation
					};

					// Create a linked resource to the attachment
					var attachmentFile = reference.Locations.FirstOrDefault(loc =>
						loc.Address != null &&
						(loc.Address.LinkedResourceType == LinkedResourceType.AttachmentFile ||
						 loc.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri ||
						 loc.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri));

					if (attachmentFile != null)
					{
						knowledgeItem.Address = attachmentFile.Address;
					}

					// Set annotation text based on type
					if (!string.IsNullOrEmpty(zoteroAnnotation.Data.AnnotationText))
					{
						// Highlighted text wins over the comment. An annotation with neither gets
						// no text.
						knowledgeItem.Text = zoteroAnnotation.Data.AnnotationText;
					}
					else if (!string.IsNullOrEmpty(zoteroAnnotation.Data.AnnotationComment))
					{
						knowledgeItem.Text = zoteroAnnotation.Data.AnnotationComment;
					}

					// Set page information
					if (!string.IsNullOrEmpty(zoteroAnnotation.Data.AnnotationPageLabel))
					{
						try
						{
							knowledgeItem.PageRange = PageRange.Empty.Update(zoteroAnnotation.Data.AnnotationPageLabel);
						}
						catch (ArgumentOutOfRangeException ex)
						{
							// Log invalid page range and continue without page range
							Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
								new ("AnnotationPageLabel", zoteroAnnotation.Data.AnnotationPageLabel),
								new ("AnnotationKey", zoteroAnnotation.Key ?? "unknown"));
						}
					}

					// Add page information to the core statement if not already set there
					if (!string.IsNullOrEmpty(zoteroAnnotation.Data.AnnotationPageLabel))
					{
						var pageInfo = string.Format(ZenlaNia.Resources.Strings.ZoteroImportAnnotationPageInfo, zoteroAnnotation.Data.AnnotationPageLabel);
						if (!string.IsNullOrEmpty(zoteroAnnotation.Data.AnnotationComment))
						{
							knowledgeItem.Text = $"{pageInfo}\n\n{knowledgeItem.Text}";
						}
						else if (!string.IsNullOrEmpty(knowledgeItem.Text))
						{
							knowledgeItem.Text = $"{pageInfo}\n\n{knowledgeItem.Text}";
						}
					}

					// Process tags
					if (zoteroAnnotation.Data.Tags != null && zoteroAnnotation.Data.Tags.Any())
					{
						foreach (var tag in zoteroAnnotation.Data.Tags)
						{
							if (!string.IsNullOrWhiteSpace(tag.Tag))
							{
								var keyword = GetOrCreateKeyword(tag.Tag);
								// The Contains check keeps a tag shared by several annotations
								// from being added to the reference twice.
								if (!reference.Keywords.Contains(keyword))
								{
									reference.Keywords.Add(keyword);
								}
							}
						}
					}

					// Add the KnowledgeItem to the reference
					reference.Quotations.Add(knowledgeItem);

					// Track an informational event for successful annotation import
					Telemetry.TrackTrace("Annotation imported successfully",
						SeverityLevel.Verbose,
						("AnnotationKey", zoteroAnnotation.Key ?? "unknown"),
						("HasText", (!string.IsNullOrEmpty(knowledgeItem.Text)).ToString()),
						("LinkedToAttachment", (knowledgeItem.Address != null).ToString()));
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
						new ("AnnotationKey", zoteroAnnotation.Key ?? "unknown"));
				}
			}

			// Finalization: no-op
			await Task.CompletedTask;
		}

		private void BuildCollectionMap(List<ZoteroCollectionDto> collections)
		{
			if (collections == null || !collections.Any())
				return;

			// Create all collections
			foreach (var zoteroCollection in collections)
			{
				if (zoteroCollection?.Data == null) continue;
				var category = new Category(Project, zoteroCollection.Data.Name);
				ProjectCategories.Add(category);
				// A duplicate collection key overwrites the earlier entry. The earlier category
				// stays in ProjectCategories.
				_collectionMap[zoteroCollection.Data.Key] = category;
			}

			// Set up hierarchical relationships
			foreach (var zoteroCollection in collections)
			{
				if (zoteroCollection?.Data == null || string.IsNullOrEmpty(zoteroCollection.Data.ParentCollection))
					continue;

				if (_collectionMap.TryGetValue(zoteroCollection.Data.ParentCollection, out var parentCategory) &&
					_collectionMap.TryGetValue(zoteroCollection.Data.Key, out var childCategory))
				{
					// Ensure the child is not TopLevel before nesting
					if (ProjectCategories.Contains(childCategory))
						ProjectCategories.Remove(childCategory);

					parentCategory.Categories.Add(childCategory);
				}
			}
		}

		private Periodical GetOrCreatePeriodical(string name, string issn)
		{
			if (string.IsNullOrWhiteSpace(name))
				return null;

			// Check if periodical already exists
			var existingPeriodical = Project.Periodicals.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
			if (existingPeriodical != null)
				return existingPeriodical;

			var importedPeriodical = References.Select(r => r.Periodical).FirstOrDefault(p => p != null && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
			if (importedPeriodical != null)
				return importedPeriodical;

			// Create new periodical
			var periodical = new Periodical(Project, name);
			if (!string.IsNullOrEmpty(issn))
			{
				periodical.Issn = issn;
			}

			return periodical;
		}

		private Keyword GetOrCreateKeyword(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
				return null;

			// Check if keyword already exists (compare case-insensitively)
			var existing = ProjectKeywords.FirstOrDefault(k => string.Equals(k.Name, name, StringComparison.OrdinalIgnoreCase));
			if (existing != null)
				return existing;

			// Create new keyword
			var keyword = new Keyword(Project, name);
			ProjectKeywords.Add(keyword);

			return keyword;
		}

		private async Task DownloadAttachmentsAsync(Reference reference, string itemKey, CancellationToken cancellationToken)
		{
			try
			{
				// Get attachment children for this item
				using var httpClient = new HttpClient();
				// Each item gets its own client with a 30-second timeout. A non-success response
				// silently yields no attachments or child notes.
				var url = $"https://api.zotero.org/users/{_userId}/items/{itemKey}/children?format=json";

				httpClient.DefaultRequestHeaders.Add("Zotero-API-Key", _apiKey);
				httpClient.DefaultRequestHeaders.Add("Zotero-API-Version", "3");
				httpClient.Timeout = TimeSpan.FromSeconds(30);

				var response = await httpClient.GetAsync(url, cancellationToken);
				if (response.IsSuccessStatusCode)
				{
					var jsonString = await response.Content.ReadAsStringAsync();
					var children = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ZoteroItemResponseDto>>(jsonString);

					if (children != null && children.Any())
					{
						// Split children into attachments and notes
						var attachments = children.Where(c => c.Data?.ItemType == "attachment").ToList();
						var notes = children.Where(c => c.Data?.ItemType == "note").ToList();

						// Process notes as knowledge items
						foreach (var note in notes)
						{
							try
							{
								KnowledgeItem knowledgeItem = new KnowledgeItem(reference)
								{
									QuotationType = QuotationType.Comment
								};

								// Retrieve note content from 'note' field
								if (!string.IsNullOrEmpty(note.Data?.Note))
								{
									var noteHtml = await ProcessNoteHtmlAsync(note.Data.Note, cancellationToken);

									// Sanitize and convert HTML to RTF or HTML so rich formatting can be preserved
									var sanitizedHtml = SanitizeZoteroHtml(ConvertLinksToVisibleUrls(noteHtml));
									try
									{
										var rtf = RtfUtility.DocumentToRtf(RtfUtility.HtmlToDocument(sanitizedHtml));
										if (!string.IsNullOrEmpty(rtf))
										{
											knowledgeItem.TextRtf = rtf;
										}
										else
										{
											knowledgeItem.TextHtml = sanitizedHtml;
										}
									}
									catch (Exception ex)
									{
										// If conversion fails, store sanitized HTML so the content isn't lost
										knowledgeItem.TextHtml = sanitizedHtml;
										Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
											new ("ConversionError", "HTML to RTF conversion failed for note"),
											new ("NoteKey", note?.Key ?? "unknown"),
											new ("HtmlLength", sanitizedHtml?.Length.ToString() ?? "0"));
									}
								}

								// Only add knowledge item if it has content (RTF, HTML, or Text)
								if (!string.IsNullOrWhiteSpace(knowledgeItem.TextRtf) ||
									!string.IsNullOrWhiteSpace(knowledgeItem.TextHtml) ||
									!string.IsNullOrWhiteSpace(knowledgeItem.Text))
								{
									reference.Quotations.Add(knowledgeItem);

									// Process any large images that were extracted from this note
									await AddLargeImagesAsKnowledgeItemsAsync(reference);
								}
							}
							catch (Exception ex)
							{
								Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled);
							}
						}

						// Process attachments
						foreach (var attachment in attachments)
						{
							if (cancellationToken.IsCancellationRequested)
								break;

							if (!_downloadAttachments)
							{
								_attachmentToReferenceMap[attachment.Key] = reference;
								continue;
							}

							var linkMode = attachment.Data?.LinkMode?.ToLowerInvariant();
							var sourceContentType = attachment.Data?.ContentType?.ToLowerInvariant();

							// A linked_url attachment with a blank URL falls through to the
							// content-type check below.
							if (linkMode == "linked_url")
							{
								// Handle linked URL attachments by adding them as actual links
								if (!string.IsNullOrWhiteSpace(attachment.Data?.Url))
								{
									try
									{
										// Add as an actual link in the Locations collection
										var linkedUrlLocation = new Location(reference, LocationType.ElectronicAddress, attachment.Data.Url, "");
										if (!string.IsNullOrWhiteSpace(attachment.Data?.Title))
										{
											linkedUrlLocation.Notes = attachment.Data.Title;
										}

										// Add the linked URL to the reference's Locations
										reference.Locations.Add(linkedUrlLocation);

										Telemetry.TrackTrace("Linked URL added to reference", SeverityLevel.Verbose,
											new ("AttachmentKey", attachment.Key),
											new ("URL", attachment.Data.Url));
									}
									catch (Exception ex)
									{
										Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
											new ("InvalidUrl", attachment.Data?.Url ?? "unknown"));
									}

									// Continue processing other attachments
									continue;
								}
							}

							// A null content type becomes empty, which is never a key in the
							// table, so such attachments are skipped.
							var normalizedContentType = sourceContentType ?? string.Empty;

							var isSupportedContentType = _supportedAttachmentContentTypes.TryGetValue(normalizedContentType, out var attachmentTypeInfo);
							var targetFileExtension = isSupportedContentType ? attachmentTypeInfo.FileExtension : null;
							var fileType = isSupportedContentType ? attachmentTypeInfo.AttachmentType : null;

							if (!isSupportedContentType)
							{
								continue;
							}


							// Download attachment content
							var attachmentData = await ZoteroApiClient.DownloadAttachmentAsync(_userId, attachment.Key, _apiKey, cancellationToken);
							if (attachmentData != null && attachmentData.Length > 0)
							{
								var originalFileName = attachment.Data?.Filename;
								string fileName;
								if (!string.IsNullOrWhiteSpace(originalFileName))
								{
									try
									{
										var invalidChars = Path.GetInvalidFileNameChars();
										// Invalid characters act as separators, and empty pieces
										// are dropped. For example, "a:b?.pdf" becomes "a_b_.pdf".
										var parts = originalFileName.Split(invalidChars, StringSplitOptions.RemoveEmptyEntries);
										fileName = string.Join("_", parts);
										if (string.IsNullOrWhiteSpace(fileName))
										{
											fileName = $"Zotero_{attachment.Key}{targetFileExtension}";
										}
										else if (!fileName.EndsWith(targetFileExtension, StringComparison.OrdinalIgnoreCase))
										{
											fileName = $"{fileName}{targetFileExtension}";
										}
									}
									catch (Exception ex)
									{
										Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
											new ("OriginalFileName", originalFileName));
										fileName = $"Zotero_{attachment.Key}{targetFileExtension}";
									}
								}
								else
								{
									// Unnamed attachments get a GUID so that several of them from
									// one item never collide in the temp directory.
									fileName = $"Zotero_{attachment.Key}_{Guid.NewGuid()}{targetFileExtension}";
								}

								var attachmentDirectory = Path.Combine(GetTempDirectory(), attachment.Key);
								Directory.CreateDirectory(attachmentDirectory);
								var tempPath = Path.Combine(attachmentDirectory, fileName);

								File.WriteAllBytes(tempPath, attachmentData);

								// Add as location to reference
								reference.Locations.Add(tempPath, AttachmentAction.Copy, AttachmentNaming.Auto);

								// Track mapping from Zotero attachment key to Citavi reference for annotation linking
								_attachmentToReferenceMap[attachment.Key] = reference;

								Telemetry.TrackTrace($"{fileType} attachment added to reference",
									SeverityLevel.Verbose,
									("AttachmentKey", attachment.Key),
									("Bytes", attachmentData.Length.ToString()),
									("FileType", $"{fileType} ({sourceContentType ?? "unknown"})"));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure here is logged per item, and the reference is still returned without
				// its attachments.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
					new ("ItemKey", itemKey));
			}
		}

		private async Task AddLargeImagesAsKnowledgeItemsAsync(Reference reference)
		{
			if (_largeImagesFromNotes == null || _largeImagesFromNotes.Count == 0)
				return;

			var imageIndex = 0;
			foreach (var (imageBytes, contentType, attachmentKey) in _largeImagesFromNotes)
			{
				imageIndex++;

				try
				{
					// Save image to temporary file
					var fileExtension = ZenlaNia.Drawing.ImageUtility.GetFileExtensionFromContentType(contentType);

					KnowledgeItem imageKnowledgeItem = new KnowledgeItem(Project, reference, KnowledgeItemType.File, QuotationType.None, Metadata.ReferencePropertyId.None)
					{
						CoreStatement = string.Format("{0} #{1}", ZenlaNia.Resources.Strings.ZoteroImportImageFromNote, imageIndex),
					};

					// Create temporary file
					var tempFileName = $"Zotero_Image_{attachmentKey}_{Guid.NewGuid()}{fileExtension}";

					var tempPath = Path.Combine(GetTempDirectory(), tempFileName);

					File.WriteAllBytes(tempPath, imageBytes);

					// Add as KnowledgeItem with linked resource
					imageKnowledgeItem.Address = new LinkedResource(tempPath, AttachmentAction.Copy, AttachmentNaming.Keep);
					if (reference == null)
						ProjectThoughts.Add(imageKnowledgeItem);
					else
						reference.Quotations.Add(imageKnowledgeItem);
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
						new ("AttachmentKey", attachmentKey));
				}
			}

			// Clear the list after processing
			_largeImagesFromNotes.Clear();

			await Task.CompletedTask;
		}

		/// <summary>
		/// Processes note HTML content and resolves Zotero attachment references to embedded images.
		/// Zotero notes may contain img tags with data-attachment-key attributes that reference attachments.
		/// These are resolved by downloading the attachment and embedding it as base64 data URI.
		/// </summary>
		private async Task<string> ProcessNoteHtmlAsync(string noteHtml, CancellationToken cancellationToken)
		{
			if (string.IsNullOrEmpty(noteHtml))
				return noteHtml;

			var processedHtml = noteHtml;

			try
			{
				// Look for <img> tags with data-attachment-key attribute
				// Pattern matches: <img ... data-attachment-key="KEY" ...>
				var imgPattern = @"<img\s[^>]*data-attachment-key\s*=\s*[""']([^""']+)[""'][^>]*>";
				var regex = new Regex(imgPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
				var matches = regex.Matches(noteHtml);

				if (matches.Count == 0)
					return processedHtml;


				foreach (Match match in matches)
				{
					if (cancellationToken.IsCancellationRequested)
						break;

					var fullImgTag = match.Value;
					var attachmentKey = match.Groups[1].Value;

					try
					{
						// Download the attachment
						var imageBytes = await ZoteroApiClient.DownloadAttachmentAsync(_userId, attachmentKey, _apiKey, cancellationToken);

						if (imageBytes == null || imageBytes.Length == 0)
							continue;


						// Detect actual image format
						var detectedContentType = DetectImageContentType(imageBytes);

						var finalImageBytes = imageBytes;

						// Images over 20,000 bytes are compressed first. If compression returns
						// null or a result still over the limit, the original bytes go to
						// _largeImagesFromNotes and the tag is replaced by a placeholder. For
						// example, a 35,000-byte image compressed to 18,000 bytes is embedded, but
						// one compressed to 24,000 bytes is queued as "#1".
						if (imageBytes.Length > 20000)
						{
							// Image exceeds 20KB, try to compress it
							var compressedBytes = ZenlaNia.Drawing.ImageUtility.CompressImageWithJpegQuality(imageBytes, 20000);

							if (compressedBytes != null && compressedBytes.Length <= 20000)
							{
								finalImageBytes = compressedBytes;
							}
							else
							{
								// Compression failed or result is still too large, store in temporary list
								if (_largeImagesFromNotes == null)
									_largeImagesFromNotes = new List<(byte[] ImageBytes, string ContentType, string AttachmentKey)>();
								_largeImagesFromNotes.Add((imageBytes, detectedContentType, attachmentKey));

								// The placeholder number is the list count after adding, so it
								// matches the "#n" that AddLargeImagesAsKnowledgeItemsAsync gives
								// the same image, as long as the list was empty when this note
								// started.
								var imagePlaceholder = $"[{ZenlaNia.Resources.Strings.ZoteroImportImageSavedSeparately} #{_largeImagesFromNotes.Count}]";
								processedHtml = processedHtml.Replace(fullImgTag, $"<em>{imagePlaceholder}</em>");
								continue;
							}
						}

						// Image is within limits, embed it in base64 format
						detectedContentType = DetectImageContentType(finalImageBytes);
						var base64 = Convert.ToBase64String(finalImageBytes);
						var dataUri = $"data:{detectedContentType};base64,{base64}";

						// Replace the src attribute with the data URI
						var srcPattern = @"\ssrc\s*=\s*[""'][^""']*[""']";
						var srcRegex = new Regex(srcPattern, RegexOptions.IgnoreCase);

						string newImgTag;
						// An existing src attribute is overwritten with the data URI. Otherwise
						// one is inserted right after "<img".
						if (srcRegex.IsMatch(fullImgTag))
						{
							newImgTag = srcRegex.Replace(fullImgTag, $@" src=""{dataUri}""");
						}
						else
						{
							// If no src attribute exists, add it after the opening <img tag
							newImgTag = fullImgTag.Replace("<img ", $@"<img src=""{dataUri}"" ");
							if (newImgTag == fullImgTag)
							{
								// Handle other cases like <img> or <img/>
								newImgTag = Regex.Replace(fullImgTag, @"<img", $@"<img src=""{dataUri}"" ", RegexOptions.IgnoreCase);
							}
						}

						// String.Replace swaps every identical occurrence of the tag. If the same
						// tag appears twice, it is rewritten on the first match and later matches
						// find nothing to replace.
						processedHtml = processedHtml.Replace(fullImgTag, newImgTag);
					}
					catch (Exception ex)
					{
						Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
							new ("AttachmentKey", attachmentKey),
							new ("ErrorProcessingImage", ex.Message));
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
					new ("ErrorProcessingNoteHtml", ex.Message));
				// If the whole pass fails, the untouched input is returned, so the note keeps its
				// original markup.
				return noteHtml;
			}

			return processedHtml;
		}

		/// <summary>
		/// Detects the image content type by examining the binary image data signature.
		/// </summary>
		private static string DetectImageContentType(byte[] imageBytes)
		{
			// Inputs shorter than 4 bytes, and any unrecognised signature, default to PNG. The
			// WEBP check needs at least 12 bytes.
			if (imageBytes == null || imageBytes.Length < 4)
				return ContentTypePng;

			// PNG signature: 89 50 4E 47
			if (imageBytes[0] == 0x89 && imageBytes[1] == 0x50 && imageBytes[2] == 0x4E && imageBytes[3] == 0x47)
				return ContentTypePng;

			// JPEG signature: FF D8 FF
			if (imageBytes[0] == 0xFF && imageBytes[1] == 0xD8 && imageBytes[2] == 0xFF)
				return "image/jpeg";

			// GIF87a or GIF89a: 47 49 46 38
			if (imageBytes[0] == 0x47 && imageBytes[1] == 0x49 && imageBytes[2] == 0x46 && imageBytes[3] == 0x38)
				return "image/gif";

			// BMP: 42 4D
			if (imageBytes[0] == 0x42 && imageBytes[1] == 0x4D)
				return "image/bmp";

			// WEBP signature: RIFF + WEBP
			if (imageBytes.Length > 11 &&
				imageBytes[0] == 0x52 && imageBytes[1] == 0x49 && imageBytes[2] == 0x46 && imageBytes[3] == 0x46 &&
				imageBytes[8] == 0x57 && imageBytes[9] == 0x45 && imageBytes[10] == 0x42 && imageBytes[11] == 0x50)
				return "image/webp";

			// TIFF: 49 49 2A 00 or 4D 4D 00 2A
			if ((imageBytes[0] == 0x49 && imageBytes[1] == 0x49 && imageBytes[2] == 0x2A && imageBytes[3] == 0x00) ||
				(imageBytes[0] == 0x4D && imageBytes[1] == 0x4D && imageBytes[2] == 0x00 && imageBytes[3] == 0x2A))
				return "image/tiff";

			// Default to PNG if format is unknown
			return ContentTypePng;
		}

		/// <summary>
		/// Sanitizes Zotero note HTML to prevent corrupted RTF conversion by removing problematic attributes,
		/// handling unsupported CSS, and normalizing structure so the HTML to RTF conversion produces valid RTF output.
		/// </summary>
		private static string SanitizeZoteroHtml(string html)
		{
			if (string.IsNullOrEmpty(html))
				return html;

			var sanitized = html;

			// Remove or simplify Zotero-specific div attributes that might cause issues
			sanitized = Regex.Replace(sanitized, @"<div\s+data-schema-version\s*=\s*[""'][^""']*[""']\s*>",
				"", RegexOptions.IgnoreCase);
			// Only a closing div at the very end is removed, which pairs with the
			// data-schema-version wrapper removed above.
			sanitized = Regex.Replace(sanitized, @"</div>\s*$", "", RegexOptions.IgnoreCase);

			// Remove data attributes that aren't needed for RTF conversion,
			// except those starting with data-image or data-application
			sanitized = Regex.Replace(sanitized, @"\s+data-(?!image)(?!application)[a-z-]+\s*=\s*[""'][^""']*[""']",
				"", RegexOptions.IgnoreCase);

			// Convert CSS functions that aren't supported in RTF (RGBA → RGB)
			sanitized = Regex.Replace(sanitized, @"rgba\s*\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*,\s*\d*\.?\d+\s*\)",
				"rgb($1, $2, $3)", RegexOptions.IgnoreCase);

			// Remove problematic rel and target attributes that might confuse the conversion process
			sanitized = Regex.Replace(sanitized, @"\s+rel\s*=\s*[""'][^""']*[""']", "", RegexOptions.IgnoreCase);
			sanitized = Regex.Replace(sanitized, @"\s+target\s*=\s*[""'][^""']*[""']", "", RegexOptions.IgnoreCase);

			// Fix self-closing tags that might not be properly recognized
			sanitized = Regex.Replace(sanitized, @"<(img|br|hr)([^>]*?)(?<!/)>", "<$1$2 />", RegexOptions.IgnoreCase);

			// Ensure proper document structure if it's just content fragments
			if (!sanitized.TrimStart().StartsWith("<html", StringComparison.OrdinalIgnoreCase) &&
				!sanitized.TrimStart().StartsWith("<!DOCTYPE", StringComparison.OrdinalIgnoreCase))
			{
				// This is likely a content fragment, wrap it properly
				sanitized = "<html><body>" + sanitized + "</body></html>";
			}

			return sanitized;
		}

		/// <summary>
		/// Converts Zotero hyperlink tags into visible URLs so that link targets
		/// are preserved after conversion to RTF. Links become "Text (URL)" or
		/// just the URL when no title text is available.
		/// </summary>
		private static string ConvertLinksToVisibleUrls(string html)
		{
			if (string.IsNullOrEmpty(html))
				return html;

			// Only anchors whose content is plain text match. Anchors with nested markup are left
			// unchanged.
			var pattern = @"<a\s+[^>]*href\s*=\s*[""']([^""']+)[""'][^>]*>([^<]*)</a>";

			var regex = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

			return regex.Replace(html, match =>
			{
				var url = match.Groups[1].Value.Trim();
				var linkText = match.Groups[2].Value.Trim();

				// For example, <a href="x">Doc</a> becomes "Doc (x)", while an empty text or text
				// equal to the URL leaves just "x".
				if (string.IsNullOrWhiteSpace(linkText) || string.Equals(linkText, url, StringComparison.OrdinalIgnoreCase))
				{
					return url;
				}

				return $"{linkText} ({url})";
			});
		}

		private async Task ProcessNotesAsync(CancellationToken cancellationToken)
		{
			if (_notes == null || !_notes.Any())
				return;

			foreach (var zoteroNote in _notes)
			{
				if (cancellationToken.IsCancellationRequested)
					break;

				try
				{
					var noteData = zoteroNote?.Data;
					// Notes without a parent become thoughts of the project; notes whose parent was
					// not converted are skipped.
					if (noteData == null)
						continue;

					// Get the parent Reference from our mapping
					Reference reference = null;
					if (!string.IsNullOrEmpty(noteData.ParentItem) && !_referenceMap.TryGetValue(noteData.ParentItem, out reference))
						continue;

					// Create a knowledge item from the note; a thought takes no quotation type
					KnowledgeItem knowledgeItem = reference == null ? new KnowledgeItem(Project) : new KnowledgeItem(reference)
					{
						QuotationType = QuotationType.Comment
					};

					// Process the note HTML (resolve embedded images)
					// Retrieve the note content from the 'note' field within data
					if (!string.IsNullOrEmpty(noteData.Note))
					{
						var noteHtml = await ProcessNoteHtmlAsync(noteData.Note, cancellationToken);

						// Sanitize and convert HTML to RTF or HTML so rich formatting can be preserved
						var sanitizedHtml = SanitizeZoteroHtml(ConvertLinksToVisibleUrls(noteHtml));
						try
						{
							var rtf = RtfUtility.DocumentToRtf(RtfUtility.HtmlToDocument(sanitizedHtml));
							if (!string.IsNullOrEmpty(rtf))
							{
								knowledgeItem.TextRtf = rtf;
							}
							else
							{
								knowledgeItem.TextHtml = sanitizedHtml;
							}
						}
						catch (Exception ex)
						{
							// If conversion fails, store sanitized HTML so the content isn't lost
							knowledgeItem.TextHtml = sanitizedHtml;
							Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
								new ("ConversionError", "HTML to RTF conversion failed for annotation"),
								new ("NoteKey", zoteroNote?.Key ?? "unknown"),
								new ("HtmlLength", sanitizedHtml?.Length.ToString() ?? "0"));
						}
					}

					// Only add knowledge item if it has content (RTF, HTML, or Text)
					if (!string.IsNullOrWhiteSpace(knowledgeItem.TextRtf) ||
						!string.IsNullOrWhiteSpace(knowledgeItem.TextHtml) ||
						!string.IsNullOrWhiteSpace(knowledgeItem.Text))
					{
						// Add the knowledge item to the reference, or as a thought
						if (reference == null)
							ProjectThoughts.Add(knowledgeItem);
						else
							reference.Quotations.Add(knowledgeItem);

						// Process any large images that were extracted from this note
						// This ensures images referenced in notes with 'data-attachment-key' attributes
						// are fetched via ZoteroApiClient.DownloadAttachmentAsync() and converted to KnowledgeItems
						await AddLargeImagesAsKnowledgeItemsAsync(reference);
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Unhandled,
						new ("NoteKey", zoteroNote.Key ?? "unknown"));
				}
			}
		}
	}
}
