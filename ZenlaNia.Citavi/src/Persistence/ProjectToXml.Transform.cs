/*
 * Prepares project entities for XML export. It decides for each entity whether it belongs in the
 * output. For locations, knowledge items and reference covers it rewrites linked-file fields: the
 * local file is copied into the export directory with metadata, and the field is replaced by a
 * serialized remote-attachment resource. RequiresTransformation picks the tables whose rows need
 * this. Transform then sends each entity to the matching type-specific method, which returns only
 * the fields to override, or null. IsEntityToBeSaved filters entities against the collected sets
 * that ResetCollections clears.
 */
using System.Threading.Tasks;
using HeyRed.Mime;
using ZenlaNia;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Logging;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml;

namespace ZenlaNia.Citavi.Persistence
{
	public partial class ProjectToXml
	{
		#region Nested Types

		private partial class ReferenceHasParentComparer : IComparer<Reference>
		{
			#region Fields

			/// <summary>
			/// Holds a single shared comparer instance. The constructor is private, so any instance
			/// can only be created from inside this nested class.
			/// </summary>
			private static ReferenceHasParentComparer _default;

			#endregion Fields
			#region Private Constructors

			/// <summary>
			/// Private so that outside code cannot create further comparers.
			/// </summary>
			private ReferenceHasParentComparer()
			{
			}

			#endregion Private Constructors
		}

		#endregion Nested Types
		#region Methods

