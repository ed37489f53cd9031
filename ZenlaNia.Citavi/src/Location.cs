/*
 * Models one place where a reference's work can be found: an electronic address held as a
 * LinkedResource, a library shelf with a call number, or a private collection. Plain values live
 * in a LocationData object, while the owning reference, the library, the address and the
 * annotations are held in separate fields. Property setters clean or compare the new value, store
 * it, then route through OnPropertyChanged, which records modification tracking before it raises
 * the standard and legacy events. The DataContract* properties give the serializers their own view
 * of the same fields. Other methods export the PDF behind an electronic address with annotations
 * and XMP metadata, store or fetch full-text extractions in SQL Server or cloud blobs, and merge
 * property changes that arrive from other users.
 */
using Azure.Storage.Blobs.Specialized;
using ICSharpCode.SharpZipLib.Core;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Properties;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Collections;
using ZenlaNia.Constants;
using ZenlaNia.Drawing;
using ZenlaNia.Pdf;
using ZenlaNia.Pdf.Analysis;
using ZenlaNia.Resources;
using ZenlaNia.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Xml;

namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Holds the editable values in _valueData and the links to other entities (reference, library,
	/// address, annotations) in separate fields, so that cloning and replacing content can treat
	/// each part by its own rules.
	/// </summary>
	[DataContract]
	public sealed class Location : CitaviEntity, IReferenceSubEntity<Location>, ICitaviEntity<Location>, ICitaviEntity, IComparable, IComparable<Location>, IResortAfterItemChange<Location>, IReferenceSubEntity, IHasLinkedResource, IDetachable, IHasLinkedResourceInternal
	{
		#region Fields

		/// <summary>
		/// Holds the simple values: location type, call number, notes, file type, mirrored
		/// reference property, preview behaviour and reserved XML. Every constructor creates one
		/// bound to this instance, and ReplaceContentByEditItem swaps in a whole clone.
		/// </summary>
		internal LocationData _valueData;
		/// <summary>
		/// May be null or an empty resource. The Address getter lazily substitutes an empty
		/// resource owned by this location, while the serialization getter reports an empty address
		/// as null.
		/// </summary>
		internal LinkedResource _address;
		/// <summary>
		/// Created on first use through the Annotations property, on deserialization, or when
		/// cloning a template that has annotations.
		/// </summary>
		internal LocationAnnotationCollection _annotations;
		/// <summary>
		/// Only Library-type locations may get a non-null value through the Library setter. While
		/// it is set after EndInitialize or the setter, this location listens to its
		/// PropertyChanged event.
		/// </summary>
		internal Library _library;
		/// <summary>
		/// The owning reference; Index, Reference, IsDetached and the mirroring logic in SetAddress
		/// all read it.
		/// </summary>
		internal Reference _reference;
		/// <summary>
		/// A parsed cache of _valueData.ReservedData, filled on the first read of ReservedData and
		/// never serialized.
		/// </summary>
		[NonSerialized]
		internal XmlDocument _reservedData;

		//For legacy DataContract serialization only
		internal Guid? _dataContractLibraryId;
		internal Guid _dataContractReferenceId;

		#endregion

		#region Methods


		/// <summary>
		/// Reads the permission flags of the PDF at the path, opened with the password, and throws
		/// DocumentPermissionViolationException naming the flag that a requested operation lacks.
		/// The modify check runs before the annotate check, so when both are missing the modify
		/// error is the one reported.
		/// </summary>
		private void CheckDocumentPermissions(
			string filePath,
			string password,
			bool needExtractContentPermission = false,
			bool needModifiyDocumentPermission = false,
			bool needModifyAnnotationsPermission = false)
		{
			var documentPermissions = Document.GetDocumentPermissions(filePath, password);

			if (needExtractContentPermission && documentPermissions.HasFlag(DocumentPermissions.ExtractContent))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.ExtractContent, "no permission to extract content");
			}
			// Requested by the export paths when metadata is to be rewritten.
			if (needModifiyDocumentPermission && !documentPermissions.HasFlag(DocumentPermissions.ModifyContents))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.ModifyContents, "no permission to modify document");
			}
			// Requested when any annotation is written or deleted, that is when Citavi or document
			// annotations are exported or existing ones are removed.
			if (needModifyAnnotationsPermission && !documentPermissions.HasFlag(DocumentPermissions.Annotate))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.Annotate, "no permission to modify annotations");
			}
		}
		/// <summary>
		/// Stream variant of the same check. The stream must be seekable, because it is rewound
		/// first so that the permission read starts at the PDF header even after an earlier read
		/// such as password validation.
		/// </summary>
		private void CheckDocumentPermissions(
			Stream stream,
			string password,
			bool needExtractContentPermission = false,
			bool needModifiyDocumentPermission = false,
			bool needModifyAnnotationsPermission = false)
		{
			stream.Position = 0;
			var documentPermissions = Document.GetDocumentPermissions(stream, password);

			if (needExtractContentPermission && documentPermissions.HasFlag(DocumentPermissions.ExtractContent))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.ExtractContent, "no permission to extract content");
			}
			if (needModifiyDocumentPermission && !documentPermissions.HasFlag(DocumentPermissions.ModifyContents))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.ModifyContents, "no permission to modify document");
			}
			if (needModifyAnnotationsPermission && !documentPermissions.HasFlag(DocumentPermissions.Annotate))
			{
				throw new DocumentPermissionViolationException(DocumentPermissions.Annotate, "no permission to modify annotations");
			}
		}
		/// <summary>
		/// Builds the markups for knowledge items linked to this location's annotations. A link
		/// qualifies when its source is a knowledge item other than the reference's abstract or
		/// table of contents, its target is an annotation on this location, its indication is not
		/// SourceAnnotLink, and the target annotation is not itself the source of a SourceAnnotLink
		/// to another annotation.
		/// </summary>
		private IEnumerable<Markup> CreateAnnots(IEnumerable<EntityLink> entityLinks)
		{
			List<Markup> annotations = new List<Markup>();
			// The filter is materialized with ToList before the loops run, so the links are
			// evaluated once up front.
			foreach (var link in entityLinks
				.Where(link => link.Source is KnowledgeItem &&
				link.Target is Annotation &&
				((Annotation)link.Target).Location == this &&
				link.Indication.Equals("SourceAnnotLink", StringComparison.OrdinalIgnoreCase) == false &&
				link.Source != (link.Source as KnowledgeItem).Reference.Abstract &&
				link.Source != (link.Source as KnowledgeItem).Reference.TableOfContents &&
				((Annotation)link.Target).EntityLinks.Any(el => el.Indication.Equals("SourceAnnotLink", StringComparison.OrdinalIgnoreCase) && el.Source == link.Target && el.Target is Annotation) == false).ToList())
			{
				// One markup is produced per page, in ascending order. For example, quads on pages
				// 3, 1 and 3 yield two markups, first for page 1 and then for page 3, each holding
				// only that page's quads.
				foreach (int pageIndex in ((Annotation)link.Target).Quads
					.Select(quad => quad.PageIndex)
					.Distinct().OrderBy(page => page).ToList())
				{
					// Container quads are left out. The colour follows the knowledge item's type,
					// and each markup gets a fresh GUID-based id, so repeated exports never reuse
					// an id.
					Markup markup = new Markup
					{
						Quads = ((Annotation)link.Target).Quads.Where(x => x.PageIndex == pageIndex && x.IsContainer == false),
						Color = GetColorFromLink(link),
						Id = "Citavi-" + Guid.NewGuid().ToString(),
						Author = FindAuthor(link.Target as Annotation)
					};
					annotations.Add(markup);
				}
			}
			return annotations;
		}

		/// <summary>
		/// Builds one markup per annotation, covering all its non-container quads across pages.
		/// Only visible annotations with a non-default OriginalColor qualify, and those that are
		/// the source of a SourceAnnotLink are skipped.
		/// </summary>
		private IEnumerable<Markup> CreateAnnots(IEnumerable<Annotation> annotations) => annotations.Where(annot => annot.Visible && annot.EntityLinks.Any(x => x.Indication == "SourceAnnotLink" && x.Source == annot) == false && annot.OriginalColor != default(Color)).Select(annot => new Pdf.Markup
		{
			Quads = annot.Quads.Where(x => !x.IsContainer).ToList(),
			Color = annot.OriginalColor,
			Id = "Citavi-" + Guid.NewGuid().ToString(),
			Author = FindAuthor(annot)
		}).ToList();

		/// <summary>
		/// Deletes hidden annotations whose OriginalColor differs from Annotation.DefaultColor,
		/// except those that are the source of a SourceAnnotLink. The list is materialized first so
		/// the collection is not changed while it is being enumerated, and then removed in a single
		/// range call.
		/// </summary>
		public void RemoveInvisibleAnnotations()
		{
			var invisibleAnnotations = this.Annotations
				.Where(annotation => annotation.Visible == false && annotation.OriginalColor != Annotation.DefaultColor && !annotation.EntityLinks.Where(entityLink => entityLink.Indication == "SourceAnnotLink" && entityLink.Source == annotation).Any())
				.ToList();

			this.Annotations.RemoveItemRange(invisibleAnnotations);
		}

		/// <summary>
		/// Any failure along the project, engine and settings chain, such as an annotation without
		/// a project, yields null, so the markup is written without an author instead of stopping
		/// the export.
		/// </summary>
		private string FindAuthor(Annotation annotation)
		{
			try
			{
				return annotation.Project.Engine.Settings.General.UserName;
			}
			catch (Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Gets the color from link.
		/// </summary>
		/// <param name="link">The link.</param>
		private Color GetColorFromLink(EntityLink link)
		{
			// The source must be a KnowledgeItem, which the link filter in CreateAnnots
			// guarantees. Text items map their quotation type to a colour, file items always use
			// the direct-quotation colour, and any other item type keeps default(Color).
			var source = link.Source as KnowledgeItem;
			Color color = default(Color);
			if (source.KnowledgeItemType == KnowledgeItemType.Text)
			{
				switch (source.QuotationType)
				{
					case QuotationType.DirectQuotation:
						color = KnownColors.AnnotationDirectQuotation100;
						break;
					case QuotationType.IndirectQuotation:
						color = KnownColors.AnnotationIndirectQuotation100;
						break;
					case QuotationType.Summary:
						color = KnownColors.AnnotationSummary100;
						break;
					case QuotationType.Comment:
						color = KnownColors.AnnotationComment100;
						break;
					case QuotationType.QuickReference:
						color = KnownColors.AnnotationQuickReference100;
						break;
					case QuotationType.Highlight:
						// Highlights are coloured by relevance: 0 gives yellow, 1 gives red, and
						// any other value gives the unknown-type colour.
						switch (source.Relevance)
						{
							case 0:
								color = KnownColors.AnnotationHighlightYellow100;
								break;
							case 1:
								color = KnownColors.AnnotationHighlightRed100;
								break;
							default:
								color = KnownColors.AnnotationUnknownType100;
								break;
						}
						break;
					default:
						color = KnownColors.AnnotationUnknownType100;
						break;
				}
			}
			else if (source.KnowledgeItemType == KnowledgeItemType.File)
			{
				// File knowledge items share the direct-quotation colour, whatever their quotation
				// type.
				color = KnownColors.AnnotationDirectQuotation100;
			}

			return color;
		}

		/// <summary>
		/// Exports into a separate target file. The checks run in this order: the location must be
		/// electronic, the source must have a PDF-like extension and exist, the target must have a
		/// PDF-like extension, the password must open the source, and the needed permissions must
		/// be present. Only then is the source copied, and the markups and metadata are written
		/// into the copy.
		/// </summary>
		public async Task ExportPdfAsync(string filePath, PdfExportOptions options, bool overwrite = false)
		{
			if (this.LocationType != LocationType.ElectronicAddress)
			{
				throw new InvalidOperationException("Cannot export this location since it is not an electronic location.");
			}

			// The address is resolved to a local path, so attachments and relative links are
			// turned into a real file before any check runs.
			var realPath = Address.Resolve().GetLocalPathSafe();
			// The extension test uses Contains with ignore-case, so ".PDF" passes as well as
			// ".pdf".
			if (Path.GetExtension(realPath).Contains("pdf", StringComparison.OrdinalIgnoreCase) == false)
			{
				throw new InvalidDataException("Cannot use  this location since it is not a pdf file");
			}

			if (File.Exists(realPath) == false)
			{
				throw new FileNotFoundException("Location path is not founded");
			}

			if (Path.GetExtension(filePath).Contains("pdf", StringComparison.OrdinalIgnoreCase) == false)
			{
				throw new InvalidDataException("Cannot use  this location since it is not a pdf file");
			}

			if (Document.IsPasswordValid(realPath, options.Password) == false)
			{
				throw new DocumentSecurityException(StringUtility.FormatString("Access to path '{0}' failed", realPath));
			}
			CheckDocumentPermissions(realPath, options.Password, needExtractContentPermission: false,
				needModifiyDocumentPermission: options.UpdateMetadata,
				needModifyAnnotationsPermission: options.ExportCitaviAnnotations || options.ExportDocumentAnnotations || options.DeleteExistingAnnotations);

			// Paths that differ only in case count as the same file and are edited in place.
			// Otherwise an existing target is made writable first, and File.Copy throws if the
			// target exists while overwrite is false.
			if (realPath.Equals(filePath, StringComparison.OrdinalIgnoreCase) == false)
			{
				if(File.Exists(filePath))
				{
					File2.EnsureFileIsWritable2(filePath);
				}
				File.Copy(realPath, filePath, overwrite);
			}
			else
			{
				// In-place export writes into the source itself, so that file must be writable.
				File2.EnsureFileIsWritable2(filePath);
			}

			// When the paths differ, only the copy is opened and saved, and the source file is
			// left unchanged.
			await StartExportAsync(filePath, options);
		}

		/// <summary>
		/// Exports into the location's own file. Unlike the copying overload, it makes the file
		/// writable before the permission check.
		/// </summary>
		public async Task ExportPdfAsync(PdfExportOptions options)
		{
			if (this.LocationType != LocationType.ElectronicAddress)
			{
				throw new InvalidOperationException("Cannot export this location since it is not an electronic location.");
			}

			var filePath = Address.Resolve().GetLocalPathSafe();
			if (Path.GetExtension(filePath).Contains("pdf", StringComparison.OrdinalIgnoreCase) == false)
			{
				throw new InvalidDataException("Cannot use  this location since it is not a pdf file");
			}

			if (File.Exists(filePath) == false)
			{
				throw new FileNotFoundException("Location path is not founded");
			}

			if (Document.IsPasswordValid(filePath, options.Password) == false)
			{
				throw new DocumentSecurityException(StringUtility.FormatString("Access to path '{0}' failed", filePath));
			}

			File2.EnsureFileIsWritable2(filePath);
			CheckDocumentPermissions(filePath, options.Password, needExtractContentPermission: false,
				needModifiyDocumentPermission: options.UpdateMetadata,
				needModifyAnnotationsPermission: options.ExportCitaviAnnotations || options.ExportDocumentAnnotations || options.DeleteExistingAnnotations);

			await StartExportAsync(filePath, options);
		}


		/// <summary>
		/// Stream variant: no extension or existence checks are made, and the result is written to
		/// the output stream while input is only read. Both the password and permission checks read
		/// the input before the export.
		/// </summary>
		public async Task ExportPdfAsync(Stream input, Stream output, PdfExportOptions options)
		{
			if (this.LocationType != LocationType.ElectronicAddress)
			{
				throw new InvalidOperationException("Cannot export this location since it is not an electronic location.");
			}
			if (Document.IsPasswordValid(input, options.Password) == false)
			{
				throw new DocumentSecurityException("Access to pdf failed");
			}
			CheckDocumentPermissions(input, options.Password, needExtractContentPermission: false,
				needModifiyDocumentPermission: options.UpdateMetadata,
				needModifyAnnotationsPermission: options.ExportCitaviAnnotations || options.ExportDocumentAnnotations || options.DeleteExistingAnnotations);

			// Rewinds the input, because the permission check has advanced it and the Document
			// constructor must start at the beginning.
			input.Position = 0;
			await StartExportAsync(input, output, options);
		}

		/// <summary>
		/// Opens the PDF, applies the export, and saves back to the same path with the library's
		/// compatibility save option.
		/// </summary>
		private async Task StartExportAsync(string path, PdfExportOptions options)
		{
			using (var document = new Document(path))
			{
				await ExportAsync(document, options);
				document.Save(path, pdftron.SDF.SDFDoc.SaveOptions.e_compatibility);
				document.Close();
			}
		}
		/// <summary>
		/// Same sequence for streams; the modified document goes to output.
		/// </summary>
		private async Task StartExportAsync(Stream input, Stream output, PdfExportOptions options)
		{
			using (var document = new Document(input))
			{
				await ExportAsync(document, options);
				document.Save(output, pdftron.SDF.SDFDoc.SaveOptions.e_compatibility);
				document.Close();
			}
		}

		/// <summary>
		/// The document is unlocked with the password first. Earlier markups are removed through
		/// RemoveCitaviAnnots on every export, then the selected annotation types are optionally
		/// deleted, then both markup sets are added if requested, and metadata is updated last.
		/// </summary>
		private async Task ExportAsync(Document document, PdfExportOptions options)
		{
			document.Enable(options.Password);
			document.RemoveCitaviAnnots();

			if (options.DeleteExistingAnnotations)
			{
				document.RemoveAnnots(options.DeleteExistingAnnotationTypes);
			}

			if (options.ExportCitaviAnnotations)
			{
				// Uses every entity link in the project; CreateAnnots keeps only those that target
				// this location's annotations.
				document.SetMarkups(CreateAnnots(this.Project.EntityLinks));
			}

			if (options.ExportDocumentAnnotations)
			{
				// Can run in addition to the Citavi annotations above, so both sets may end up in
				// the same document.
				document.SetMarkups(CreateAnnots(Annotations.ToList()));
			}

			if (options.UpdateMetadata)
			{
				await UpdateMetadataAsync(document);
			}
		}

		/// <summary>
		/// Unlike CreateAnnots, this keeps every quad including containers and sets no author; the
		/// caller chooses the colour.
		/// </summary>
		public Markup TransformToMarkup(Annotation annotation, Color color) => new Pdf.Markup
		{
			Quads = annotation.Quads,
			Color = color,
			Id = "Citavi-" + Guid.NewGuid().ToString(),
		};


		/// <summary>
		/// Erases the existing Metadata entry from the document root before writing new XMP data,
		/// so the old stream is replaced and not merged. At most ten authors and ten keywords are
		/// written, and the RIS text comes from the exporter.
		/// </summary>
		private async Task UpdateMetadataAsync(Document doc)
		{
			doc.GetRoot().Erase("Metadata");
			Pdf.Metadata xmpData = new Pdf.Metadata()
			{
				Authors = this.Reference.AuthorsOrEditorsOrOrganizations.Take(10).Select(person => person.ToString()).ToList(),
				Keywords = this.Reference.Keywords.Take(10).Select(keyword => keyword.ToString()).ToList(),
				Title = this.Reference.Title,
				Ris = await Exporter.PdfMetadataExportReferenceToRIS(this.Reference)
			};
			doc.SetMetadata(xmpData);
		}

		/// <summary>
		/// Kept alongside INotifyPropertyChanged; OnPropertyChanged raises it after the standard
		/// event, using converted arguments.
		/// </summary>
		[Obsolete("Use standard PropertyChanged event from INotifyPropertyChanged. This event will be removed in a future version.")]
		[field: NonSerialized]
		public event PropertyChangedEventHandler<Location> LegacyPropertyChanged;

		/// <summary>
		/// Central change path. Tracking (the modification info and the change record) happens even
		/// while notifications are suspended, so suspension hides only the events. The legacy event
		/// is sent through Environment.SendEvent.
		/// </summary>
		private void OnPropertyChanged(CitaviPropertyChangedEventArgs e, bool track, bool updateModificationInfo = true)
		{
			Telemetry.TrackTrace("Location.OnPropertyChanged:", SeverityLevel.Verbose);
			if (track)
			{
				if (updateModificationInfo)
				{
					UpdateModificationInfo(true);
				}
				TrackModification(e);
			}

			if (IsPropertyChangeNotificationSuspended)
			{
				return;
			}

			RaisePropertyChanged(e);
#pragma warning disable CS0618 // Type or member is obsolete
			if (LegacyPropertyChanged != null)
			{
				var legacyArgs = e.ToLegacy<Location>();
				Environment.SendEvent(d => LegacyPropertyChanged.Invoke(this, legacyArgs));
			}
#pragma warning restore CS0618 // Type or member is obsolete
		}

		/// <summary>
		/// Shorthand for a tracked change that also updates modification info and has no trigger.
		/// </summary>
		private void OnPropertyChanged(LocationPropertyDescriptor property, object oldValue)
		{
			OnPropertyChanged(property, oldValue, null, null, true, true);
		}

		/// <summary>
		/// The event name comes from the descriptor's PropertyEnum and is an empty string when
		/// there is no descriptor or enum.
		/// </summary>
		private void OnPropertyChanged(LocationPropertyDescriptor property, object oldValue, ICollectionChangedEventArgs collectionChangedTrigger, IPropertyChangedEventArgs propertyChangedTrigger, bool track, bool updateModificationInfo = true)
		{
			var propertyName = property?.PropertyEnum?.ToString() ?? string.Empty;
			var args = new CitaviPropertyChangedEventArgs(propertyName, property, oldValue, collectionChangedTrigger, propertyChangedTrigger);
			OnPropertyChanged(args, track, updateModificationInfo);
		}

		/// <summary>
		/// The serializer sees null instead of an empty address. On load, an address without a
		/// parent is adopted by this location.
		/// </summary>
		[CitaviDataMember]
		private LinkedResource DataContractAddress
		{
			get
			{
				if (!LinkedResource.IsNullOrEmpty(_address))
				{
					return _address;
				}
				return null;
			}
			set
			{
				_address = value;
				if (!LinkedResource.IsNullOrEmpty(_address) && _address.ParentInternal == null)
				{
					_address.ParentInternal = this;
				}
			}
		}
		/// <summary>
		/// Excluded from the Breeze and DesktopCloud formats. On load, notifications are suspended
		/// and then resumed with false, so a bulk fill raises no change events.
		/// </summary>
		[CitaviDataMember(Breeze = false, DesktopCloud = false)]
		private IEnumerable<Annotation> DataContractAnnotations
		{
			get => _annotations;
			set
			{
				if (_annotations == null)
				{
					_annotations = new LocationAnnotationCollection(this);
				}

				_annotations.SuspendNotification();
				_annotations.InitializeBulk(value);
				_annotations.ResumeNotification(false);
			}
		}

		/// <summary>
		/// Incoming call numbers get the same cleaning as the public setter, but no change event is
		/// raised.
		/// </summary>
		[CitaviDataMember]
		private string DataContractCallNumber
		{
			get => _valueData.CallNumber;
			set
			{
				value = LocationPropertyDescriptor.CallNumber.Clean(value);
				_valueData.CallNumber = value;
			}
		}

		/// <summary>
		/// Object form of the library, used outside Breeze; it skips observation, which
		/// EndInitialize starts later.
		/// </summary>
		[CitaviDataMember(Breeze = false)]
		private Library DataContractLibrary
		{
			get => _library;
			set => _library = value;
		}

		/// <summary>
		/// Id form of the library for the Breeze and DesktopCloud formats.
		/// </summary>
		[DesktopCloudDataMember(Name = "Library")]
		[BreezeDataMember(Name = "LibraryId")]
		private Guid? DataContractLibrary2
		{
			get
			{
				// Returns the library id when a library is set. Without one, it returns Guid.Empty
				// when the persistence manager's original values record a Library change, so the
				// removal is sent; otherwise it returns null.
				var result = Project.ProjectType switch
				{
					_ => _library is not null ? _library.Id : (Project?.PersistenceManager?.GetEntityChange(this)?.OriginalValuesMap?.ContainsKey("Library") ?? false) ? (Guid?)Guid.Empty : (Guid?)null
				};
				return result;
			}
			// A null value leaves the library unchanged. An id that cannot be found sets _library
			// to null and is reported as an inconsistency, unless the change map says that library
			// was deleted.
			set
			{
				switch (Project.ProjectType)
				{
					default:
						if (value.HasValue)
						{
							var library = Project.Libraries.FindId(value.Value);
							if (library is null)
							{
								if (ChangeMapUtility.GetEntityState(Project.PersistenceManager.ChangeMap, value.Value) != Breeze.ContextProvider.EntityState.Deleted)
								{
									Telemetry.TrackException(new ProjectDatabaseInconsistencyException(string.Format(
										"Inconsistency found when deserializing a location. Library with ID {0} was not found in project.", value.Value)));
								}
							}

							_library = library;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Same field as DataContractLocationTypeBreeze; the two exist only to give the formats
		/// different member names.
		/// </summary>
		[CitaviDataMember]
		private LocationType DataContractLocationType
		{
			get => _valueData.LocationType;
			set => _valueData.LocationType = value;
		}

		/// <summary>
		/// Breeze name for the location type, sharing the field above.
		/// </summary>
		[BreezeDataMember(Name = "LocationType")]
		private LocationType DataContractLocationTypeBreeze
		{
			get => _valueData.LocationType;
			set => _valueData.LocationType = value;
		}

		/// <summary>
		/// Only carried through serialization; nothing else in this class reads it.
		/// </summary>
		[CitaviDataMember]
		internal string DataContractLogicalName { get; set; }

		[CitaviDataMember]
		public string DataContractFileType
		{
			get => _valueData.FileType;
			set => _valueData.FileType = value;
		}

		/// <summary>
		/// Enum form of the mirrored property for the non-Breeze formats.
		/// </summary>
		[CitaviDataMember]
		private ReferencePropertyId DataContractMirrorsReferencePropertyId
		{
			get => _valueData.MirrorsReferencePropertyId;
			set => _valueData.MirrorsReferencePropertyId = value;
		}
		/// <summary>
		/// String form for Breeze. None is sent as null. On load, null or empty is ignored, and a
		/// name that Enum.TryParse cannot read throws ArgumentException, while a name such as
		/// "OnlineAddress" is stored.
		/// </summary>
		[BreezeDataMember(Name = "MirrorsReferencePropertyId")]
		private string DataContractMirrorsReferencePropertyId2
		{
			get => _valueData.MirrorsReferencePropertyId == ReferencePropertyId.None ? null : _valueData.MirrorsReferencePropertyId.ToString();
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				if (Enum.TryParse(value, out ReferencePropertyId id) == false)
				{
					throw new ArgumentException(StringUtility.FormatString("Illegal value for Location.MirrorsReferencePropertyId: {0}", value));
				}
				_valueData.MirrorsReferencePropertyId = id;
			}
		}


		/// <summary>
		/// Notes get the same cleaning as the public setter on load, but no change event is raised.
		/// </summary>
		[CitaviDataMember]
		private string DataContractNotes
		{
			get => _valueData.Notes;
			set
			{
				value = LocationPropertyDescriptor.Notes.Clean(value);
				_valueData.Notes = value;
			}
		}

		/// <summary>
		/// Direct reference object for formats that carry whole entities, and not for Breeze, the
		/// word add-in or online search.
		/// </summary>
		[CitaviDataMember(Breeze = false, WordAddIn = false, Entities = true, OnlineSearch = false)]
		private Reference DataContractReference
		{
			get => _reference;
			set => _reference = value;
		}

		/// <summary>
		/// Reference id for the Breeze and DesktopCloud formats.
		/// </summary>
		[DesktopCloudDataMember(Name = "Reference")]
		[BreezeDataMember(Name = "ReferenceId")]
		private Guid? DataContractReference2
		{
			get
			{
				switch (Project.ProjectType)
				{
					default:
						// Needs _reference to be set; a location without a reference would fail
						// here.
						return _reference.Id;
				}
			}
			set
			{
				switch (Project.ProjectType)
				{
					default:
						// A null value makes value.Value throw, and an id missing from the project
						// throws ProjectDatabaseInconsistencyException, so a location can never
						// load without its reference.
						var reference = Project.References.FindId(value.Value);
						if (reference is null)
						{
							throw new ProjectDatabaseInconsistencyException(string.Format(
								"Inconsistency found when deserializing a location. Reference with ID {0} was not found in project.", value));
						}

						_reference = reference;
						break;
				}
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance from scratch.
		/// </summary>
		/// <param name="parentReference">The parent reference.</param>
		/// <param name="locationType">Type of the location.</param>
		public Location(Reference parentReference, LocationType locationType, string address = null, string callNumber = "") :
			this(parentReference, locationType, address == null || string.IsNullOrEmpty(address) ? null : new LinkedResource(address), callNumber)
		{ }

		/// <summary>
		/// Initializes a new instance from scratch.
		/// </summary>
		/// <param name="locationType">Type of the location.</param>
		/// <param name="address">The address.</param>
		public Location(Reference parentReference, LocationType locationType, LinkedResource address, string callNumber = "") : base(parentReference.Project)
		{
			// Electronic locations keep only the address and ignore callNumber. Library and
			// private-collection locations keep the address and a cleaned call number. Any other
			// type sets only the type.
			_valueData = new LocationData(this);
			this._valueData.LocationType = locationType;
			this._valueData.MirrorsReferencePropertyId = ReferencePropertyId.None;

			switch (locationType)
			{
				case LocationType.ElectronicAddress:
					if (address != null)
					{
						// The address is adopted before it is stored, so later clones and
						// notifications know their owner.
						address.ParentInternal = this;
						_address = address;
					}

					this.BeginInitialize();

					break;

				case LocationType.Library:
					if (address != null)
					{
						address.ParentInternal = this;
						_address = address;
					}

					_valueData.CallNumber = LocationPropertyDescriptor.CallNumber.Clean(callNumber);
					break;

				case LocationType.PrivateCollection:

					if (address != null)
					{
						address.ParentInternal = this;
						_address = address;
					}

					_valueData.CallNumber = LocationPropertyDescriptor.CallNumber.Clean(callNumber);
					break;
			}

			// The reference is assigned last; nothing above reads it.
			_reference = parentReference;
		}

		/// <summary>
		/// Creates an electronic location which is synchronized with specified field.
		/// </summary>
		/// <param name="parentReference">The reference, which will receive this new location.</param>
		/// <param name="address">The address.</param>
		internal Location(Reference parentReference, string address, ReferencePropertyDescriptor mirrorsReferencePropertyId) :
			this(parentReference, string.IsNullOrEmpty(address) ? null : new LinkedResource(address), mirrorsReferencePropertyId)
		{ }

		internal Location(Reference parentReference, LinkedResource address, ReferencePropertyDescriptor mirrorsReferencePropertyId) : base(parentReference.Project)
		{
			// Always creates an electronic location that mirrors the given reference property,
			// such as the online address, so that SetAddress later keeps that field in step.
			_valueData = new LocationData(this);
			if (address != null)
			{
				address.ParentInternal = this;
				_address = address;
			}
			_valueData.LocationType = LocationType.ElectronicAddress;
			_valueData.MirrorsReferencePropertyId = mirrorsReferencePropertyId.PropertyId;
			_reference = parentReference;
			this.BeginInitialize();
		}

		/// <summary>
		/// Initializes a new instance from scratch.
		/// </summary>
		/// <param name="library">The library.</param>
		/// <param name="callNumber">The call number .</param>
		public Location(Reference parentReference, Library library, string callNumber) : base(parentReference.Project)
		{
			// A library from another project is cloned into this project, so the location never
			// points across projects. A null library is allowed and leaves the location without
			// one.
			_valueData = new LocationData(this);
			if (library != null)
			{
				//get or create a library in the entity's project
				if (library.Project != this.Project)
				{
					_library = library.Clone(this.Project);
				}
				else
				{
					_library = library;
				}
			}
			_valueData.CallNumber = LocationPropertyDescriptor.CallNumber.Clean(callNumber);
			_valueData.LocationType = LocationType.Library;
			_valueData.MirrorsReferencePropertyId = ReferencePropertyId.None;
			_reference = parentReference;
			// Starts listening to the library now that _library is final.
			this.EndInitialize();
		}

		/// <summary>
		/// Initializes a new instance for the specified ID. This constructor is used for deserialisation and cloning.
		/// </summary>
		/// <param name="project">The project into which this location will be deserialized.</param>
		/// <param name="id">The id.</param>
		/// <param name="createNewId">Determines if a new ID should or should not be created based on the specified one.</param>
		internal Location(Project project, Guid id, bool createNewId) : base(project, id, createNewId)
		{
			// Used for deserialization and cloning. The fields are filled afterwards by the
			// serializer or the caller.
			_valueData = new LocationData(this);
			this.BeginInitialize();
		}

		/// <summary>
		/// JSON deserialization constructor.
		/// JSON.NET must know this constructor to set read-only properties.
		/// </summary>
		/// <param name="project">Project to get default settings and log handler from.</param>
		/// <param name="id">ID of the serialized location.</param>
		[JsonConstructor]
		internal Location(Project project, Guid id) : base(project, id, false)
		{
			// Only creates the value holder; JSON.NET fills the rest through the DataContract
			// properties.
			_valueData = new LocationData(this);
		}

		/// <summary>
		/// Initializes a new read-only instance as a clone of an existing one.
		/// </summary>
		/// <param name="parentReference">The reference which will receive this new location.</param>
		/// <param name="template">The original object which the new object has to be a clone from.</param>
		/// <param name="options">Options.</param>
		internal Location(Reference parentReference, Location template, CitaviEntityCloneOptions options) : base(parentReference.Project, template.Id, options.CreateNewId)
		{
			// The template's values are cloned, and the mirror id is rebuilt from the template's
			// descriptor, with None when it has none.
			_valueData = template._valueData.Clone(this);
			_valueData.MirrorsReferencePropertyId = template.MirrorsReferenceOnlineAddress == null ? ReferencePropertyId.None : template.MirrorsReferenceOnlineAddress.PropertyId;
			if (!LinkedResource.IsNullOrEmpty(template._address))
			{
				// The address is cloned according to the link options, and the clone is owned by
				// the new location.
				_address = template._address.Clone(this, options.LinkedResourceCloneOption, options.LinkedResourceForceCopy);
			}

			if (template._library != null)
			{
				// The library is cloned into the new reference's project, keeping the location
				// inside one project.
				_library = template._library.Clone(parentReference.Project, options);
			}

			if (template._annotations != null)
			{
				_annotations = new LocationAnnotationCollection(this);
				_annotations.AddItemRange(template._annotations.CloneCollection(this, options));
			}

			_reference = parentReference;

			// Creation and modification info is copied unless a new id is made and fresh info is
			// requested. For example, CreateNewId true with UpdateCreationAndModificationInfo
			// false copies the info, while both true keeps new values.
			if (!options.CreateNewId || !options.UpdateCreationAndModificationInfo)
			{
				CloneCreationAndModificationInfo(template);
			}

			// Runs after _library is set, so the library subscription sees the cloned library.
			this.EndInitialize();
		}

		/// <summary>
		/// Makes provisions for deferred initialization.
		/// </summary>
		internal void BeginInitialize() { }

		/// <summary>
		/// Finalizes deferred initialization.
		/// </summary>
		internal void EndInitialize()
		{
			// Subscribes to library changes. The matching unsubscribe happens in the Library
			// setter and in ReleaseEvents.
			if (_library != null)
			{
				ObserveLibrary(true);
			}
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext context)
		{
			// Runs before the serializer fills the fields.
			BeginInitialize();
		}

		#endregion

		#region Properties

		public LinkedResource Address
		{
			// Never returns null: a missing address is replaced once by an empty resource owned by
			// this location. The setter goes through SetAddress with parent notification, which
			// can also update the mirrored reference field.
			get => _address ?? LazyInitializer.EnsureInitialized(ref _address, () => new LinkedResource(LinkedResourceType.Empty, null, null, null) { ParentInternal = this });
			set => SetAddress(value, true);
		}

		/// <summary>
		/// Created on first access and owned by this location.
		/// </summary>
		public LocationAnnotationCollection Annotations => LazyInitializer.EnsureInitialized(ref _annotations, () => new LocationAnnotationCollection(this));

		public string CallNumber
		{
			get => _valueData.CallNumber;
			set
			{
				// The value is cleaned before the comparison, so a value that cleans to the
				// current one changes nothing and raises no event. The comparison is ordinal.
				value = LocationPropertyDescriptor.CallNumber.Clean(value);
				if (string.CompareOrdinal(value, _valueData.CallNumber) == 0)
				{
					return;
				}
				var old = _valueData.CallNumber;
				_valueData.CallNumber = value;
				OnPropertyChanged(LocationPropertyDescriptor.CallNumber, old);
			}
		}


		/// <summary>
		/// Display text built from the type, the address, the library and the call number. Any
		/// exception is logged and yields an empty string, so list rendering never fails.
		/// </summary>
		public override string FullName
		{
			get
			{
				try
				{
					switch (_valueData.LocationType)
					{
						case LocationType.ElectronicAddress:
							if (LinkedResource.IsNullOrEmpty(_address))
							{
								return string.Empty;
							}

							switch (_address.LinkedResourceType)
							{
								case LinkedResourceType.AbsoluteFileUri:
									// Absolute file links show their decoded file-system path.
									return _address.ToString(UriFormatStyle.FullDecodedFilSystemStyle);
								case LinkedResourceType.RelativeFileUri:
									// A relative link that is more than a file name shows the name
									// and then the path in parentheses, with two spaces between.
									// For example, "sub/a.pdf" gives "a.pdf  (sub/a.pdf)", while
									// "a.pdf" stays "a.pdf".
									string fileName = Path.GetFileName(_address.UriString);
									return fileName.Equals(_address.UriString, StringComparison.OrdinalIgnoreCase) ? _address.UriString : $"{fileName}  ({_address.UriString})";
								case LinkedResourceType.AttachmentFile:
								case LinkedResourceType.RemoteUri:
									// Attachments and remote links show their resolved URI,
									// unescaped, or the raw string when it cannot be resolved.
									var linkUri = _address.Resolve(true);
									return (linkUri == null) ? _address.UriString : linkUri.ToString(UriFormatStyle.DecodedUnescaped);
								default:
									return (string)_address;
							}
						case LocationType.Library:
							// The abbreviation wins over the name. For example, a library with
							// abbreviation "UB" and call number "X 12" gives "UB (X 12)", and
							// without a call number just "UB".
							var libraryName = _library == null ? string.Empty : (
								string.IsNullOrEmpty(_library.Abbreviation) ?
								(string.IsNullOrEmpty(_library.Name) ? string.Empty : _library.Name) :
								_library.Abbreviation
							);
							if (_library != null && !string.IsNullOrEmpty(libraryName))
							{
								if (string.IsNullOrEmpty(_valueData.CallNumber))
								{
									return libraryName;
								}

								return libraryName + " (" + _valueData.CallNumber + ")";
							}
							// Without a usable library name, the call number alone is shown.
							if (!string.IsNullOrEmpty(_valueData.CallNumber))
							{
								return _valueData.CallNumber;
							}

							return string.Empty;
						case LocationType.PrivateCollection:

							// A private collection shows its address, followed by the call number
							// in parentheses when one is present.
							if (!LinkedResource.IsNullOrEmpty(_address))
							{
								if (!string.IsNullOrEmpty(CallNumber))
								{
									return string.Format("{0} ({1})", _address, _valueData.CallNumber);
								}

								return (string)_address;
							}
							if (!string.IsNullOrEmpty(_valueData.CallNumber))
							{
								return _valueData.CallNumber;
							}
							return string.Empty;

						default:
							// Unknown types are logged as a warning and shown as empty.
							Telemetry.TrackTrace("Does not handle LocationType", SeverityLevel.Warning, ("LocationType", _valueData.LocationType));
							return string.Empty;
					}
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex);
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// The position within the owning reference's locations, or -1 when the location has no
		/// reference.
		/// </summary>
		public int Index => _reference == null ? -1 : _reference.Locations.IndexOf(this);

		/// <summary>
		/// A location counts as bound only while the project's AllLocations contains it. The
		/// Library setter and SetAddress change their side effects by this.
		/// </summary>
		public override bool IsBound => Project.AllLocations.Contains(this);
		/// <summary>
		/// Returns true , if the Location represents a &quot;Dummy-Location&quot;.
		/// All return values from LookupLocations are Dummy-Locations.
		/// Dummy-Locations are only used parameters in exchange formats.
		/// </summary>
		public bool IsDummy => LocationType == LocationType.Library && string.CompareOrdinal(CallNumber, Strings.LookupLocations_DummyLocationCallNumber) == 0;

		/// <summary>
		/// Returns true if location is an existing directory.
		/// </summary>
		public bool IsExistingFolderLocation
		{
			get
			{
				// An address that cannot be resolved counts as not a folder.
				var address = Address.Resolve();
				if (address == null)
				{
					return false;
				}
				return address.IsExistingDirectory();
			}
		}

		public Library Library
		{
			get => _library;
			set
			{
				// Only Library-type locations accept a library; clearing with null is allowed for
				// any type.
				if (value != null && _valueData.LocationType != LocationType.Library)
				{
					throw new InvalidOperationException(string.Format("Cannot set a library for LocationType {0}", _valueData.LocationType));
				}

				if (value == _library)
				{
					return;
				}

				var oldLib = _library;
				if (value == null)
				{
					ObserveLibrary(false);
					_library = null;
				}
				else
				{
					// A bound location only links to libraries in its project's collection. Adding
					// one may return a library that is already present, and if that is the current
					// one, nothing changes.
					if (IsBound)
					{
						if (value.IsBound == false || value.Project != Project)
						{
							value = Project.Libraries.Add(value);
							if (value == _library)
							{
								return;
							}
						}
					}
					else
					{
						if (value.Project != Project)
						{
							// An unbound location clones a foreign library into its own project.
							value = value.Clone(Project);
						}
					}
					// The old library is unsubscribed before the switch, so events from it stop
					// reaching this location.
					if (_library != null)
					{
						ObserveLibrary(false);
					}
					_library = value;
					ObserveLibrary(true);
				}

				// The old and new library's location lists and the project's library-locations
				// cache are kept in step only for bound locations, and only where the lists or the
				// cache have already been created.
				if (IsBound)
				{
					if (oldLib != null)
					{
						if (oldLib._locations != null)
						{
							oldLib._locations.RemoveItemInternal(this);
						}

						if (Project._libraryLocationsCache != null && Project.LibraryLocationsCache.TryGetValue(oldLib, out var locations))
						{
							locations.Remove(this);
						}
					}
					if (_library != null)
					{
						if (_library._locations != null)
						{
							_library._locations.AddItem(this);
						}

						if (Project._libraryLocationsCache != null)
						{
							if (!Project.LibraryLocationsCache.TryGetValue(_library, out var locations))
							{
								locations = new List<Location>();
								// A library seen for the first time gets a new cache entry. The
								// Contains check keeps the location from being listed twice.
								Project.LibraryLocationsCache[_library] = locations;
							}
							if (!locations.Contains(this))
							{
								locations.Add(this);
							}
						}
					}
				}
				// Raised with the old library, after both the reference and the caches have been
				// updated.
				OnPropertyChanged(LocationPropertyDescriptor.Library, oldLib);

			}
		}

		/// <summary>
		/// Read-only after construction; only deserialization and ReplaceContentByEditItem change
		/// it, by replacing the value data.
		/// </summary>
		public LocationType LocationType => _valueData.LocationType;

		public ReferencePropertyDescriptor MirrorsReferenceOnlineAddress
		{
			// None maps to null, and any other id maps to its reference property descriptor.
			get => _valueData.MirrorsReferencePropertyId == ReferencePropertyId.None ? null : ReferencePropertyDescriptor.GetPropertyDescriptor(_valueData.MirrorsReferencePropertyId);
			internal set
			{
				// The setter is internal, used by SetAddress and by cloning, and does nothing when
				// the id stays the same.
				var mirrorsReferencePropertyId = value is null ? ReferencePropertyId.None : value.PropertyId;
				if (mirrorsReferencePropertyId == _valueData.MirrorsReferencePropertyId)
				{
					return;
				}
				var old = _valueData.MirrorsReferencePropertyId;
				_valueData.MirrorsReferencePropertyId = mirrorsReferencePropertyId;
				OnPropertyChanged(LocationPropertyDescriptor.MirrorsReferenceOnlineAddress, old);
			}
		}

		public string Notes
		{
			get => _valueData.Notes;
			set
			{
				// The value is cleaned before the ordinal comparison, and an event is raised only
				// when the stored notes really change.
				value = LocationPropertyDescriptor.Notes.Clean(value);
				if (string.CompareOrdinal(value, _valueData.Notes) != 0)
				{
					string old = _valueData.Notes;
					_valueData.Notes = value;
					OnPropertyChanged(LocationPropertyDescriptor.Notes, old);
				}
			}
		}


		public PreviewBehaviour PreviewBehaviour
		{
			get => _valueData.PreviewBehaviour;
			set
			{
				// Unchanged values raise no event.
				if (value == _valueData.PreviewBehaviour)
				{
					return;
				}
				var old = _valueData.PreviewBehaviour;
				_valueData.PreviewBehaviour = value;
				OnPropertyChanged(LocationPropertyDescriptor.PreviewBehaviour, old);
			}
		}
		public Reference Reference => _reference;

		/// <summary>
		/// For Internal Usage Only: Contains xml data that was not understood by this version of Citavi and cannot be saved without loosing this data.
		/// </summary>
		internal XmlDocument ReservedData
		{
			// The XML is parsed on first access and kept in _reservedData. An empty string gives
			// null, and parse failures are logged and also give null.
			get
			{
				if (_reservedData != null)
				{
					return _reservedData;
				}
				var xml = _valueData.ReservedData;
				if (string.IsNullOrEmpty(xml))
				{
					return null;
				}
				try
				{
					_reservedData = new XmlDocument();
					_reservedData.LoadFromString(xml);
					return _reservedData;
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception);
					return null;
				}
			}
		}

		/// <summary>
		/// A plain property; the full-text database methods in this class read and write the
		/// database directly and do not use it.
		/// </summary>
		public string FullText { set; get; }

		#endregion

		#region IResortAfterItemChange<Location> Members

		/// <summary>
		/// Checks whether the collection has to be sorted after changes to the supplied reference.
		/// </summary>
		/// <param name="e">An object describing the change.</param>
		/// <returns>True if the collection does not have to be re-sorted.</returns>
		bool IResortAfterItemChange<Location>.SuppressResort(PropertyChangedEventArgs<Location> e)
		{
			// Changes without a location descriptor always force a re-sort.
			var property = e.Property as LocationPropertyDescriptor;
			if (property is null)
			{
				return false;
			}
			// do not re-sort after these properties were changed:
			switch (property.PropertyId)
			{
				// Links, annotations, the dummy flag, the mirror and the preview behaviour do not
				// appear in CompareTo, so changing them cannot move the item.
				case LocationPropertyId.EntityLinks:
				case LocationPropertyId.Annotations:
				case LocationPropertyId.IsDummy:
				case LocationPropertyId.MirrorsReferenceOnlineAddress:
				case LocationPropertyId.PreviewBehaviour:
					return true;
			}

			return false;
		}

		#endregion

		#region IComparable<ReferenceExtension> Members

		/// <summary>
		/// Compares the specified other.
		/// </summary>
		/// <param name="other">The other item that should be compared to the current item.</param>
		public int CompareTo(Location other)
		{
			// A null other sorts before this one. Otherwise the location type decides first, and
			// then the fields for that type are compared in turn.
			if (other == null)
			{
				return 1;
			}
			//when empty: show last
			var compare = LocationPropertyDescriptor.LocationType.Compare(this, other);
			if (compare != 0)
			{
				return compare;
			}
			switch (_valueData.LocationType)
			{
				case LocationType.ElectronicAddress:
					compare = LocationPropertyDescriptor.Address.Compare(this, other);
					break;
				case LocationType.Library:
					// Locations without a library go after those with one. For example, comparing
					// a location without a library to one with a library gives 1.
					if (this.Library == null)
					{
						// this should not happen
						if (other.Library != null)
						{
							compare = 1; // move empty to the end
						}
					}
					else
					{
						if (other.Library == null)
						{
							compare = -1; // move this one to the front
						}
					}
					// Only when library presence is equal do the library, then the call number,
					// then the reference decide.
					if (compare == 0)
					{
						compare = LocationPropertyDescriptor.Library.Compare(this, other);
					}
					if (compare == 0)
					{
						compare = LocationPropertyDescriptor.CallNumber.Compare(this, other);
					}

					if (compare == 0)
					{
						compare = LocationPropertyDescriptor.Reference.Compare(this, other);
					}

					break;
				case LocationType.PrivateCollection:
					// Private collections compare the address, then the call number, then the
					// reference. Electronic locations compare only the address.
					compare = LocationPropertyDescriptor.Address.Compare(this, other);
					if (compare == 0)
					{
						compare = LocationPropertyDescriptor.CallNumber.Compare(this, other);
					}

					if (compare == 0)
					{
						compare = LocationPropertyDescriptor.Reference.Compare(this, other);
					}

					break;
			}
			return compare;
		}

		#endregion

		#region IListItem Metthods

		/// <summary>
		/// Downloads the full text extraction.
		/// </summary>
		/// <param name="progress">The progress.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <exception cref="System.NotSupportedException">Only supported in ProjectType DesktopCloud</exception>
		public async Task<FullTextExtraction> DownloadFullTextExtractionAsync(IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Only DesktopCloud projects support this. A web job returns the access data for a
			// temporary container, and the extraction is stored there as a zipped UTF-8 JSON blob
			// named after this location's id.
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				throw new NotSupportedException("Only supported in ProjectType DesktopCloud");
			}

			var parameter = new Dictionary<string, string>();
			// The job looks up the extraction by location id.
			parameter.Add("LocationId", this.Id.ToString());

			var task = new CitaviWebJob(Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "DownloadFullText");

			var result = await task.RunAsync(parameter, cancellationToken, progress);

			// Null is returned when the job gives no container access, the blob does not exist, or
			// the unzipped JSON is empty.
			if (result != null
				&& result.TryGetValue("TemporaryContainerAccess", out string key))
			{
				var access = JsonConvert.DeserializeObject<AzureBlobAccess>(key);

				// The container URI and shared access signature are concatenated into one
				// authorized URI.
				var container = new global::Azure.Storage.Blobs.BlobContainerClient(new Uri(access.Uri + access.SharedAccessSignature));
				var blob = container.GetBlockBlobClient(this.Id.ToString());

				if (await blob.ExistsAsync())
				{
					byte[] buffer;
					// The whole blob is read into memory before it is unzipped.
					using (var stream = new MemoryStream())
					{
						using (var pstream = new System.IO.ProgressStream(stream, new Progress<int>(i => progress.ReportSafe(Strings.Location_DownloadingFullText, i))))
						{
							await blob.DownloadToAsync(stream);
							buffer = stream.ToArray();
						}
					}

					using (var stream = new MemoryStream())
					{
						using (var memorystream = new MemoryStream(buffer))
						{
							await memorystream.UnZipToStreamAsync(stream);
						}

						// The unzipped bytes are decoded as UTF-8 JSON and copied into a
						// FullTextExtraction that points back to this location.
						var jsonString = Encoding.UTF8.GetString(stream.ToArray());
						if (string.IsNullOrEmpty(jsonString) == false)
						{
							var extraction = JsonConvert.DeserializeObject<CloudFullTextExtraction>(jsonString);
							return new FullTextExtraction { Info = extraction.Info, Result = extraction.ExtractionResult, Text = extraction.Text, Location = this };
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Library and private-collection locations have fixed icons. For electronic locations the
		/// icon depends on the attachment state or on the resolved URI.
		/// </summary>
		public Bitmap GetIcon()
		{
			switch (_valueData.LocationType)
			{
				case LocationType.PrivateCollection:
					{
						return Properties.Resources.LocationPrivateCollection;
					}
				case LocationType.Library:
					{
						return Properties.Resources.Library;
					}
				default:
					{
						switch (Address.LinkedResourceType)
						{
							case LinkedResourceType.AttachmentRemote:
								// Remote attachments that are still uploading show the
								// running-cloud icon.
								if (Address.LinkedResourceStatus == LinkedResourceStatus.Attaching || Address.LinkedResourceStatus == LinkedResourceStatus.WaitingForServerTransaction)
								{
									return Properties.Resources.CloudRun_16;
								}
								if (Address.LinkedResourceStatus == LinkedResourceStatus.Attached)
								{
									// The caching status is refreshed before it is read, so the
									// icon reflects the local cache at this moment.
									Address.RefreshCachingStatus();
									if (Address.CachingStatus == CachingStatus.Waiting)
									{
										// When a file is waiting to be cached while the connection
										// is offline, a warning icon is shown instead of the plain
										// cloud icon.
										if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Offline)
										{
											return Properties.Resources.CloudWarning_16x;
										}

										return Properties.Resources.CloudFile_16;
									}

									if (Address.CachingStatus == CachingStatus.Running)
									{
										return Properties.Resources.CloudRun_16;
									}
								}
								else if (Address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error))
								{
									return Properties.Resources.CloudError_16;
								}
								// Other attachment states fall through to the icon of the resolved
								// URI.
								break;
							case LinkedResourceType.Empty:
							case LinkedResourceType.NotAnUri:
								return Properties.Resources.Unknown_16;
						}

						// The resolved URI supplies the icon, for example the file-type icon of a
						// local document; unresolvable addresses get the unknown icon.
						var overridenUri = Address.Resolve();
						if(overridenUri != null)
						{
							return (Bitmap)overridenUri.GetIcon(UriUtility.IconSize.Small);
						}

						return Properties.Resources.Unknown_16;
					}
			}
		}

		public PreviewBehaviour GetPreviewBehaviourResolved()
		{
			// Explicit settings are returned unchanged; only Auto is worked out here.
			if (this.PreviewBehaviour != PreviewBehaviour.Auto)
			{
				return this.PreviewBehaviour;
			}

			// Non-electronic or unresolvable locations show the entry page.
			if (_valueData.LocationType != LocationType.ElectronicAddress || Address.Resolve() == null)
			{
				return PreviewBehaviour.ShowEntryPage;
			}

			var url = Address.Resolve();
			// Only a local file with a ".pdf" extension, in any case, skips the entry page. Remote
			// PDFs still show it.
			if (url.IsFile && Path.GetExtension(url.GetLocalPathSafe()).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
			{
				return PreviewBehaviour.SkipEntryPage;
			}

			return PreviewBehaviour.ShowEntryPage;
		}

		#endregion

		#region ICitaviEntity Members

		public override IEnumerable<EntityLink> GetEntityLinksDeep()
		{
			// The location's own links plus those of every annotation, with duplicates removed.
			return EntityLinks.Concat(Annotations.SelectMany(annotation => annotation.GetEntityLinksDeep(), (annotation, entityLink) => entityLink)).Distinct();
		}

		#endregion

		/// <summary>
		/// Reads the property through its descriptor, so it works by id in the same way as
		/// SetValue.
		/// </summary>
		public object GetValue(LocationPropertyId propertyId) => LocationPropertyDescriptor.GetPropertyDescriptor(propertyId).GetValue(this);

		/// <summary>
		/// Tries to load the full extraction.
		/// </summary>
		/// <returns>The FullTextExtraction.</returns>
		public async Task<FullTextExtraction> LoadFullTextExtractionAsync()
		{
			// Never throws. Every failure, including the precondition checks, is caught and
			// returned as UnexpectedError with the exception attached.
			var result = new FullTextExtraction();
			try
			{
				if (IsBound == false)
				{
					throw new InvalidOperationException("FullText is not available for this location.");
				}

				// Only SQL Server projects with full-text search enabled store extractions in the
				// Location table.
				if (Project.ProjectType != ProjectType.DesktopSqlServer || Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled == false)
				{
					throw new InvalidOperationException("FullText is not available for this location.");
				}

				using (var connection = Project.DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnection())
				using (var command = connection.CreateCommand())
				{
					// ReplaceSchema substitutes the project's schema for the [Schema] placeholder,
					// and the nolock hint reads without waiting for locks.
					command.CommandText = Project.PersistenceManager.ReplaceSchema("select [FullText], [FullTextExtractionResult], [FullTextExtractionInfo] from [Schema].Location (nolock) where ID = @ID");
					// The timeout comes from the SqlCommandTimeout app setting. A missing or
					// non-numeric value throws, which the catch turns into UnexpectedError.
					command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
					command.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Value = this.Id;
					using (var dataReader = await command.ExecuteReaderAsync())
					{
						if (await dataReader.ReadAsync())
						{
							// Columns are read by position in the order of the select list. NULL
							// info and text become empty strings, and a NULL result becomes None.
							result.Info = dataReader.IsDBNull(2) ? string.Empty : dataReader.GetString(2);
							result.Location = this;
							result.Result = dataReader.IsDBNull(1) ? FullTextExtractionResult.None : dataReader.GetString(1).ParseEnum<FullTextExtractionResult>();
							result.Text = dataReader.IsDBNull(0) ? string.Empty : dataReader.GetString(0);
						}
						else
						{
							// A missing row means no extraction has been stored and is reported as
							// None, not as an error.
							result.Result = FullTextExtractionResult.None;
						}
					}
				}
			}
			catch (Exception exception)
			{
				result.Result = FullTextExtractionResult.UnexpectedError;
				result.Error = exception;
			}

			return result;
		}

		/// <summary>
		/// _library must be non-null, which every caller checks. Each subscribe has to be matched
		/// by one unsubscribe, or library events keep reaching this location.
		/// </summary>
		internal void ObserveLibrary(bool start)
		{
			if (start)
			{
				_library.PropertyChanged += library_PropertyChanged;
			}
			else
			{
				_library.PropertyChanged -= library_PropertyChanged;
			}
		}

		/// <summary>
		/// This method must release all events and handlers from the containing object graph.
		/// Make sure, that you call this method only when you are sure that no more events need to fire.
		/// </summary>
		internal override void ReleaseEvents()
		{
			// Clears the base events and the legacy event, then detaches from the library so that
			// it no longer refers to this location through its handler.
			this.ReleaseBaseEvents();
#pragma warning disable CS0618 // Type or member is obsolete
			LegacyPropertyChanged = null;
#pragma warning restore CS0618 // Type or member is obsolete
			if (_library != null)
			{
				ObserveLibrary(false);
			}
		}

		/// <summary>
		/// Replaces the content by an edit item.
		/// </summary>
		/// <param name="editItem">The edit item.</param>
		public void ReplaceContentByEditItem(Location editItem, out bool change)
		{
			// Public form that reports through the out flag whether anything changed.
			change = ReplaceContentByEditItem(editItem, ReplaceContentByEditItemOption.Standard);
		}

		/// <summary>
		/// Replaces the content by an edit item.
		/// Do not publicise this method!
		/// </summary>
		/// <param name="editItem">The edit item.</param>
		/// <returns>True if change occurred in any of the properties, False otherwise.</returns>
		internal bool ReplaceContentByEditItem(Location editItem, ReplaceContentByEditItemOption replaceContentOption)
		{
			// If any simple value differs, the whole value holder is replaced by a clone of the
			// edit item's, not field by field.
			var changedPropertyIds = _valueData.GetChanges(editItem._valueData).ToList();
			var hasChange = changedPropertyIds.Any();
			if (hasChange)
			{
				_valueData = editItem._valueData.Clone(this);
				hasChange = true;
			}

			// Libraries are compared by id. A different one is looked up in the project, or
			// created with its original id, and then set through the Library setter; if it cannot
			// be found, it is skipped.
			if (!IdEqualityComparer.Default.Equals(_library, editItem._library))
			{
				hasChange = true;
				ReplaceContentByEditItemUtility.ReplaceContentByEditItem(this, editItem, item => item._library, (item, subItem) => item.Library = subItem, project => project.Libraries, replaceContentOption, template => new Library(Project, template, CitaviEntityCloneOptions.RetainOriginalId), skipWhenNotFound: true);
				changedPropertyIds.Add(LocationPropertyDescriptor.Library);
			}

			if (LocationType == LocationType.PrivateCollection)
			{
				// For private collections the address is compared by its original string,
				// ordinally. A null original string on this address always counts as a change.
				if (Address.OriginalString?.Equals(editItem.Address.OriginalString, StringComparison.Ordinal) != true)
				{
					hasChange = true;
					Address = editItem.Address;
					changedPropertyIds.Add(LocationPropertyDescriptor.Library);
				}
			}

			// Events are raised only after all changes are applied, with null as the old value.
			foreach (var propertyChange in changedPropertyIds)
			{
				OnPropertyChanged(propertyChange, null);
			}

			return hasChange;
		}

		public void ResolveFolderLocation(AttachmentAction attachmentAction = AttachmentAction.Copy)
		{
			// Throws unless the address resolves to an existing directory.
			if (!IsExistingFolderLocation)
			{
				throw new InvalidOperationException("Location is not an existing folder");
			}

			// Moving files into the project is only kept for SQLite projects; every other project
			// type copies them.
			if (attachmentAction == AttachmentAction.MoveIntoProject && Project.ProjectType != ProjectType.DesktopSQLite)
			{
				attachmentAction = AttachmentAction.Copy;
			}

			var directory = Address.Resolve().GetDirectoryInfo();
			// Adds one location per file directly inside the folder, without subfolders, with
			// automatic naming. The folder location itself stays.
			foreach (var file in directory.GetFiles())
			{
				Reference.Locations.Add(file.FullName, attachmentAction, AttachmentNaming.Auto);
			}
		}

		/// <summary>
		/// Save the specified pdf extraction.
		/// </summary>
		/// <param name="fullTextExtraction"></param>
		public async Task SaveFullExtractionAsync(FullTextExtraction fullTextExtraction)
		{
			// Same preconditions as LoadFullTextExtractionAsync, but failures are thrown to the
			// caller instead of being put in a result.
			if (fullTextExtraction == null)
			{
				throw new ArgumentNullException("fullTextExtraction");
			}

			if (IsBound == false)
			{
				throw new InvalidOperationException("FullText is not available for this location.");
			}

			if (Project.ProjectType != ProjectType.DesktopSqlServer || Project.DesktopProjectConfiguration.SqlServerProjectInfo.IsFullTextSearchEnabled == false)
			{
				throw new InvalidOperationException("FullText is not available for this location.");
			}

			using (var connection = await Project.DesktopProjectConfiguration.SqlServerProjectInfo.SqlServerInfo.CreateAndOpenConnectionAsync())
			using (var command = connection.CreateCommand())
			{
				command.CommandText = Project.PersistenceManager.ReplaceSchema("update [Schema].Location set [FullText] = @FullText, [FullTextExtractionResult] = @ExtractionResult, [FullTextExtractionInfo] = @ExtractionInfo where ID = @ID");
				command.CommandTimeout = int.Parse(ConfigurationManager.AppSettings["SqlCommandTimeout"]);
				command.Parameters.Add("@ID", SqlDbType.UniqueIdentifier).Value = this.Id;
				// GetDBValue converts the text and info for the parameters, and the result is
				// stored as its enum name in a column of at most 50 characters.
				command.Parameters.Add("@FullText", SqlDbType.NVarChar).Value = fullTextExtraction.Text.GetDBValue();
				command.Parameters.Add("@ExtractionResult", SqlDbType.NVarChar, 50).Value = fullTextExtraction.Result.ToString();
				command.Parameters.Add("@ExtractionInfo", SqlDbType.NVarChar).Value = fullTextExtraction.Info.GetDBValue();

				await command.ExecuteNonQueryAsync();
			}
		}

		internal void SetAddress(LinkedResource value, bool notifyParent)
		{
			// While the location is bound and holds a file, attachment or remote address,
			// replacing it throws NotSupportedException. Only empty or other kinds of address can
			// be swapped in place.
			if (_address != null && value != null && IsBound)
			{
				switch (_address.LinkedResourceType)
				{
					case LinkedResourceType.AbsoluteFileUri:
					case LinkedResourceType.RelativeFileUri:
					case LinkedResourceType.AttachmentFile:
					case LinkedResourceType.AttachmentRemote:
					case LinkedResourceType.RemoteUri:
						throw new NotSupportedException();
				}
			}
			if (value is null)
			{
				// Null is stored as an empty resource, so _address is never null after this call.
				value = new LinkedResource(LinkedResourceType.Empty, null, null, null);
			}
			if (value.ParentInternal == null)
			{
				value.ParentInternal = this;
			}
			else if (value.ParentInternal != this)
			{
				// A resource owned by another entity is copied, so each location owns its own
				// address object.
				value = value.Clone(this as IHasLinkedResourceInternal, LinkedResourceCloneOption.Copy, false);
			}
			//if the value stays the same: do nothing at all
			if (value.Equals(_address))
			{
				return;
			}
			// Non-empty old addresses are detached. When _address is null the check passes, but
			// the null-conditional call does nothing.
			if (_address?.LinkedResourceType != LinkedResourceType.Empty)
			{
				_address?.DetachAsync();
			}
			object old = _address;
			_address = value;
			if (IsBound)
			{
				// Attachment work runs only for bound locations, and the detach and attach tasks
				// are not awaited here.
				_address?.AttachAsync();
			}
			OnPropertyChanged(LocationPropertyDescriptor.Address, old);
			// When this location mirrors a reference field, the reference is updated without
			// calling back, which the false argument signals.
			if (notifyParent && _valueData.MirrorsReferencePropertyId != ReferencePropertyId.None)
			{
				if (_valueData.MirrorsReferencePropertyId == ReferencePropertyId.OnlineAddress)
				{
					// The online address is mirrored only while the address is a remote URI. Any
					// other kind ends the mirroring.
					if (_address.LinkedResourceType == LinkedResourceType.RemoteUri)
					{
						_reference.SetOnlineAddress(_address.OriginalString, MirrorsReferenceOnlineAddress, false);
					}
					else
					{
						MirrorsReferenceOnlineAddress = null;
					}
				}
				// Doi and PubMedId mirrors are kept only while the address still has that form.
				else if ((_valueData.MirrorsReferencePropertyId == ReferencePropertyId.Doi && _address.IsDoi()) ||
					(_valueData.MirrorsReferencePropertyId == ReferencePropertyId.PubMedId && _address.IsPubMedId()))
				{
					_reference.SetOnlineAddress(_address.OriginalString, MirrorsReferenceOnlineAddress, false);
				}
				else
				{
					// If the address no longer fits the mirrored Doi or PubMedId form, the
					// reference field is cleared and the mirror removed.
					_reference.SetOnlineAddress(string.Empty, MirrorsReferenceOnlineAddress, false);
					MirrorsReferenceOnlineAddress = null;
				}
			}
		}

		/// <summary>
		/// Writes the property through its descriptor, so its setter logic and events still apply.
		/// </summary>
		public void SetValue(LocationPropertyId propertyId, object value) => LocationPropertyDescriptor.GetPropertyDescriptor(propertyId).SetValue(this, value);

		/// <summary>
		/// Sets a password for the document identified by this location. An empty string removes the current password.
		/// Only works for Cloud projects. Removes existing passwords if a blank one is given.
		/// The password is encrypted with the internal Citavi certificate.
		/// </summary>
		/// <param name="password">The new password.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public async Task SetPassword(string password)
		{
			// Only DesktopCloud projects support this; other project types throw
			// NotSupportedException.
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				throw new NotSupportedException();
			}

			var blob = _address.GetBlob();
			var metadata = (await blob.GetPropertiesAsync()).Value.Metadata;

			// Nothing is written when the blob has no metadata or already carries a PdfPassword
			// entry.
			if (metadata == null)
			{
				return;
			}

			if (metadata.ContainsKey("PdfPassword"))
			{
				return;
			}

			var certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2();
			// The certificate is loaded from the embedded resource, and the password is encrypted
			// with it.
			certificate.Import(Properties.Resources.CitaviLicense);

			// The encrypted password is URL-encoded so it can be stored as a blob metadata value.
			var encryptedPassword = HttpUtility.UrlEncode(SecurityUtility.EncryptWithCertificate(password, certificate, false));

			metadata.Add("PdfPassword", encryptedPassword);
			await blob.SetMetadataAsync(metadata);
		}

		/// <summary>
		/// Returns the string to show in the list.
		/// </summary>
		/// <returns>Prepared string to show.</returns>
		public override string ToString()
		{
			// Falls back to the localized not-available text when FullName is empty.
			var fullName = FullName;
			if (!string.IsNullOrEmpty(fullName))
			{
				return fullName;
			}
			return Strings.NA;
		}

		/// <summary>
		/// Tries to find a file location, that has same name, or same size or same full text extraction.
		/// </summary>
		public async Task<Location> TryFindEqualFileLocation(IEnumerable<Location> locations)
		{
			// Searches the candidates in three passes: equal file length, then equal file name,
			// then equal SHA-1 hash of the extracted full text. The first match found is returned.
			if (LinkedResource.IsNullOrEmpty(Address))
			{
				return null;
			}

			// Links that are not URIs and remote links have no local file to compare, so no match
			// is searched.
			if (Address.LinkedResourceType == LinkedResourceType.NotAnUri || Address.LinkedResourceType == LinkedResourceType.RemoteUri)
			{
				return null;
			}

			// The file is cached first, so attachments resolve to a readable local path.
			await Address.CacheAsync();

			var locationFileInfo = new FileInfo(Address.Resolve().GetLocalPathSafe());
			var filterLocations = locations.Where(i => !LinkedResource.IsNullOrEmpty(i.Address)).ToList();
			Dictionary<Location, FileInfo> fileInfoCache = new Dictionary<Location, FileInfo>();

			// The length pass, which also fills fileInfoCache, runs only when this file exists.
			// When it does not, the cache stays empty and the method returns null.
			if (locationFileInfo.Exists)
			{
				//try simple length equal check
				foreach (var location in filterLocations)
				{
					try
					{
						switch (location.Address.LinkedResourceType)
						{
							// Only file and attachment candidates are cached and compared. Other
							// candidates are skipped and never reach the name or full-text pass.
							case LinkedResourceType.AbsoluteFileUri:
							case LinkedResourceType.RelativeFileUri:
							case LinkedResourceType.AttachmentFile:
							case LinkedResourceType.AttachmentRemote:
								await location.Address.CacheAsync();
								break;
							default:
								continue;
						}

						var info = new FileInfo(location.Address.Resolve().GetLocalPathSafe());
						// Dictionary.Add throws for a location that appears twice in the list.
						// That exception is caught below and the duplicate is skipped.
						fileInfoCache.Add(location, info);

						// The first candidate that exists with the same byte length is returned at
						// once, before any name or text comparison.
						if (info.Exists && info.Length == locationFileInfo.Length)
						{
							return location;
						}
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception, SeverityLevel.Information);
					}
				}
			}

			// The first cached candidate that shares this file name counts as a match.
			var findByName = fileInfoCache.FirstOrDefault(i => i.Value.Name == locationFileInfo.Name);
			// FirstOrDefault on a dictionary returns a pair with a null key when nothing matches,
			// which is what this checks.
			if (findByName.Key != null)
			{
				return findByName.Key;
			}

			//try full text
			if (locationFileInfo.Exists)
			{
				FullTextExtraction locationFullTextExtraction = null;

				try
				{
					using (var stream = locationFileInfo.OpenRead())
					{
						// The extractor is chosen by extension: ".pdf" and ".epub" have their own,
						// and anything else goes through IFilter.
						switch (locationFileInfo.Extension.ToLowerInvariant())
						{
							case ".pdf":
								{
									locationFullTextExtraction = FullTextManager.ExtractPdf(stream, null);
									break;
								}
							case ".epub":
								{
									locationFullTextExtraction = FullTextManager.ExtractEPub(stream);
									break;
								}
							default:
								{
									locationFullTextExtraction = await FullTextManager.ExtractWithIFilterAsync(stream, locationFileInfo.Extension);
									break;
								}
						}
					}
				}
				catch (Exception exception)
				{
					Telemetry.TrackException(exception, SeverityLevel.Information);
				}

				// If this file's own text cannot be extracted, nothing can be compared and null is
				// returned.
				if (locationFullTextExtraction?.Result != FullTextExtractionResult.Success)
				{
					return null;
				}

				// The hashes compare the extracted text, so files with different bytes but the
				// same text still match.
				var locationCheckHash = SecurityUtility.GetSha1Hash(locationFullTextExtraction.Text);

				foreach (var item in fileInfoCache)
				{
					if (item.Value.Exists)
					{
						FullTextExtraction extraction = null;

						try
						{
							using (var stream = item.Value.OpenRead())
							{
								switch (item.Value.Extension.ToLowerInvariant())
								{
									case ".pdf":
										{
											extraction = FullTextManager.ExtractPdf(stream, null);
											break;
										}
									case ".epub":
										{
											extraction = FullTextManager.ExtractEPub(stream);
											break;
										}
									default:
										{
											extraction = await FullTextManager.ExtractWithIFilterAsync(stream, item.Value.Extension);
											break;
										}
								}
							}

							// Candidates whose extraction fails are skipped; exceptions during
							// extraction are logged and also skipped.
							if (extraction?.Result != FullTextExtractionResult.Success)
							{
								continue;
							}

							var cacheFilehash = SecurityUtility.GetSha1Hash(extraction.Text);
							if (locationCheckHash == cacheFilehash)
							{
								return item.Key;
							}
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception);
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Updates the LookupLocation text of the current reference.
		/// </summary>
		/// <param name="retrievalDefinitionName">Name of the retrieval definition.</param>
		public void UpdateLookupText(string retrievalDefinitionName)
		{
			// Updates the retrieval date in the notes, removes the line that names the retrieval
			// definition, and clears the notes entirely when at most one line remains.
			string note = Notes;

			// The starting value is overwritten by TryParse and only matters if that call leaves
			// it unchanged.
			DateTime retrievalDate = DateTime.Now;
			if (DateTimeInformation.TryParse(note, out retrievalDate))
			{
				// The short date string of the parsed date is replaced by the current time,
				// formatted with the user's date and time setting.
				note = note.Replace(retrievalDate.ToShortDateString(), DateTime.Now.ToString(Project.Engine.Settings.General.DateTimeFormat));
			}

			// The definition name is used as a regular-expression pattern in multiline mode, so
			// only a line that matches it exactly is removed, and special characters in the name
			// act as pattern syntax.
			note = System.Text.RegularExpressions.Regex.Replace(note, "^" + retrievalDefinitionName + "$", string.Empty, System.Text.RegularExpressions.RegexOptions.Multiline);
			note = note.Trim();

			if (note.IndexOf("\n") == -1) //nur eine Zeile mehr übrig
			{
				note = string.Empty;
			}

			// Goes through the Notes setter, so the notes are cleaned and an event is raised only
			// when they change.
			this.Notes = note;
		}

		/// <summary>
		/// Applies property values received from other users. The id is never changed, remote
		/// attachment addresses get their own handling, and every other property is set either
		/// through its descriptor or as a raw database value followed by an event.
		/// </summary>
		internal void UpdateMultiUserChanges(IEnumerable<PropertyValuePair<Location>> propertyValues)
		{
			foreach (var propertyValue in propertyValues)
			{
				LocationPropertyDescriptor property = (LocationPropertyDescriptor)propertyValue.Property;
				if (property == LocationPropertyDescriptor.Id)
				{
					continue;
				}
				// For a remote attachment, the incoming address only updates the attach status and
				// the cache; _address is never replaced by a plain assignment from the descriptor.
				if (property == LocationPropertyDescriptor.Address && _address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
				{
					try
					{
						// While this side is still attaching, the incoming JSON tells whether the
						// other side finished. Empty or unreadable JSON marks the attach as
						// failed.
						if (!_address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached))
						{
							if (!string.IsNullOrEmpty(propertyValue.Value?.ToString()))
							{
								try
								{
									var linkedResourceStatus = JsonConvert.DeserializeObject<LinkedResource>(propertyValue.Value.ToString());
									if (linkedResourceStatus.LinkedResourceStatus == LinkedResourceStatus.Attached)
									{
										_address.SetAttachingCompleted(linkedResourceStatus.UriString);
									}
									else
									{
										_address.SetAttachingFailed(linkedResourceStatus.ErrorMessage, null);
									}
								}
								catch
								{
									_address.SetAttachingFailed(null, null);
								}
							}
							else
							{
								_address.SetAttachingFailed(null, null);
							}
						}
						else
						{
							// An attached address is replaced only when the incoming one points to
							// the other kind of local cache. The old cache file is then deleted in
							// a background task.
							var valueJsonString = propertyValue.Value?.ToString();
							LinkedResource linkedResource = null;

							if (!string.IsNullOrEmpty(valueJsonString))
							{
								linkedResource = CitaviJsonConvert.DeserializeObject<LinkedResource>(valueJsonString);
							}

							//Handle case if the local project received an attachment from different project which was attached in
							// either cloud cache or project cache
							if (!LinkedResource.IsNullOrEmpty(linkedResource) &&
								_address.IsLocalCloudProjectFileLink != linkedResource.IsLocalCloudProjectFileLink)
							{
								//Store old file path to clean up this file
								var oldCacheFilePath = default(string);

								if (_address.CachingStatus == CachingStatus.Available)
								{
									oldCacheFilePath = _address.CacheFilePath;
								}

								_address = linkedResource;

								_address.ParentInternal = this;

								if (!string.IsNullOrEmpty(oldCacheFilePath))
								{
									var deleteTask = new DeleteFileTask(oldCacheFilePath);
									deleteTask.Start();
								}
							}
							else
							{
								// Update only the file properties
								_address.FetchAttributesFromBlob(_address.GetBlob());

								_address.RefreshCachingStatus();

								if (_address.CachingStatus == CachingStatus.Available)
								{
									_address.SetPropertiesForCacheFile(_address.CacheFilePath);
								}
							}

							// The notification passes track false, so this remote update does not
							// mark the location as modified here.
							_address.ParentInternal.NotifyChange(false, true);
						}
					}
					catch (Exception exception)
					{
						// Failures are logged and the remaining property values are still applied.
						Telemetry.TrackException(exception, SeverityLevel.Warning);
					}
					continue;
				}

				var tableFieldDescriptor = property.CorrespondingTableFieldDescriptor;

				// Properties without a table field, and the library, are set through their
				// descriptor so that all setter side effects run. The rest are written as raw
				// database values.
				bool setValue = tableFieldDescriptor == null;

				//if a library is replaced all other changes can be ignored
				if (property.PropertyId == LocationPropertyId.Library)
				{
					setValue = true;
				}

				if (setValue)
				{
					property.SetValue(this, propertyValue.Value);
					continue;
				}

				// The old value is read before the raw write, so the event carries it.
				var currentValue = GetValue(property.PropertyId);

				tableFieldDescriptor.SetValueFromDb(this, propertyValue.Value);
				OnPropertyChanged(property, currentValue);
			}
		}

		/// <summary>
		/// Uploads the full text.
		/// </summary>
		/// <param name="fullText">The full text.</param>
		/// <param name="progress">The progress.</param>
		/// <param name="cancellationToken">The cancellation token.</param>
		/// <exception cref="System.NotSupportedException">Only supported in ProjectType DesktopCloud</exception>
		/// <exception cref="System.Exception">The blob does not exist.</exception>

		#region Multiuser Methods

		public async Task UploadFullTextAsync(string fullText, IProgress<PercentageAndTextProgressInfo> progress, CancellationToken cancellationToken)
		{
			// Only DesktopCloud projects support this. The text is zipped and uploaded to a blob
			// named by the location id in a temporary container, and then a web job is started
			// with the container name and the location id.
			if (Project.ProjectType != ProjectType.DesktopCloud)
			{
				throw new NotSupportedException("Only supported in ProjectType DesktopCloud");
			}

			// Preparation reports 5 percent; the upload covers the rest.
			progress.ReportSafe(Strings.Location_PreparingFullTextUpload, 5);

			var temporaryContainerKey = await Project.DesktopProjectConfiguration.CloudProjectInfo.GetTemporaryContainerAsync();

			var container = new global::Azure.Storage.Blobs.BlobContainerClient(new Uri(temporaryContainerKey.Uri + temporaryContainerKey.SharedAccessSignature));
			var blob = container.GetBlockBlobClient(this.Id.ToString());

			// The blob must already exist in the temporary container, or the method throws.
			if (await blob.ExistsAsync())
			{
				using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(fullText)))
				{
					using (var zipStream = new MemoryStream())
					{
						await memoryStream.ZipToStreamAsync(zipStream, CompressionLevel.Optimal);
						// Upload progress is mapped from 0–100 onto 5–100. For example, 50 percent
						// uploaded reports 5 + 50 × 0.95 = 52.5, cast to 52.
						var uploader = new AzureBlockBlobUploader(blob, new Progress<int>(i => progress.ReportSafe(Strings.Location_UploadingFullText, (int)(5 + i * 0.95))));
						await uploader.ExecuteAsync(zipStream, cancellationToken);
					}
				}

				var parameter = new Dictionary<string, string>();
				parameter.Add("TemporaryKey", container.Name);
				parameter.Add("LocationId", this.Id.ToString());

				var task = new CitaviWebJob(Project.DesktopProjectConfiguration.CloudProjectInfo.WebApiClient, "UploadFullText");

				// The web job receives the temporary container's name, and the location id tells
				// it which extraction the blob belongs to.
				await task.RunAsync(parameter, cancellationToken, progress);
			}
			else
			{
				throw new Exception("The blob does not exist.");
			}
		}

		internal IEnumerable<(PropertyValuePair<Location> propertyValue, bool willUpdate)> WillUpdateMultiUserChanges(IEnumerable<PropertyValuePair<Location>> propertyValues)
		{
			// A lazy iterator: each pair is worked out when it is enumerated, against the
			// location's state at that moment. It follows the same branches as
			// UpdateMultiUserChanges without changing anything.
			foreach (var propertyValue in propertyValues)
			{
				var property = (LocationPropertyDescriptor)propertyValue.Property;

				if (property == LocationPropertyDescriptor.Id) continue;

				// Remote attachment addresses are always reported as updating.
				if (property == LocationPropertyDescriptor.Address && _address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
				{
					yield return (propertyValue, true); continue;
				}

				// Properties without a location table field ask their descriptor whether the value
				// would change; the rest ask the table field.
				if (property.CorrespondingTableFieldDescriptor is not LocationTableFieldDescriptor tableFieldDescriptor)
				{
					yield return (propertyValue, property.WillUpdate(this, propertyValue.Value)); continue;
				}

				yield return (propertyValue, tableFieldDescriptor.WillUpdate(this, propertyValue.Value));
			}
		}

		#endregion

		#region Events

		internal void Annotations_CollectionChanged(object sender, CollectionChangedEventArgs<Annotation> e)
		{
			// Annotation collection changes are tracked and carry the collection event as trigger.
			OnPropertyChanged(LocationPropertyDescriptor.Annotations, null, e, null, true);
		}

		private void library_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only events sent by a Library are forwarded.
			if (!(sender is Library))
			{
				return;
			}
			var cpcea = e as CitaviPropertyChangedEventArgs;
			if (cpcea != null && cpcea.PropertyDescriptor != null)
			{
				// Changes to the library's Locations list are not forwarded; the Library setter
				// itself edits that list.
				if (cpcea.PropertyDescriptor == LibraryPropertyDescriptor.Locations)
				{
					return;
				}
			}

			// Other library edits are re-raised as a change of this location's Library property,
			// without tracking, so they do not mark the location as modified.
			OnPropertyChanged(LocationPropertyDescriptor.Library, null, null, cpcea, false);
		}

		event EventHandler ICitaviEntity.PropertyChanged
		{
			// The non-generic entity event shares the backing delegate field used by the base
			// class.
			add => _entityPropertyChanged += value;
			remove => _entityPropertyChanged -= value;
		}

		void ICitaviEntity.EntityLinkChanged(EntityLink entityLink, CollectionChangedEventArgs<EntityLink> trigger)
		{
			// Entity link changes raise an untracked event carrying the link collection event.
			this.OnPropertyChanged(LocationPropertyDescriptor.EntityLinks, null, trigger, null, false);
		}

		#endregion

		#region IComparable<ICitaviEntity>

		int IComparable.CompareTo(object obj)
		{
			// Locations use the full CompareTo ordering.
			if (obj is Location location1)
			{
				return this.CompareTo(location1);
			}

			// Other objects are compared through GetEntityCompareValue, and anything that is not
			// an entity is passed as null.
			var entity = obj as ICitaviEntity;
			var selfHashCode = GetEntityCompareValue(this);
			var otherHashCode = GetEntityCompareValue(entity);
			return (selfHashCode.CompareTo(otherHashCode));
		}

		#endregion

		#region IDetachable

		bool IDetachable.IsDetached()
		{
			// A detached reference makes the location detached too.
			if (((IDetachable)this.Reference)?.IsDetached() == true)
			{
				return true;
			}

			// Without an address, or with an Unknown status, the location is not detached.
			if (LinkedResource.IsNullOrEmpty(_address))
			{
				return false;
			}

			if (_address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Unknown))
			{
				return false;
			}

			// Otherwise it is detached while attaching, or when it has an error without being
			// attached.
			return _address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attaching) ||
				(!_address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Attached) &&
				 _address.LinkedResourceStatus.HasFlag(LinkedResourceStatus.Error));
		}

		#endregion

		#region IHasLinkedResourceInternal Implementations

		/// <summary>
		/// Lets the linked resource reach this location as an entity.
		/// </summary>
		CitaviEntity IHasLinkedResourceInternal.CitaviEntity => this;

		/// <summary>
		/// Remote URIs are cached in the project's remote-attachments folder; every other link uses
		/// the attachments folder.
		/// </summary>
		CitaviFolder IHasLinkedResourceInternal.CitaviFolder =>
			Address?.LinkedResourceType == LinkedResourceType.RemoteUri ? CitaviFolder.ProjectCacheRemoteAttachments : CitaviFolder.Attachments;

		/// <summary>
		/// Address-level changes from the linked resource are re-raised as an Address property
		/// change, with tracking chosen by the caller.
		/// </summary>
		void IHasLinkedResourceInternal.NotifyChange(bool track, bool updateModificationInfo) => OnPropertyChanged(LocationPropertyDescriptor.Address, null, null, null, track, updateModificationInfo);

		/// <summary>
		/// New attachment file names are made unique with the owning reference as scope.
		/// </summary>
		string IHasLinkedResourceInternal.CreateUniqueAttachmentFile(string fileNameOrExtension, AttachmentNaming attachmentNaming) => AttachmentNameUtility2.CreateUniqueAttachmentFile(Reference, fileNameOrExtension, attachmentNaming, AttachmentType.Default);

		#endregion

		/// <summary>
		/// The owning reference's location list, used when this location is handled as a
		/// sub-entity.
		/// </summary>
		CitaviEntityCollection<Location> IReferenceSubEntity<Location>.ReferenceSubCollection => Reference.Locations;
	}
}