		/// <summary>
		/// Yields the fixed, ordered set of reference columns used for the Citavi5 compatibility
		/// layout. Identifier and foreign keys come first, then the created and modified audit
		/// fields, then the content fields. Callers iterating this list get columns in exactly this
		/// order, so inserting or moving an entry changes the column order of that layout.
		/// </summary>
		private static IEnumerable<ReferenceTableFieldDescriptor> GetC5ReferenceTableFieldDescriptors()
		{
			yield return ReferenceTableFieldDescriptor.ID;
			yield return ReferenceTableFieldDescriptor.PeriodicalID;
			yield return ReferenceTableFieldDescriptor.SeriesTitleID;
			yield return ReferenceTableFieldDescriptor.CreatedBy;
			yield return ReferenceTableFieldDescriptor.CreatedOn;
			yield return ReferenceTableFieldDescriptor.ModifiedBy;
			yield return ReferenceTableFieldDescriptor.ModifiedOn;
			yield return ReferenceTableFieldDescriptor.AbstractSourceTextFormat;
			yield return ReferenceTableFieldDescriptor.Abstract;
			yield return ReferenceTableFieldDescriptor.AbstractFormatted;
			yield return ReferenceTableFieldDescriptor.AccessDate;
			yield return ReferenceTableFieldDescriptor.Additions;
			yield return ReferenceTableFieldDescriptor.BibTeXKey;
			yield return ReferenceTableFieldDescriptor.CitationKey;
			yield return ReferenceTableFieldDescriptor.CitationKeyUpdateType;
			yield return ReferenceTableFieldDescriptor.CoverPath;
			yield return ReferenceTableFieldDescriptor.CustomField1;
			yield return ReferenceTableFieldDescriptor.CustomField2;
			yield return ReferenceTableFieldDescriptor.CustomField3;
			yield return ReferenceTableFieldDescriptor.CustomField4;
			yield return ReferenceTableFieldDescriptor.CustomField5;
			yield return ReferenceTableFieldDescriptor.CustomField6;
			yield return ReferenceTableFieldDescriptor.CustomField7;
			yield return ReferenceTableFieldDescriptor.CustomField8;
			yield return ReferenceTableFieldDescriptor.CustomField9;
			yield return ReferenceTableFieldDescriptor.Date;
			yield return ReferenceTableFieldDescriptor.Date2;
			yield return ReferenceTableFieldDescriptor.DateForSorting;
			yield return ReferenceTableFieldDescriptor.DOI;
			yield return ReferenceTableFieldDescriptor.Edition;
			yield return ReferenceTableFieldDescriptor.EvaluationSourceTextFormat;
			yield return ReferenceTableFieldDescriptor.Evaluation;
			yield return ReferenceTableFieldDescriptor.EvaluationFormatted;
			yield return ReferenceTableFieldDescriptor.HasLabel1;
			yield return ReferenceTableFieldDescriptor.HasLabel2;
			yield return ReferenceTableFieldDescriptor.ISBN;
			yield return ReferenceTableFieldDescriptor.Language;
			yield return ReferenceTableFieldDescriptor.LanguageCode;
			yield return ReferenceTableFieldDescriptor.Notes;
			yield return ReferenceTableFieldDescriptor.Number;
			yield return ReferenceTableFieldDescriptor.NumberOfVolumes;
			yield return ReferenceTableFieldDescriptor.OnlineAddress;
			yield return ReferenceTableFieldDescriptor.OriginalCheckedBy;
			yield return ReferenceTableFieldDescriptor.OriginalPublication;
			yield return ReferenceTableFieldDescriptor.PageCount;
			yield return ReferenceTableFieldDescriptor.PageRange;
			yield return ReferenceTableFieldDescriptor.PageRangeNumber;
			yield return ReferenceTableFieldDescriptor.PageRangeNumeralSystem;
			yield return ReferenceTableFieldDescriptor.ParallelTitle;
			yield return ReferenceTableFieldDescriptor.PlaceOfPublication;
			yield return ReferenceTableFieldDescriptor.Price;
			yield return ReferenceTableFieldDescriptor.PubMedID;
			yield return ReferenceTableFieldDescriptor.Rating;
			yield return ReferenceTableFieldDescriptor.ReferenceType;
			yield return ReferenceTableFieldDescriptor.ReservedData;
			yield return ReferenceTableFieldDescriptor.ShortTitle;
			yield return ReferenceTableFieldDescriptor.ShortTitleUpdateType;
			yield return ReferenceTableFieldDescriptor.SourceOfBibliographicInformation;
			yield return ReferenceTableFieldDescriptor.SpecificField1;
			yield return ReferenceTableFieldDescriptor.SpecificField2;
			yield return ReferenceTableFieldDescriptor.SpecificField3;
			yield return ReferenceTableFieldDescriptor.SpecificField4;
			yield return ReferenceTableFieldDescriptor.SpecificField5;
			yield return ReferenceTableFieldDescriptor.SpecificField6;
			yield return ReferenceTableFieldDescriptor.SpecificField7;
			yield return ReferenceTableFieldDescriptor.StorageMedium;
			yield return ReferenceTableFieldDescriptor.Subtitle;
			yield return ReferenceTableFieldDescriptor.SubtitleTagged;
			yield return ReferenceTableFieldDescriptor.TableOfContentsSourceTextFormat;
			yield return ReferenceTableFieldDescriptor.TableOfContents;
			yield return ReferenceTableFieldDescriptor.TableOfContentsFormatted;
			yield return ReferenceTableFieldDescriptor.TextLinks;
			yield return ReferenceTableFieldDescriptor.Title;
			yield return ReferenceTableFieldDescriptor.TitleTagged;
			yield return ReferenceTableFieldDescriptor.TitleInOtherLanguages;
			yield return ReferenceTableFieldDescriptor.TitleSupplement;
			yield return ReferenceTableFieldDescriptor.TitleSupplementTagged;
			yield return ReferenceTableFieldDescriptor.TranslatedTitle;
			yield return ReferenceTableFieldDescriptor.UniformTitle;
			yield return ReferenceTableFieldDescriptor.Volume;
			yield return ReferenceTableFieldDescriptor.Year;
			yield break;
		}

		/// <summary>
		/// Yields the ordered task item columns for the Citavi5 layout in the same pattern: the id,
		/// the owning reference id, the audit fields, then the task fields.
		/// </summary>
		private static IEnumerable<TaskItemTableFieldDescriptor> GetC5TableFieldDescriptors()
		{
			yield return TaskItemTableFieldDescriptor.ID;
			yield return TaskItemTableFieldDescriptor.ReferenceID;
			yield return TaskItemTableFieldDescriptor.CreatedBy;
			yield return TaskItemTableFieldDescriptor.CreatedOn;
			yield return TaskItemTableFieldDescriptor.ModifiedBy;
			yield return TaskItemTableFieldDescriptor.ModifiedOn;
			yield return TaskItemTableFieldDescriptor.AnnotationId;
			yield return TaskItemTableFieldDescriptor.DueDate;
			yield return TaskItemTableFieldDescriptor.Importance;
			yield return TaskItemTableFieldDescriptor.Name;
			yield return TaskItemTableFieldDescriptor.NameId;
			yield return TaskItemTableFieldDescriptor.Notes;
			yield return TaskItemTableFieldDescriptor.ReservedData;
			yield return TaskItemTableFieldDescriptor.State;
			yield break;
		}

		/// <summary>
		/// Returns a new settings object on each call, so a caller can change it without affecting
		/// others. Output is indented and UTF-8 encoded.
		/// </summary>
		internal static XmlWriterSettings GetXmlWriterSettings()
		{
			var xmlWriterSettings = new XmlWriterSettings
			{
				Indent = true,
				Encoding = Encoding.UTF8,
				NewLineHandling = NewLineHandling.Entitize
			};
			return xmlWriterSettings;
		}

		private static bool MatchesLinkedResourceStatus(LinkedResource linkedResource)
		{
			// True for a null or empty resource, or one whose status equals Attached exactly. This
			// is an equality test, not a flag test. An error resource written below with Attached
			// | Error therefore yields false.
			return LinkedResource.IsNullOrEmpty(linkedResource) || linkedResource.LinkedResourceStatus == LinkedResourceStatus.Attached;
		}

		/// <summary>
		/// Decides whether rows of a table pass through Transform before being written. Knowledge
		/// items and locations qualify only when settings request cloud DB XML; null settings give
		/// false. References also qualify under Citavi5 compatibility, even with null settings.
		/// Every other table returns false. The defaults let callers omit settings and assume
		/// Citavi6 compatibility.
		/// </summary>
		private static bool RequiresTransformation(TableDescriptor tableDescriptor, WriteProjectDataToXmlSettings settings = null, ProjectXmlExportCompatibility exportCompatibility = ProjectXmlExportCompatibility.Citavi6)
		{
			switch (tableDescriptor.TableName)
			{
				case TableDescriptorId.KnowledgeItem:
				case TableDescriptorId.Location:
					{
						return settings?.SaveAsCloudDbXml ?? false;
					}
				case TableDescriptorId.Reference:
					{
						return settings?.SaveAsCloudDbXml == true || (exportCompatibility == ProjectXmlExportCompatibility.Citavi5);
					}
			}
			return false;
		}

		/// <summary>
		/// Drops every collected set from a previous export by setting it to null. It does not
		/// empty the existing sets, so code still holding one keeps its old contents.
		/// </summary>
		private void ResetCollections()
		{
			_collectedAnnotationsToBeSaved = null;
			_collectedEntityLinksToBeSaved = null;
			_collectedGroupsToBeSaved = null;
			_collectedImportGroupsToBeSaved = null;
			_collectedKeywordsToBeSaved = null;
			_collectedKnowledgeItemsToBeSaved = null;
			_collectedLibrariesToBeSaved = null;
			_collectedLocationsToBeSaved = null;
			_collectedPeriodicalsToBeSaved = null;
			_collectedPersonsToBeSaved = null;
			_collectedProjectTasksToBeSaved = null;
			_collectedPublishersToBeSaved = null;
			_collectedReferencesToBeSaved = null;
			_collectedSeriesTitlesToBeSaved = null;
			_collectedTaskItemsToBeSaved = null;
			_collectedThoughtsToBeSaved = null;
		}

		/// <summary>
		/// Dispatches on the static type argument, not the runtime type. For example, a Location
		/// passed as Transform&lt;CitaviEntity&gt; matches no branch and returns null. A null
		/// result means the entity has no field overrides.
		/// </summary>
		private Dictionary<ITableFieldDescriptor, object> Transform<T>(T item, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress) where T : CitaviEntity
		{
			if (typeof(T) == typeof(Location))
			{
				return this.TransformLocation(item as Location, cancellationToken, progress);
			}
			if (typeof(T) == typeof(KnowledgeItem))
			{
				return this.TransformKnowledgeItem(item as KnowledgeItem, cancellationToken, progress);
			}
			if (typeof(T) == typeof(Reference))
			{
				return this.TransformReference(item as Reference, cancellationToken, progress);
			}
			return null;
		}

		/// <summary>
		/// Rewrites the Address field of an electronic-address location. Any other location type
		/// returns null and keeps its stored value.
		/// </summary>
		private Dictionary<ITableFieldDescriptor, object> TransformLocation(Location item, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
		{
			if (item.LocationType != LocationType.ElectronicAddress)
			{
				return null;
			}
			var doInclude = false;
			// File URIs are included only when IncludeLinkedFiles is All. Attachment files are
			// included for any setting except None. A remote URI is written back unchanged as its
			// serialized address. Any other link type leaves doInclude false.
			switch (item.Address.LinkedResourceType)
			{
				case LinkedResourceType.AbsoluteFileUri:
				case LinkedResourceType.RelativeFileUri:
					{
						doInclude = this.Settings?.IncludeLinkedFiles == IncludeLinkedFilesType.All;
						break;
					}
				case LinkedResourceType.AttachmentFile:
					{
						doInclude = this.Settings != null && this.Settings.IncludeLinkedFiles != IncludeLinkedFilesType.None;
						break;
					}
				case LinkedResourceType.RemoteUri:
					{
						return new Dictionary<ITableFieldDescriptor, object>(1)
						{
							{ LocationTableFieldDescriptor.Address, Serialization.CitaviJsonConvert.SerializeObject(item.Address) }
						};
					}
			}
			// Capacity is only a sizing hint. In practice the dictionary gets the single Address
			// entry.
			var transformedValues = new Dictionary<ITableFieldDescriptor, object>(2);
			// Resolving may yield null, so every later use of the URI checks for null before
			// reading its path.
			var fileInfoUri = item.Address.Resolve();
			// An excluded file is omitted entirely for ordinary XML (null result). For cloud DB
			// XML it is instead recorded as a failed remote attachment, so the target shows why
			// the file is missing.
			if (!doInclude)
			{
				if (this.Settings.SaveAsCloudDbXml)
				{
					string errorMessage = null;
					// Chooses the most specific message available. First the address's own error,
					// then the URL-decoded file name of the resolved URI, then the URL-decoded
					// original string, and finally the generic unknown-error text.
					if (!string.IsNullOrEmpty(item.Address?.ErrorMessage))
					{
						errorMessage = item.Address.ErrorMessage;
					}
					else if (!(fileInfoUri is null))
					{
						errorMessage = StringUtility.FormatString(Strings.LinkedResourceCopyToCloudFileNotFound, HttpUtility.UrlDecode(Path.GetFileName(fileInfoUri.AbsolutePath)));
					}
					else if (!string.IsNullOrEmpty(item.Address?.OriginalString))
					{
						errorMessage = StringUtility.FormatString(Strings.LinkedResourceCopyToCloudFileNotFound, HttpUtility.UrlDecode(item.Address?.OriginalString));
					}
					else
					{
						errorMessage = Strings.LinkedResource_Error_Unknown;
					}
					// Marks the resource as Attached plus Error. The stored path falls back to the
					// original string when the URI could not be resolved.
					transformedValues[LocationTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfoUri != null ? fileInfoUri.AbsolutePath : item.Address.OriginalString, null, StringUtility.FormatString(Strings.LinkedResourceAttachingError, errorMessage))
					{
						LinkedResourceStatus = LinkedResourceStatus.Attached | LinkedResourceStatus.Error
					});
					return transformedValues;
				}
				return null;
			}
			// A file that was selected for inclusion but does not exist on disk becomes an error
			// resource naming the file, rather than being dropped.
			if (!UriUtility.IsExistingFile(fileInfoUri))
			{
				transformedValues[LocationTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfoUri != null ? fileInfoUri.AbsolutePath : item.Address.OriginalString, null, StringUtility.FormatString(Strings.LinkedResourceAttachingError, StringUtility.FormatString(Strings.LinkedResourceCopyToCloudFileNotFound, HttpUtility.UrlDecode(fileInfoUri != null ? Path.GetFileName(fileInfoUri.AbsolutePath) : item.Address.OriginalString))))
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached | LinkedResourceStatus.Error
				});
				return transformedValues;
			}
			// Cancellation is checked only after the cheap checks and just before the copy.
			// Because it sits outside the try block, the cancellation exception propagates instead
			// of becoming an error resource.
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				var fileInfo = UriUtility.GetFileInfo(fileInfoUri);
				progress.ReportSafe(Path.GetFileName(fileInfo.FullName));
				// The entity id becomes the physical name. This ties the copied blob back to its
				// row independently of the random file name used on disk.
				var physicalName = item.Id.ToString();
				var linkedResourceProperties = new LinkedResourceProperties
				{
					FileName = fileInfo.Name
				};
				var metadata = new Dictionary<string, string>
				{
					{ "ContentDisposition", linkedResourceProperties.ContentDisposition },
					{ "PhysicalName", physicalName }
				};
				// The MIME type is looked up from the file extension. ContentType is added only
				// when the lookup returns a non-empty string; the other two metadata keys are
				// always present.
				var mimeType = MimeTypesMap.GetMimeType(Path.GetExtension(fileInfo.Name));
				if (!string.IsNullOrEmpty(mimeType))
				{
					metadata.Add("ContentType", mimeType);
				}
				// Copies the file under a random name into the export directory without
				// overwriting, then attaches the metadata to the copy.
				fileInfo.CopyTo(Path.Combine(_exportDirectoryInfo.FullName, Path.GetRandomFileName()), false).SetMetadata(metadata);
				// Records the original full path together with the physical name, so the written
				// address still shows where the file came from.
				transformedValues[LocationTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfo.FullName, physicalName)
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached
				});
			}
			catch (Exception ex)
			{
				transformedValues[LocationTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfoUri.AbsolutePath, null, StringUtility.FormatString(Strings.LinkedResourceAttachingError, ex.Message))
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached | LinkedResourceStatus.Error
				});
			}
			return transformedValues;
		}

		/// <summary>
		/// Works like TransformLocation, but only for knowledge items of type File. Remote URIs and
		/// all other link types leave doInclude false here.
		/// </summary>
		private Dictionary<ITableFieldDescriptor, object> TransformKnowledgeItem(KnowledgeItem item, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
		{
			if (item.KnowledgeItemType != KnowledgeItemType.File)
			{
				return null;
			}
			var doInclude = false;
			switch (item.Address.LinkedResourceType)
			{
				case LinkedResourceType.AttachmentFile:
				{
					doInclude = this.Settings != null && this.Settings.IncludeLinkedFiles != IncludeLinkedFilesType.None;
					break;
				}
				case LinkedResourceType.AbsoluteFileUri:
				case LinkedResourceType.RelativeFileUri:
				{
					doInclude = this.Settings?.IncludeLinkedFiles == IncludeLinkedFilesType.All;
					break;
				}
			}
			// Unlike locations, an excluded knowledge item file has no cloud error fallback. The
			// method returns null and the stored address is kept.
			if (!doInclude)
			{
				return null;
			}
			var transformedValues = new Dictionary<ITableFieldDescriptor, object>(2);
			var fileInfoUri = item.Address.Resolve();
			// A missing file is recorded as Attached plus Error, with the file name taken from the
			// resolved URI's path.
			if (!UriUtility.IsExistingFile(fileInfoUri))
			{
				transformedValues[KnowledgeItemTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfoUri.AbsolutePath, null, StringUtility.FormatString(Strings.LinkedResourceAttachingError, StringUtility.FormatString(Strings.LinkedResourceCopyToCloudFileNotFound, Path.GetFileName(fileInfoUri.AbsolutePath))))
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached | LinkedResourceStatus.Error
				});
				return transformedValues;
			}
			// Thrown outside the try block, so cancellation stops the export rather than being
			// recorded as an attaching error.
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				var fileInfo = UriUtility.GetFileInfo(fileInfoUri);
				progress.ReportSafe(Path.GetFileName(fileInfo.FullName));
				var physicalName = item.Id.ToString();
				var linkedResourceProperties = new LinkedResourceProperties
				{
					FileName = fileInfo.Name
				};
				var metadata = new Dictionary<string, string>
				{
					{ "ContentDisposition", linkedResourceProperties.ContentDisposition },
					{ "PhysicalName", physicalName }
				};
				var mimeType = MimeTypesMap.GetMimeType(Path.GetExtension(fileInfo.Name));
				if (!string.IsNullOrEmpty(mimeType))
				{
					metadata.Add("ContentType", mimeType);
				}
				// Same copy scheme as for locations: a random target name, no overwrite, and
				// metadata holding the content disposition, the id-based physical name and, if
				// found, the MIME type.
				fileInfo.CopyTo(Path.Combine(_exportDirectoryInfo.FullName, Path.GetRandomFileName()), false).SetMetadata(metadata);
				transformedValues[KnowledgeItemTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfo.FullName, physicalName)
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached
				});
			}
			catch (Exception ex)
			{
				transformedValues[KnowledgeItemTableFieldDescriptor.Address] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfoUri.AbsolutePath, null, StringUtility.FormatString(Strings.LinkedResourceAttachingError, ex.Message))
				{
					LinkedResourceStatus = LinkedResourceStatus.Attached | LinkedResourceStatus.Error
				});
			}
			return transformedValues;
		}

		/// <summary>
		/// Rewrites a reference's cover image field. It acts only when the cover resource is
		/// non-empty and carries the Attached flag. HasFlag also accepts Attached | Error, unlike
		/// MatchesLinkedResourceStatus.
		/// </summary>
		private Dictionary<ITableFieldDescriptor, object> TransformReference(Reference item, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress)
		{
			if (LinkedResource.IsNullOrEmpty(item._coverPath))
			{
				return null;
			}
			if (!item._coverPath.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
			{
				return null;
			}
			var transformedValues = new Dictionary<ITableFieldDescriptor, object>(1);
			// Citavi5 output has no attachment format, so the cover's plain URI string is written
			// as is and no file is copied.
			if (Compatibility == ProjectXmlExportCompatibility.Citavi5)
			{
				transformedValues[ReferenceTableFieldDescriptor.CoverPath] = item.CoverPath.UriString;
				return transformedValues;
			}
			// Covers are copied for any IncludeLinkedFiles value except None. Null settings skip
			// the transformation.
			if (!(this.Settings != null && this.Settings.IncludeLinkedFiles != IncludeLinkedFilesType.None))
			{
				return null;
			}
			var fileInfoUri = item._coverPath.Resolve();
			// A missing cover file clears the field to null instead of writing an error resource
			// as locations and knowledge items do.
			if (!UriUtility.IsExistingFile(fileInfoUri))
			{
				transformedValues[ReferenceTableFieldDescriptor.CoverPath] = null;
			}
			else
			{
				// Checked before the try block so that cancellation is not swallowed by the catch
				// below.
				cancellationToken.ThrowIfCancellationRequested();
				try
				{
					var fileInfo = UriUtility.GetFileInfo(fileInfoUri);
					progress.ReportSafe(Path.GetFileName(fileInfo.FullName));
					var physicalName = item.Id.ToString();
					var linkedResourceProperties = new LinkedResourceProperties
					{
						FileName = fileInfo.Name
					};
					var metadata = new Dictionary<string, string>
					{
						{ "ContentDisposition", linkedResourceProperties.ContentDisposition },
						{ "PhysicalName", physicalName }
					};
					var mimeType = MimeTypesMap.GetMimeType(Path.GetExtension(fileInfo.Name));
					if (!string.IsNullOrEmpty(mimeType))
					{
						metadata.Add("ContentType", mimeType);
					}
					// The cover is copied into the export directory the same way as other linked
					// files, keyed by the reference id.
					fileInfo.CopyTo(Path.Combine(_exportDirectoryInfo.FullName, Path.GetRandomFileName()), false).SetMetadata(metadata);
					transformedValues[ReferenceTableFieldDescriptor.CoverPath] = Serialization.CitaviJsonConvert.SerializeObject(new LinkedResource(LinkedResourceType.AttachmentRemote, fileInfo.FullName, physicalName)
					{
						LinkedResourceStatus = LinkedResourceStatus.Attached
					});
				}
				catch (Exception)
				{
					// Any copy or metadata failure likewise clears the cover field rather than
					// recording the error.
					transformedValues[ReferenceTableFieldDescriptor.CoverPath] = null;
				}
			}
			return transformedValues;
		}

		/// <summary>
		/// Decides whether an entity is written, using type patterns evaluated top to bottom. The
		/// first matching case wins, so the guarded knowledge item cases must stay above the
		/// unguarded one.
		/// </summary>
		private bool IsEntityToBeSaved(ICitaviEntity entity)
		{
			switch (entity)
			{
				// Annotations, groups and import groups require at least Citavi6 compatibility and
				// membership in their collected set.
				case Annotation annotation:
				{
					if (Compatibility < ProjectXmlExportCompatibility.Citavi6)
					{
						return false;
					}
					if (!CollectedAnnotationsToBeSaved.Contains(annotation))
					{
						return false;
					}
					return true;
				}
				// Categories depend only on the AreCategoriesToBeSaved flag, not on a collected
				// set.
				case Category _:
				{
					if (!AreCategoriesToBeSaved)
					{
						return false;
					}
					return true;
				}
				case Group group:
				{
					if (Compatibility < ProjectXmlExportCompatibility.Citavi6)
					{
						return false;
					}
					if (!CollectedGroupsToBeSaved.Contains(group))
					{
						return false;
					}
					return true;
				}
				case ImportGroup importGroup:
				{
					if (Compatibility < ProjectXmlExportCompatibility.Citavi6)
					{
						return false;
					}
					if (!CollectedImportGroupsToBeSaved.Contains(importGroup))
					{
						return false;
					}
					return true;
				}
				case Keyword keyword:
				{
					if (!CollectedKeywordsToBeSaved.Contains(keyword))
					{
						return false;
					}
					return true;
				}
				// Knowledge items that mirror no reference property are saved when they appear in
				// the collected knowledge item set.
				case KnowledgeItem knowledgeItem when knowledgeItem.MirrorsReferencePropertyId == ReferencePropertyId.None:
				{
					if (!CollectedKnowledgeItemsToBeSaved.Contains(knowledgeItem))
					{
						return false;
					}
					return true;
				}
				// Mirroring items are dropped only when SaveReferenceContent is explicitly false.
				// With null settings the comparison is false, so control falls through to the next
				// case.
				case KnowledgeItem _ when Settings?.SaveReferenceContent == false:
				{
					return false;
				}
				// A mirroring item needs Citavi6 or later and an owning reference, and that
				// reference must be collected for saving.
				case KnowledgeItem knowledgeItem:
				{
					if (Compatibility < ProjectXmlExportCompatibility.Citavi6)
					{
						return false;
					}
					if (knowledgeItem.Reference is null)
					{
						return false;
					}
					if (!CollectedReferencesToBeSaved.Contains(knowledgeItem.Reference))
					{
						return false;
					}
					return true;
				}
				case Library library:
				{
					if (!CollectedLibrariesToBeSaved.Contains(library))
					{
						return false;
					}
					return true;
				}
				// The Periodical, Person, Publisher, SeriesTitle and Reference cases filter only
				// for partial exports. When SaveCompleteProject is true, none of them matches and
				// the entity reaches the default case, so it is saved.
				case Periodical periodical when !this.SaveCompleteProject:
				{
					if (!CollectedPeriodicalsToBeSaved.Contains(periodical))
					{
						return false;
					}
					return true;
				}
				case Person person when !this.SaveCompleteProject:
				{
					if (!CollectedPersonsToBeSaved.Contains(person))
					{
						return false;
					}
					return true;
				}
				case Publisher publisher when !this.SaveCompleteProject:
				{
					if (!CollectedPublishersToBeSaved.Contains(publisher))
					{
						return false;
					}
					return true;
				}
				case SeriesTitle seriesTitle when !this.SaveCompleteProject:
				{
					if (!CollectedSeriesTitlesToBeSaved.Contains(seriesTitle))
					{
						return false;
					}
					return true;
				}
				case Reference reference when !this.SaveCompleteProject:
				{
					if (!CollectedReferencesToBeSaved.Contains(reference))
					{
						return false;
					}
					return true;
				}
				// Task items are always checked against their collected set, whether or not the
				// complete project is saved.
				case TaskItem taskItem:
				{
					if (!CollectedTaskItemsToBeSaved.Contains(taskItem))
					{
						return false;
					}
					return true;
				}
				// Entity types not listed above, and the unfiltered cases of a complete-project
				// export, are always saved.
				default:
				{
					return true;
				}
			}
		}

		#endregion Methods
	}
}
