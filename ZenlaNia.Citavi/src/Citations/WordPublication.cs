/*
 * Links a Word document to a private publication project that holds clones of the references and
 * knowledge items cited in it, and to a lookup project whose data is synced into those clones.
 * Load reads the Citavi placeholder fields into WordPlaceholders and attaches the lookup project.
 * Format then groups placeholders under section bibliographies, the main bibliography or an
 * unassigned group. For each group it refreshes the citation manager, emits citation and
 * bibliography text, and finally adds hyperlinks. ValidatePlaceholders and Repair bring the
 * placeholder collection back in line with the fields in the document, and the removal methods
 * drop publication references once no entry cites them. Collection changes are queued while
 * notifications are suspended, then replayed or collapsed into a Reset on resume.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.WordAddIn.Interop;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Word = Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.Citations
{
	public class WordPublication : Publication
	{
		#region Events

		/// <summary>
		/// Raised from Format's finally block, so it fires after every Format call, including one
		/// that throws.
		/// </summary>
		public event EventHandler AfterFormatPublication;
		void OnAfterFormatPublication()
		{
			if (AfterFormatPublication != null)
			{
				// Handlers run on a thread-pool task, so they may run alongside the caller and not
				// on its thread; an exception in a handler stays in that task and never reaches
				// Format.
				Task.Run(() => AfterFormatPublication(this, EventArgs.Empty));
			}
		}

		public event EventHandler<ProgressChangedEventArgs> FormatPublicationProgress;
		internal void OnFormatPublicationProgress(int percent)
		{
			// Nothing is reported until Format sets _reportProgress after its preparation steps;
			// nothing in this class sets it back to false.
			if (FormatPublicationProgress != null && _reportProgress)
			{
				string userState = null;
				// The user state marks the two ends of a run: 0 gives "START", 100 gives "END",
				// and any other percent leaves it null.
				if (percent == 0)
				{
					userState = "START";
				}
				else if (percent == 100)
				{
					userState = "END";
				}

				FormatPublicationProgress(this, new ProgressChangedEventArgs(percent, userState));
			}
		}

		public event EventHandler Reset;
		private void OnReset()
		{
			if (Reset != null)
			{
				Reset(this, EventArgs.Empty);
			}
		}

		public event NotifyCollectionChangedEventHandler WordPlaceholderCollectionChanged;
		void OnWordPlaceholderCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A change is queued only when something subscribes; with no subscriber, a change made
			// while suspended is dropped and never replayed.
			if (WordPlaceholderCollectionChanged != null)
			{
				if (IsNotificationSuspended)
				{
					_pendingPlaceholderCollectionEvents.Enqueue(e);
					return;
				}

				WordPlaceholderCollectionChanged(sender, e);
			}
		}

		public event NotifyCollectionChangedEventHandler WordPlaceholderEntryCollectionChanged;
		void OnWordPlaceholderEntryCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (WordPlaceholderEntryCollectionChanged != null)
			{
				// Entry changes use their own queue, which ResumeEvents replays after the
				// placeholder-collection queue.
				if (IsNotificationSuspended)
				{
					_pendingPlaceholderEntryCollectionEvents.Enqueue(e);
					return;
				}

				WordPlaceholderEntryCollectionChanged(sender, e);
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Set by Format once its preparation is done; gates OnFormatPublicationProgress.
		/// </summary>
		private bool _reportProgress;
		/// <summary>
		/// True until the first Format, which adds the Citavi styles to the document once per
		/// instance.
		/// </summary>
		private bool _addCitaviStyles = true;
		/// <summary>
		/// Holds changes while IsNotificationSuspended is set; ResumeEvents replays or discards
		/// them.
		/// </summary>
		private Queue<NotifyCollectionChangedEventArgs> _pendingPlaceholderCollectionEvents = new();
		private Queue<NotifyCollectionChangedEventArgs> _pendingPlaceholderEntryCollectionEvents = new();
		/// <summary>
		/// Static, so local names of built-in styles read from one document serve every
		/// WordPublication; GetStyleName guards it with a lock.
		/// </summary>
		private static Dictionary<Word.WdBuiltinStyle, string> _styleNames = new();
		/// <summary>
		/// Allows Format to retry once after a failure: cleared before the retry and set again in
		/// the finally block.
		/// </summary>
		private bool _validatePlaceholderOnError = true;

		public WordPublication(CitaviEngine engine, string citationStyleId, Word.Document document) : base(engine)
		{
			Document = document;
			Project = new(engine);

			// With no document the project gets no name here, and WordApplication below becomes
			// null.
			if (document != null)
			{
				Project.Name = DocumentUtility.GetDocumentProperty<string>(Document, DocumentPropertyType.Title);
			}

			_citationStyleId = citationStyleId;
			// The collection has to exist before Observe subscribes to its CollectionChanged
			// event.
			WordPlaceholders = new WordPlaceholderCollection(this);
			Observe(true);

			CitationDocument = new WordCitationDocument(this);
			WordApplication = document?.Application;

			SectionBibliographies = new WordSectionBibliographyCollection(this);
		}

		#endregion

		#region Properties

		public WordBibliography Bibliography { get; internal set; }
		public CitationStyleAnalysis CitationStyleAnalysis { get; internal set; }
		internal WordCitationDocument CitationDocument { get; private set; }

		public override CitationStyle CitationStyle
		{
			get
			{
				// Resolved on first read. The stored id is parsed as a Guid; an invalid id is
				// logged, and any failed lookup falls back to the localized default style.
				if (_citationStyle == null)
				{
					// Load the CitationStyle by the given ID
					if (!string.IsNullOrEmpty(CitationStyleId))
					{
						try
						{
							_citationStyle = Engine.CitationStyleManager.Get(new Guid(CitationStyleId));
						}
						catch (Exception e)
						{
							Telemetry.TrackException(e, SeverityLevel.Warning, ExceptionFlow.Ignore, ("Description", CitationStyleId));
							_citationStyle = null;
						}
					}

					// If we don't have any CitationStyle we use the default citation style
					if (_citationStyle == null)
					{
						_citationStyle = Engine.CitationStyleManager.Get(new Guid(Properties.LocalizedResources.DefaultCitationStyleId));
					}

					// Update Styles		
					ChangeCitationStyle(_citationStyle, false);
				}

				return _citationStyle;
			}
			// Setting goes through ChangeCitationStyle without reset, which ignores null and does
			// nothing while there is no document.
			set => ChangeCitationStyle(value, false);
		}
		CitationStyle _citationStyle = null;

		/// <summary>
		/// Falls back to the localized default id, and stores it, when no id or an empty id was
		/// given.
		/// </summary>
		string CitationStyleId
		{
			get
			{
				if (string.IsNullOrEmpty(_citationStyleId))
				{
					_citationStyleId = Properties.LocalizedResources.DefaultCitationStyleId;
				}

				return _citationStyleId;
			}
			set => _citationStyleId = value;
		}
		string _citationStyleId;

		/// <summary>
		/// True when formatting has to see every placeholder: numbered in-text styles sorted by
		/// order of appearance, styles that need the page in the publication, or automatic footnote
		/// dots with at least one placeholder in a footnote. A numbered style sorted
		/// alphabetically, with no page calculation and no footnote placeholders, gives false.
		/// </summary>
		public bool CitationStyleRequiresFullRefreshBeforeFormatting
		{
			get
			{
				if ((CitationStyle.CitationSystem == CitationSystem.InTextReferenceNumber) && (CitationStyle.BibliographyRuleSet?.SortOption) == CitationStyleSortOption.OrderOfAppearance)
					return true;

				if (CitationStyle.RequiresPageInPublicationCalculation)
					return true;

				var autoDotAfterReferencesAtEndOfFootnotes = CitationStyle.FootnoteRuleSet?.AutoDotAfterReferencesAtEndOfFootnotes;
				if ((autoDotAfterReferencesAtEndOfFootnotes ?? default))
				{
					if (WordPlaceholders.Any(p => p.StoryRangeType == StoryRangeType.Footnote))
						return true;
				}

				return false;
			}
		}

		internal Word.Document Document { get; private set; }

		/// <summary>
		/// Returns false rather than throwing. With more than 5000 placeholders, or Word older than
		/// 2010, the conflict macro never runs, so false there does not mean the document was
		/// checked.
		/// </summary>
		public bool HasConflicts
		{
			get
			{
				try
				{
					if (WordPlaceholders.Count > 5000)
						return false;

					if (!Document.Application.IsWord2010OrHigher())
					{
						return false;
					}

					return Document.RunMacro<bool>(WordMacro.CheckConflicts);
				}
				catch (Exception e)
				{
					Telemetry.TrackTrace(e.Message);
					return false;
				}
			}
		}

		public bool IsEmpty
		{
			// The document counts as empty only if there are no placeholders, the IsEmpty macro
			// returns true, and no knowledge item ids are stored.
			get => WordPlaceholders.Count == 0 && Document.RunMacro<bool>(WordMacro.IsEmpty) && DocumentUtility.GetKnowledgeItemIds(Document).Count == 0;
		}

		/// <summary>
		/// Set by SuspendEvents and cleared by ResumeEvents; while it is set, both change events
		/// are queued.
		/// </summary>
		private bool IsNotificationSuspended { get; set; }

		/// <summary>
		/// Format sets this from the reading order of the first paragraph only.
		/// </summary>
		internal bool IsRTLDocument { get; private set; }

		/// <summary>
		/// The project that publication references and knowledge items are synced from; set by Load
		/// or ChangeProject and cleared by Close.
		/// </summary>
		public Citavi.Project LookupProject { get; private set; }

		public Citavi.Project Project
		{
			get => _project;
			private set => _project = value;
		}
		private Citavi.Project _project;

		/// <summary>
		/// Prefers the lookup project's reference with the same id, so formatting uses its current
		/// data, and falls back to the citation's own reference when the lookup project has none.
		/// </summary>
		internal Reference ReferenceLookup(BibliographyCitation citation)
		{
			var reference = LookupProject.References.FindId(citation.Reference.Id);
			if (reference != null)
			{
				return reference;
			}

			return citation.Reference;
		}

		/// <summary>
		/// Reads true when either this flag or the citation style's bibliography rules suppress the
		/// bibliography.
		/// </summary>
		public bool SuppressBibliography
		{
			get => _suppressBibliography || CitationStyle.BibliographyRuleSet.SuppressBibliography;
			set
			{
				if (_suppressBibliography == value)
					return;

				_suppressBibliography = value;

				// Turning suppression on deletes the existing bibliography and clears BibOnly on
				// every entry, so no entry stays marked bibliography-only.
				if (_suppressBibliography && Bibliography != null)
				{
					Bibliography.Delete();
					Bibliography = null;

					foreach (var p in WordPlaceholders)
					{
						foreach (var entry in p.Entries)
						{
							entry.BibOnly = false;
						}
					}
				}
				else
				{
					// Any other change builds a fresh bibliography object.
					Bibliography = new WordBibliography(this);
				}

				// Every placeholder is marked dirty so the next Format or Save treats it as
				// changed.
				foreach (var p in WordPlaceholders)
				{
					p.IsDirty = true;
				}
			}
		}
		private bool _suppressBibliography = false;

		public WordSectionBibliographyCollection SectionBibliographies { get; }

		internal Word.Application WordApplication { get; private set; }
		public WordPlaceholderCollection WordPlaceholders { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Adds the knowledge item to the publication project as a new item that carries only the
		/// same id; an item already found by id or static id is left alone.
		/// </summary>
		public void AddKnowledgeItem(KnowledgeItem item)
		{
			if (Project.AllKnowledgeItems.FindIdOrStaticId(item.Id) is not null)
				return;

			var clonedKnowledgeItem = new KnowledgeItem(Project, item.Id, createNewId: false);
			Project.AllKnowledgeItems.AddItem(clonedKnowledgeItem);
		}

		/// <summary>
		/// Batch form of AddKnowledgeItem. It also skips repeats within the input, so two items
		/// with one id add a single item, and everything is added in one AddItemRange call.
		/// </summary>
		private void AddKnowledgeItems(IEnumerable<KnowledgeItem> items)
		{
			List<KnowledgeItem> newItems = [];
			foreach (var item in items)
			{
				if (Project.AllKnowledgeItems.FindIdOrStaticId(item.Id) is null)
				{
					if (newItems.FirstOrDefault(kn => kn.Id == item.Id) is null)
					{
						var clonedKnowledgeItem = new KnowledgeItem(Project, item.Id, createNewId: false);
						newItems.Add(clonedKnowledgeItem);
					}
				}
			}

			Project.AllKnowledgeItems.AddItemRange(newItems);
		}

		/// <summary>
		/// Returns the publication's existing reference with the same id, or adds a clone that
		/// keeps the id but leaves out categories, abstract, evaluation, table of contents,
		/// keywords, quotations and tasks.
		/// </summary>
		public Reference AddReference(Reference reference)
		{
			var newReference = Project.References.FindId(reference.Id);
			if (newReference is not null)
			{
				return newReference;
			}

			var options = new CitaviEntityCloneOptions()
			{
				CloneKnowledgeItemCategories = false,
				CloneReferenceCategories = false,
				CloneReferenceAbstract = false,
				CloneReferenceEvaluation = false,
				CloneReferenceTableOfContents = false,
				LinkedResourceCloneOption = LinkedResourceCloneOption.Clone,
				CloneReferenceKeywords = false,
				CreateNewId = false,
				CloneQuotations = false,
				CloneReferenceTasks = false,
				UpdateCreationAndModificationInfo = false
			};
			var clonedReference = reference.Clone(Project, options);
			WordReferenceUtility.CleanUpForPublication(clonedReference, this);

			// ClonePool is reset after every clone operation, here as in AddReferences and
			// CreatePublicationReference.
			ClonePool.Reset();
			return Project.References.Add(clonedReference);
		}

		/// <summary>
		/// Changes the caller's list: references already in the project are removed from it. The
		/// result lists those existing references first and the newly added clones after them, not
		/// in input order.
		/// </summary>
		public List<Reference> AddReferences(List<Reference> references)
		{
			var returnReferences = new List<Reference>();
			var existingReferences = references.Where(r => Project.References.FindId(r.Id) is not null).Select(r => Project.References.FindId(r.Id));
			returnReferences.AddRange(existingReferences);
			references.RemoveAll(item => existingReferences.FindId(item.Id) is not null);

			var options = new CitaviEntityCloneOptions()
			{
				CloneKnowledgeItemGroups = false,
				CloneKnowledgeItemKeywords = false,
				CloneKnowledgeItemCategories = false,
				CloneReferenceCategories = false,
				CloneReferenceAbstract = false,
				CloneReferenceEvaluation = false,
				CloneReferenceTableOfContents = false,
				LinkedResourceCloneOption = LinkedResourceCloneOption.Clone,
				CloneReferenceKeywords = false,
				CreateNewId = false,
				CloneQuotations = false,
				CloneReferenceTasks = false,
				UpdateCreationAndModificationInfo = false
			};
			var clonedReferences = references.CloneCollection(Project, options);
			clonedReferences.ForEach(r => WordReferenceUtility.CleanUpForPublication(r, this));
			returnReferences.AddRange(Project.References.AddRange(clonedReferences));

			ClonePool.Reset();
			return returnReferences;
		}

		/// <summary>
		/// Builds a cleaned-up clone with the same id in the publication project's context but does
		/// not add it to Project.References; a null reference gives null.
		/// </summary>
		internal Reference CreatePublicationReference(Reference reference)
		{
			if (reference == null)
				return null;

			var options = new CitaviEntityCloneOptions()
			{
				CloneKnowledgeItemGroups = false,
				CloneKnowledgeItemKeywords = false,
				CloneKnowledgeItemCategories = false,
				CloneReferenceCategories = false,
				CloneReferenceAbstract = false,
				CloneReferenceEvaluation = false,
				CloneReferenceTableOfContents = false,
				LinkedResourceCloneOption = LinkedResourceCloneOption.Clone,
				CloneReferenceKeywords = false,
				CreateNewId = false,
				CloneQuotations = false,
				CloneReferenceTasks = false,
				UpdateCreationAndModificationInfo = false
			};
			var publicationReference = reference.Clone(Project, options);
			WordReferenceUtility.CleanUpForPublication(publicationReference, this);

			ClonePool.Reset();
			return publicationReference;
		}

		public void AssignProject(string projectName, string projectKey)
		{
			Project.Name = projectName;
			Project.Key = projectKey;
		}

		/// <summary>
		/// Unsubscribes from the placeholder collection first, then closes the publication project.
		/// A failure while closing is logged, and the fields are cleared anyway. Once Document is
		/// null, ChangeCitationStyle does nothing.
		/// </summary>
		public void Close()
		{
			Observe(false);

			if (_project != null)
			{
				try
				{
					_project.Close();
				}
				catch (Exception e)
				{
					Telemetry.TrackException(e, SeverityLevel.Warning);
				}

				_project = null;
			}

			LookupProject = null;
			_citationStyle = null;
			Document = null;
			WordApplication = null;
		}

		/// <summary>
		/// Same as ChangeCitationStyle, except that any exception is logged and ignored.
		/// </summary>
		void ChangeCitationStyleSave(CitationStyle citationStyle, bool reset)
		{
			try
			{
				ChangeCitationStyle(citationStyle, reset);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
			}
		}

		/// <summary>
		/// Does nothing without a document or a style, or when the style is already set both here
		/// and in the project user settings.
		/// </summary>
		public void ChangeCitationStyle(CitationStyle citationStyle, bool reset)
		{
			if (Document == null || citationStyle == null)
				return;

			if (_citationStyle == citationStyle && Project.ProjectUserSettings.CitationStyle == citationStyle)
				return;

			_citationStyle = citationStyle;
			Project.ProjectUserSettings.CitationStyle = citationStyle;
			/*
			 * Due to a bug in Citavi prior to version 5.9.10 the UI in Microsoft Word did not reflect 
			 * all insertion options and bibliography rules in the citation style re. short titles, pages, 
			 * volume etc. To make sure the new document or later updates of the document contain as many 
			 * information as possible, the guess is that the user prefers to use as many fields as possible
			 * when switching the citation style in the document. 
			 */
			try
			{
				// Records which of Additions, Affiliation and Notes the old style used. All three
				// are false when no analysis exists yet, so the first style that uses any of them
				// triggers a sync.
				bool additions = false, affiliation = false, notes = false;
				if (CitationStyleAnalysis != null)
				{
					additions = CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Additions);
					affiliation = CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Affiliation);
					notes = CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Notes);
				}

				CitationStyleAnalysis = new CitationStyleAnalysis(_citationStyle);

				// Publication references are rewritten only when the use of one of these fields
				// changes. Fields in use are copied from the matching lookup reference, and unused
				// ones are blanked. For example, moving to a style that starts using Notes copies
				// each lookup reference's notes into its publication copy. References missing from
				// the lookup project keep their values.
				if (additions != CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Additions)
					|| affiliation != CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Affiliation)
					|| notes != CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Notes))
				{
					foreach (var r in Project.References)
					{
						var sr = LookupProject.References.FindIdOrStaticId(r.Id);
						if (sr != null)
						{
							if (CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Additions))
							{
								r.Additions = sr.Additions;
							}
							else
							{
								r.Additions = string.Empty;
							}

							if (CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Affiliation))
							{
								r.Affiliation = sr.Affiliation;
							}
							else
							{
								r.Affiliation = string.Empty;
							}

							if (CitationStyleAnalysis.IsFieldUsed(ReferencePropertyId.Notes))
							{
								r.Notes = sr.Notes;
							}
							else
							{
								r.Notes = string.Empty;
							}
						}
					}
				}

				if (Document.ActiveWindow.View.Type == Word.WdViewType.wdReadingView)
				{
					Document.ActiveWindow.View.Type = Word.WdViewType.wdPrintView;
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Warning);
			}

			// Reached even when the field sync above failed, because that failure was only logged.
			if (reset)
			{
				DocumentUtility.ResetCitationStyle(Document);
			}

			DocumentUtility.UpdateWordStyles(Document, _citationStyle, true);
		}

		/// <summary>
		/// Switches the lookup project and syncs each publication reference's bibliographic data
		/// from the lookup reference with the same id or static id; change reports whether any
		/// reference changed. A null project, or the current one again, leaves change false and
		/// does nothing. A failure on one reference is logged and the loop continues.
		/// </summary>
		public void ChangeProject(Citavi.Project project, out bool change)
		{
			change = false;
			if (project == null)
				return;

			try
			{
				if (project == LookupProject)
					return;

				LookupProject = project;
				// The settings and the addresses both get the lookup project's attachments folder.
				Project.ProjectSettings.AttachmentsFolderPath = LookupProject.ProjectSettings.AttachmentsFolderPath;
				Project.Addresses._attachmentsFolderPath = LookupProject.ProjectSettings.AttachmentsFolderPath;
				// ToList takes a snapshot, so changes to the collection during the loop do not
				// affect the iteration.
				foreach (var reference in Project.References.ToList())
				{
					var lookupReference = project.References.FindIdOrStaticId(reference.Id);

					if (lookupReference is not null)
					{
						var publicationReference = Project.References.FindIdOrStaticId(reference.Id);
						if (publicationReference is not null)
						{
							try
							{
								if (publicationReference.ReplaceContentByEditItem(lookupReference, ReplaceContentByEditItemOption.SyncBibliographicInformation))
								{
									change = true;
								}
							}
							catch (Exception e)
							{
								Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
			}
		}

		/// <summary>
		/// Runs the same sync as ChangeProject against the current lookup project; returns false
		/// when there is no lookup project or nothing changed.
		/// </summary>
		public bool SyncWithLookupProject()
		{
			if (LookupProject == null)
				return false;

			var change = false;

			try
			{
				foreach (var reference in Project.References.ToList())
				{
					var lookupReference = LookupProject.References.FindIdOrStaticId(reference.Id);

					if (lookupReference is not null)
					{
						try
						{
							if (reference.ReplaceContentByEditItem(lookupReference, ReplaceContentByEditItemOption.SyncBibliographicInformation))
							{
								change = true;
							}
						}
						catch (Exception e)
						{
							Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
						}
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
			}

			return change;
		}

		/// <summary>
		/// Runs a full reformat that caches bibliography citations, then reads back each valid
		/// section bibliography and the main bibliography as plain data.
		/// </summary>
		public WordBibliographyDetails GetBibliographyDetails()
		{
			Format(true, null, true, true);

			WordPlaceholderCitation citation = new();
			List<WordBibliographyInfo> bibs = [];

			foreach (var bib in SectionBibliographies)
			{
				// A section bibliography counts only when its status is OK and the formatting pass
				// cached at least one citation for it.
				bool isValidSectionBibliography = bib.Status == WordSectionBibliographyStatus.OK && bib.CachedBibliographyCitation.Any();

				if (isValidSectionBibliography)
				{
					List<WordBibliographyCitationInfo> citations = [];

					bib.PrepareEmitBibliographyCitations(bib.CachedBibliographyCitation, citation, true,

						(referenceId, prefix, text) =>
						{
							// The prefix emitted before each citation is stored trimmed as its
							// number, next to the full citation text.
							citations.Add(new()
							{
								NumberInBibliography = prefix.Trim(),
								FullCitation = text,
								ReferenceId = referenceId,
							});
						});

					var b = new WordBibliographyInfo
					{
						Id = bib.Id,
						BibliographyCitations = citations,
						CrossReferenceText = bib.CrossRefBookmark.Range.Text.Trim(),
						CrossRefStartIndex = bib.CrossRefBookmark.Range.Start
					};

					bibs.Add(b);
				}
			}

			// Sections are ordered by where their cross-reference bookmark starts; bookmarks
			// starting at 900 and 120 put the one at 120 first.
			bibs.Sort((a, b) => { return a.CrossRefStartIndex.CompareTo(b.CrossRefStartIndex); });

			bool isValidBibliography = Bibliography is not null && Bibliography.CachedBibliographyCitation.Any();

			if (isValidBibliography)
			{
				List<WordBibliographyCitationInfo> citations = [];

				Bibliography.PrepareEmitBibliographyCitations(Bibliography.CachedBibliographyCitation, citation, true,

				(referenceId, prefix, text) =>
					{
						citations.Add(new()
						{
							NumberInBibliography = prefix.Trim(),
							FullCitation = text,
							ReferenceId = referenceId,
						});
					});

				// The main bibliography goes last, after the sorted sections, with the empty Guid
				// as its id and no cross-reference data.
				WordBibliographyInfo b = new()
				{
					Id = Guid.Empty.ToString(),
					BibliographyCitations = citations,
				};

				bibs.Add(b);
			}

			return new()
			{
				CitationStyleName = CitationStyle.Name,
				CitationSystem = CitationStyle.CitationSystem,
				Bibliographies = bibs
			};
		}

		internal override IEnumerable<CitationDocument> GetCitationDocuments()
		{
			return new List<CitationDocument>
			{
				CitationDocument
			};
		}

		/// <summary>
		/// Returns the id of the first section bibliography that holds the placeholder, or an empty
		/// string when none does; UpdateHyperlinks uses it to choose a section-specific bookmark.
		/// </summary>
		internal string GetSectionBibliographyIdFromPlaceholder(WordPlaceholder placeholder)
		{
			foreach (WordSectionBibliography bibliography in SectionBibliographies)
			{
				if (bibliography.WordPlaceholders.Contains(placeholder))
					return bibliography.Id;
			}

			return string.Empty;
		}

		/// <summary>
		/// The local name of a built-in Word style (it differs with Word's language), read from the
		/// document once and then kept for all publications; null if Word cannot give it.
		/// </summary>
		internal string GetStyleName(Word.WdBuiltinStyle builtinStyle)
		{
			// The cache is static and shared, hence the lock. A failed read is not stored, so the
			// next call asks Word again.
			lock (_styleNames)
			{
				if (_styleNames.TryGetValue(builtinStyle, out var styleName))
					return styleName;

				try
				{
					styleName = Document.Styles[builtinStyle].NameLocal;
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
					return null;
				}

				_styleNames[builtinStyle] = styleName;
				return styleName;
			}
		}

		/// <summary>
		/// The base-class entry point formats without forcing a reformat and ignores the background
		/// worker.
		/// </summary>
		public override void Format(BackgroundWorker backgroundWorker = null) => Format(false, null);

		/// <summary>
		/// Runs the whole formatting pass. It checks locks, copies settings from the lookup
		/// project, computes the page, paragraph and footnote-end data the style needs, groups
		/// placeholders by bibliography, then emits citations and bibliographies group by group.
		/// forceReformat also forces the page and paragraph recalculation, wordPlaceholders limits
		/// work to groups that contain one of them, and cacheBibCitations keeps each group's
		/// bibliography citations. LookupProject has to be set first, because its settings are read
		/// here.
		/// </summary>
		public void Format(
			bool forceReformat,
			List<WordPlaceholder> wordPlaceholders = null,
			bool formatBibliography = true,
			bool cacheBibCitations = false)
		{
			Telemetry.TrackTrace("WordPublication.Format Start");

			// Keep the style's original heading values so the finally block can undo the
			// document-specific changes made for this run.
			string orgBibliographyHeading = null;
			bool? orgInsertBibliographyHeading = null;

			try
			{
				if (Document.Application.IsWord2010OrHigher())
				{
					ValidateCoAuthorLocks();
				}
				ValidateDocumentLocks();
				
				if (CitationManager == null)
					CitationManager = new(Engine, CitationStyle);

				// Citavi styles are added once per instance. Word styles are updated straight
				// afterwards only if the document lacked the bibliography heading style
				// beforehand.
				if (_addCitaviStyles)
				{
					_addCitaviStyles = false;
					var updateNeeded = !Document.HasStyle("Citavi Bibliography Heading");
					DocumentUtility.AddCitaviStyles(Document);
					if (updateNeeded)
					{
						DocumentUtility.UpdateWordStyles(Document, CitationStyle, true);
					}
				}

				/*
				 * Update project settings from lookup project
				 */
				Project.ProjectSettings.ReplaceCustomFieldSettings(LookupProject.ProjectSettings.CustomFields);
				Project.ProjectSettings.ActiveBibliographyGroupingSet = LookupProject.ProjectSettings.ActiveBibliographyGroupingSet;
				Project.ProjectSettings.BibliographyGroupingSets = LookupProject.ProjectSettings.BibliographyGroupingSets;
				Project.ProjectSettings.SavedSearches = LookupProject.ProjectSettings.SavedSearches;
				CitationManager.GroupingSet = LookupProject.ProjectSettings.ActiveBibliographyGroupingSet;

				/*
				 * Load the "Title" settings from the CitationStyle, so we don't overwrite user settings unintentionally
				 */
				orgInsertBibliographyHeading = CitationStyle.BibliographyRuleSet.InsertBibliographyHeading;
				// The heading settings are changed on the shared style object for this run only
				// and restored in finally.
				var hasBibliographyHeading = DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.BibliographyHasHeading);
				var wordTitlePropertyWasSet = DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.WordTitlePropertyWasSet);

				// A missing property counts as true, so documents without it always get page and
				// paragraph data recalculated.
				bool updateCitationStyleProperties = DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.UpdateCitationStyleProperties);
				if (!DocumentUtility.HasDocumentPropery(Document, DocumentPropertyType.UpdateCitationStyleProperties))
					updateCitationStyleProperties = true;

				if (forceReformat)
				{
					updateCitationStyleProperties = true;
				}

				if (hasBibliographyHeading || wordTitlePropertyWasSet)
				{
					// If the document already has a bibliography heading, the style's own heading
					// is switched off. Otherwise, when the Word title property was set, the stored
					// bibliography title becomes the heading, and an empty stored title switches
					// the heading off.
					CitationStyle.BibliographyRuleSet.InsertBibliographyHeading = !DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.BibliographyHasHeading);
					orgBibliographyHeading = CitationStyle.BibliographyRuleSet.BibliographyHeading;

					if (CitationStyle.BibliographyRuleSet.InsertBibliographyHeading)
					{
						if (wordTitlePropertyWasSet)
						{
							var documentValue = DocumentUtility.GetDocumentProperty<string>(Document, DocumentPropertyType.BibliographyTitle);

							if (!string.IsNullOrEmpty(documentValue))
							{
								CitationStyle.BibliographyRuleSet.InsertBibliographyHeading = true;
								CitationStyle.BibliographyRuleSet.BibliographyHeading = documentValue;
							}
							else
							{
								CitationStyle.BibliographyRuleSet.InsertBibliographyHeading = false;
							}
						}
					}
				}

				/*
				 * Update PageInPublication and ParagraphRangeInPublication
				 */
				if (CitationStyle.RequiresPageInPublicationCalculation && updateCitationStyleProperties)
				{
					try
					{
						var pageStartPositions = DocumentUtility.GetPageStartPositions(Document);

						// Each placeholder gets the 1-based number of the last page that starts at
						// or before its position. With page starts 0, 3000 and 6200, a placeholder
						// at 4100 gets page 2; one that comes before every start keeps page 1.
						if (pageStartPositions is not null && pageStartPositions.Count > 0)
						{
							foreach (var p in WordPlaceholders)
							{
								var pos = p.IndexForSorting;
								int page = 1;
								for( int i = 0; i < pageStartPositions.Count; i++)
								{
									if( pageStartPositions[i] <= pos)
									{
										page = i+1;
									}
								}
								
								p.PageInPublication = page;
							}
						}
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e);
					}
				}
				if (CitationStyle.RequiresParagraphInPublicationCalculation && updateCitationStyleProperties)
				{
					try
					{
						// Paragraph starts come from a document macro; each placeholder gets the
						// 1-based number of the last paragraph that starts at or before its
						// position.
						var paragraphStartPositions = Document.RunMacro<int[]>(WordMacro.CalculateParagraphStartPositions);

						if (paragraphStartPositions is not null)
						{
							foreach (var p in WordPlaceholders)
							{
								if (!paragraphStartPositions.Any(i => i <= p.IndexForSorting))
								{
									// With no paragraph start at or before the placeholder, it
									// gets the paragraph count instead. For starts 0, 40 and 95, a
									// placeholder at 60 gets 2, and one at position -1 would get
									// 3.
									p.ParagraphRangeStart = paragraphStartPositions.Count();
								}
								else
								{
									p.ParagraphRangeStart = paragraphStartPositions.IndexOf(paragraphStartPositions.LastOrDefault(i => i <= p.IndexForSorting)) + 1;
								}
							}
						}
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e);
					}
				}

				var autoDotAfterReferencesAtEndOfFootnotes = CitationStyle.FootnoteRuleSet?.AutoDotAfterReferencesAtEndOfFootnotes;
				if (autoDotAfterReferencesAtEndOfFootnotes ?? default)
				{
					try
					{
						// A footnote placeholder ends its footnote when the position right after
						// its field end is one of the footnote reference end positions from the
						// macro; a field ending at 119 matches a stored end of 120.
						var footnoteRefEndPositions = Document.RunMacro<int[]>(WordMacro.CalculateFootnoteReferenceEndPositions);

						if (footnoteRefEndPositions is not null)
						{
							foreach (var p in WordPlaceholders)
							{
								if (p.WordField.StoryType == Word.WdStoryType.wdFootnotesStory && footnoteRefEndPositions.Contains(p.WordField.RangeEnd + 1))
								{
									p.IsEndOfFootnote = true;
								}
								else
								{
									p.IsEndOfFootnote = false;
								}
							}
						}
					}
					catch (Exception e)
					{
						Telemetry.TrackException(e);
					}
				}

				IsRTLDocument = Document.Paragraphs.First.ReadingOrder == Word.WdReadingOrder.wdReadingOrderRtl;
				_reportProgress = true;
				var bibStyle = CitationStyle.BibliographyRuleSet;
				var placeholdersForBibliography = new List<WordBibliographyBase>();

				// Section bibliographies collect their placeholders first, so the checks below
				// know which placeholders they already cover.
				if (SectionBibliographies.Any())
				{
					SectionBibliographies.CollectPlaceholders();
					placeholdersForBibliography.AddRange(SectionBibliographies);
				}

				// A main bibliography is created only when no section bibliography has status OK;
				// the document property can still remove it.
				if (!SectionBibliographies.Any(bs => bs.Status == WordSectionBibliographyStatus.OK) && Bibliography == null)
					Bibliography = new WordBibliography(this);

				if (Bibliography != null)
				{
					if (DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.SuppressBibliography))
					{
						Bibliography?.Delete();
						Bibliography = null;
					}
					else
					{
						placeholdersForBibliography.Add(Bibliography);
					}
				}

				// It is also dropped when the style or this publication suppresses it, or when
				// every entry of every placeholder is NoBib. With no placeholders at all, All is
				// true, so an empty document gets no bibliography.
				if (bibStyle.SuppressBibliography || SuppressBibliography || WordPlaceholders.All(item => item.Entries.All(item2 => item2.NoBib)))
				{
					if (Bibliography != null)
					{
						placeholdersForBibliography.Remove(Bibliography);
						Bibliography.Delete();
						Bibliography = null;
					}
				}

				/*
				* Create a pseudo WordSectionBibliography for the placeholders without the Key "SectionBibliography=0" and "SectionBibliography=n"
				*/
				var unassigned = new List<WordPlaceholder>();
				foreach (var placeholder in WordPlaceholders)
				{
					foreach (var entry in placeholder.Entries)
					{
						// Page ranges with neither a parsed start page nor a parsed end page, but
						// with original text, are parsed again from their text form.
						var pr = entry.PageRange;

						if (pr.StartPage.Number == null && pr.EndPage.Number == null)
						{
							if (!string.IsNullOrEmpty(pr.OriginalString))
							{
								entry.PageRange = pr.Update(entry.PageRange.ToString());
							}
						}
					}

					// Placeholders that none of the bibliographies above contain are gathered into
					// one pseudo section bibliography, so they are still formatted.
					bool isValidPlaceholder = true;
					foreach (var sectionBibliography in placeholdersForBibliography)
					{
						if (sectionBibliography.WordPlaceholders.Contains(placeholder))
						{
							isValidPlaceholder = false;
							break;
						}
					}

					if (isValidPlaceholder)
					{
						unassigned.Add(placeholder);
					}
				}

				if (unassigned.Any())
				{
					placeholdersForBibliography.Add(WordSectionBibliography.Empty(this, unassigned));
				}

				int progressStep = 0;
				var formattedPlaceholders = new List<WordPlaceholder>();
				bool isAnyInlineBibliographyCitationAvailable = false;

				foreach (var bibliographyWord in placeholdersForBibliography)
				{
					// Each group's cache is cleared before it is refilled, so repeated detail
					// requests do not pile up citations.
					if (cacheBibCitations)
					{
						bibliographyWord.CachedBibliographyCitation.Clear();
					}

					// With a placeholder filter, groups that contain none of the given
					// placeholders are skipped entirely.
					if (wordPlaceholders != null)
					{
						if (!bibliographyWord.WordPlaceholders.Any(d => wordPlaceholders.Contains(d)))
							continue;
					}

					progressStep++;
					// The citation manager is refreshed with only this group's placeholders before
					// its citations are prepared.
					RefreshCitationManagerInternal(null, ReferenceLookup, bibliographyWord.WordPlaceholders);
					// Placeholders already emitted for an earlier group are left out, so a
					// placeholder that belongs to several groups is emitted once.
					var currentPlaceholders = bibliographyWord.WordPlaceholders.Except(formattedPlaceholders);
					var wordPlaceholderCitations = WordPlaceholders.PreprareEmit(forceReformat, currentPlaceholders);
					formattedPlaceholders.AddRange(currentPlaceholders);

					// Progress uses integer division. With three groups, 20 / 3 is 6, so step 2
					// reports 12 and step 3 reports 18; with more than 20 groups this first term
					// becomes 0.
					OnFormatPublicationProgress(20 / placeholdersForBibliography.Count() * progressStep);
					WordPlaceholders.Emit(wordPlaceholderCitations);
					OnFormatPublicationProgress(50 / placeholdersForBibliography.Count() * progressStep);

					if (formatBibliography)
					{
						var bibliographyWordCitation = bibliographyWord.PrepareEmit(forceReformat, DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.WordHyperlinks));

						if (bibliographyWordCitation != null)
						{
							OnFormatPublicationProgress(60 / placeholdersForBibliography.Count() * progressStep);
							bibliographyWord.Emit(bibliographyWordCitation);
							OnFormatPublicationProgress(80 / placeholdersForBibliography.Count() * progressStep);
							isAnyInlineBibliographyCitationAvailable = true;
						}

						if (cacheBibCitations)
						{
							// The citation manager's bibliography citations, taken right after
							// this group's emit, become the group's cache.
							bibliographyWord.CachedBibliographyCitation.AddRange(CitationManager.BibliographyCitations);
						}
					}
				}

				SectionBibliographies.Save();

				// Hyperlinks are updated only when at least one bibliography was emitted in this
				// run.
				if (isAnyInlineBibliographyCitationAvailable)
					UpdateHyperlinks();

			}
			catch (Exception e)
			{
				// On a first failure: log it, validate placeholders against the document, then
				// retry with a forced reformat while the flag is false. If the retry fails too,
				// its catch resets the flag and rethrows, and the exception then leaves this call
				// as well.
				if (_validatePlaceholderOnError)
				{
					Telemetry.TrackTrace("Publication.Format Error: ValidatePlaceholders", SeverityLevel.Warning);
					Telemetry.TrackException(e, SeverityLevel.Warning);
					_validatePlaceholderOnError = false;
					ValidatePlaceholders(true);
					Format(true);
				} // try anyway but not for every exception
				else
				{
					_validatePlaceholderOnError = true;
					throw;
				}
			}
			finally
			{
				Telemetry.TrackTrace("Publication.Format End");
				// Heading values changed earlier are restored; an original heading that was null
				// or empty is not written back.
				if (!string.IsNullOrEmpty(orgBibliographyHeading))
				{
					CitationStyle.BibliographyRuleSet.BibliographyHeading = orgBibliographyHeading;
				}
				if (orgInsertBibliographyHeading != null)
				{
					CitationStyle.BibliographyRuleSet.InsertBibliographyHeading = (bool)orgInsertBibliographyHeading;
				}

				// These run on every exit; after a retry they run once for the inner call and
				// again for the outer one.
				OnAfterFormatPublication();
				OnFormatPublicationProgress(100);
				_validatePlaceholderOnError = true;
			}
		}

		/// <summary>
		/// Rebuilds the placeholder collection from the document's fields for the given lookup
		/// project. Events are suspended throughout, and every queued event is discarded at the
		/// end. A null project leaves everything unchanged, and errors are logged rather than
		/// thrown.
		/// </summary>
		public void Load(Citavi.Project lookupProject)
		{
			if (lookupProject == null)
				return;

			WordPlaceholders.Clear();
			SuspendEvents();

			try
			{
				// A first load just stores the lookup project; later loads go through
				// ChangeProject, so existing publication references are synced.
				if (LookupProject != null)
				{
					ChangeProject(lookupProject, out bool change);
				}
				else
				{
					LookupProject = lookupProject;
				}

				// Reads the backing field straight from the document property, without the
				// setter's side effects.
				_suppressBibliography = DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.SuppressBibliography);
				if (!_suppressBibliography && Bibliography == null)
				{
					Bibliography = new WordBibliography(this);
				}

				SectionBibliographies.Load();

				var placeholderFields = DocumentUtility.GetCitaviPlaceholderFields(Document, CitationStyle);
				// Without fields nothing is loaded, though the finally block still resumes events.
				if (placeholderFields == null) return;
				var placeholders = WordPlaceholders.Load(placeholderFields);

				/*
				 * Update Page Values for Version prior to 5.9
				 */
				var DocumentPropertyCitaviVersionString = DocumentUtility.GetDocumentProperty<string>(Document, DocumentPropertyType.CitaviVersion);
				// Documents with no version property, or with a version below 5.9, get their page
				// ranges repaired; a version string that does not parse is skipped.
				if (DocumentPropertyCitaviVersionString == null || (Version.TryParse(DocumentPropertyCitaviVersionString, out Version DocumentPropertyCitaviVersion) && DocumentPropertyCitaviVersion < new Version(5, 9, 0, 0)))
				{
					foreach (var e in placeholders.SelectMany(p => p.Entries))
					{
						int? startPage = null, endPage = null;
						try
						{
							if (e.PageRange.StartPage.Number is null && e.PageRange.EndPage.Number is null)
							{
								e.PageRange = e.PageRange.Update(e.PageRange.ToString());
							}

							// Fully numeric pages without a parsed number are parsed here (a start
							// page string "12" gives 12), and CorrectPageCount receives whichever
							// of start and end was found. An exception on one entry is swallowed
							// and the loop moves on.
							if (e.PageRange.StartPage.Number == null && e.PageRange.StartPage.IsFullyNumeric)
							{
								if (Int32.TryParse(e.PageRange.StartPage.PrettyString, out int startPageResult))
									startPage = startPageResult;
							}
							if (e.PageRange.EndPage.Number == null && e.PageRange.EndPage.IsFullyNumeric)
							{
								if (Int32.TryParse(e.PageRange.EndPage.PrettyString, out int endPageResult))
									endPage = endPageResult;
							}

							if (startPage.HasValue || endPage.HasValue)
								e.PageRange = e.PageRange.CorrectPageCount(startPage, endPage);
						}
						catch
						{
						}
					}
				}

				Telemetry.TrackTrace("WordPublication", Properties: ("WordPlaceholders.Load", placeholders.Count()));
				Telemetry.TrackTrace("WordPublication", Properties: ("DocumentProperty-ProjectName", Project.Name));
				Telemetry.TrackTrace("WordPublication End Initialize", Properties: ("Document", Document.FullName));
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.ReturnAfter);
			}
			finally
			{
				ResumeEvents(false);
			}
		}

		/// <summary>
		/// Subscribes to or unsubscribes from placeholder collection changes; the constructor
		/// starts observing and Close stops.
		/// </summary>
		void Observe(bool start)
		{
			if (start)
			{
				WordPlaceholders.CollectionChanged += WordPlaceholders_CollectionChanged;
			}
			else
			{
				WordPlaceholders.CollectionChanged -= WordPlaceholders_CollectionChanged;
			}
		}

		/// <summary>
		/// Per-placeholder hook for entry changes, attached and detached by
		/// WordPlaceholders_CollectionChanged.
		/// </summary>
		void ObservePlaceholderEntryCollection(bool start, WordPlaceholder placeholder)
		{
			if (placeholder == null)
				return;

			if (start)
			{
				placeholder.EntriesCollectionChanged += WordPlaceholder_EntriesCollectionChanged;
			}
			else
			{
				placeholder.EntriesCollectionChanged -= WordPlaceholder_EntriesCollectionChanged;
			}
		}

		/// <summary>
		/// Custom fields are copied from the lookup project before the refresh, so LookupProject
		/// must be set.
		/// </summary>
		internal void RefreshCitationManager()
		{
			Project.ProjectSettings.ReplaceCustomFieldSettings(LookupProject.ProjectSettings.CustomFields);
			RefreshCitationManagerInternal(null, ReferenceLookup);
		}

		/// <summary>
		/// After removing the placeholder, each of its references leaves the publication project if
		/// no other placeholder has an entry that cites it or a child of it; the check then moves
		/// up to the parent. Removing the only citation of a chapter removes the chapter, and its
		/// book goes too unless another placeholder cites the book or another of its chapters.
		/// </summary>
		public void RemoveWordPlaceholder(WordPlaceholder placeholder)
		{
			if (placeholder == null)
				return;

			WordPlaceholders.Remove(placeholder);

			foreach (var r in placeholder.Entries.Select(item => item.Reference))
			{
				var reference = r;
				if (reference != null)
				{
					while (true)
					{
						var remove = true;
						foreach (var p in WordPlaceholders)
						{
							if (p == placeholder)
								continue;

							if (p.Entries.Any(item => item.Reference != null && (item.Reference == reference || item.Reference.ParentReference == reference)))
							{
								remove = false;
								break;
							}
						}

						if (!remove)
							break;

						Project.References.RemoveItemInternal(reference);

						if (reference.ParentReference == null)
							break;

						reference = reference.ParentReference;
					}
				}
			}
		}

		/// <summary>
		/// Removes one entry from its placeholder and drops its reference from the project when no
		/// other entry cites it or has it as parent. Unlike RemoveWordPlaceholder, it does not go
		/// on to the parent reference.
		/// </summary>
		public void RemovePlaceholderEntry(WordPlaceholderEntry entry)
		{
			var canRemove = true;
			var reference = entry.Reference;

			foreach (var e in WordPlaceholders.SelectMany(p => p.Entries))
			{
				if (e != entry && e.Reference != null)
				{
					if (e.Reference == reference || e.Reference.ParentReference == reference)
					{
						canRemove = false;
						break;
					}
				}
			}

			if (canRemove)
			{
				Project.References.RemoveItemInternal(reference);
			}

			entry.WordPlaceholder.Entries.Remove(entry);
		}

		public void RemoveKnowledgeItem(KnowledgeItem item)
		{
			Project.AllKnowledgeItems.RemoveItemInternal(item);
		}

		/// <summary>
		/// Points the entry at newReference, adding that to the publication project if needed.
		/// Other entries with the same old id change too, but only when the old reference is
		/// missing from the lookup project or the entry is flagged temporary. The old reference is
		/// removed once no entry cites it.
		/// </summary>
		public void ReassignReference(WordPlaceholderEntry placeholderEntry, Reference newReference, bool reassignAllEntiresWithThisReference)
		{
			var changedPlaceholders = new List<WordPlaceholder>();
			var referenceId = placeholderEntry.ReferenceId;

			try
			{
				SuspendEvents();
				bool temporaryReference = LookupProject.References.FindId(placeholderEntry.ReferenceId) == null;

				changedPlaceholders.Add(placeholderEntry.WordPlaceholder);
				ReplaceReferencePrivate(placeholderEntry, newReference);

				// Bulk Changes
				foreach (var p in WordPlaceholders)
				{
					foreach (var e in p.Entries.ToList())
					{
						if (e.ReferenceId == referenceId)
						{
							if (temporaryReference || e.HasTemporaryReference)
							{
								changedPlaceholders.Add(p);
								ReplaceReferencePrivate(e, newReference);
							}
						}
					}
				}
			}
			finally
			{
				// Runs in finally, so the old reference is cleaned up even if a replacement fails
				// partway.
				if (!WordPlaceholders.Any(item => item.Entries.Any(item2 => item2.Reference != null && item2.Reference.Id == referenceId)))
					Project.References.Remove(Project.References.FindId(referenceId));

				// Collection events resume before the entry events that ReplaceReferencePrivate
				// suspended; a placeholder can appear in the list more than once.
				ResumeEvents();

				// The WordPluginApplication.Controller(WordPlaceholderEntry_PropertyChanged, ReferenceId) needs this to be resumed after
				changedPlaceholders.ForEach(item => item.Entries.ResumeEvents());
			}
		}

		/// <summary>
		/// Suspends the placeholder's events and leaves them suspended; the caller resumes them.
		/// </summary>
		private void ReplaceReferencePrivate(WordPlaceholderEntry placeholderEntry, Reference newReference)
		{
			var wordPlaceholder = placeholderEntry.WordPlaceholder;
			wordPlaceholder.SuspendEvents();

			placeholderEntry.Reference = AddReference(newReference);
			placeholderEntry.HasTemporaryReference = false;
			wordPlaceholder.IsDirty = true;
		}

		/// <summary>
		/// Repeats until a pass deletes nothing: for each placeholder field whose content control
		/// has no parent content control, it deletes every content control inside that control's
		/// range. It then clears the placeholders, rebuilds them with full validation and a
		/// conflict check, marks each one dirty and saves. Errors are logged, and the method
		/// returns false on every path.
		/// </summary>
		public bool Repair()
		{
			try
			{
				bool dirty;
				do
				{
					// The screen is refreshed at the start of each pass.
					Document.Application.ScreenRefresh();
					dirty = false;

					List<WordField> placeholderFields = [.. DocumentUtility.GetCitaviPlaceholderFields(Document, CitationStyle).InnerList];
					Telemetry.TrackTrace($"Repair: {placeholderFields.Count()} PlaceholderFields found");

					foreach (var placeholderField in placeholderFields.ToList().Where(p => p.Result.ParentContentControl.ParentContentControl == null))
					{
						try
						{
							if (placeholderField is null)
								continue;

							if (placeholderField.Result.ParentContentControl.Range.ContentControls.Count == 0)
								continue;

							// The controls are copied into a list first, so deleting them does not
							// change the collection being read.
							List<Word.ContentControl> contentControls = [];

							foreach (object cc in placeholderField.Result.ParentContentControl.Range.ContentControls)
							{
								contentControls.Add((Word.ContentControl)cc);
							}

							for (int i = 0; i < contentControls.Count(); i++)
							{
								try
								{
									var cc = contentControls[i];
									if (cc != null)
									{
										cc.Delete(true);
										dirty = true;
									}
								}
								catch (Exception exc)
								{
									Telemetry.TrackTrace(exc.Message, SeverityLevel.Information);
								}
							}
						}
						catch (Exception e)
						{
							Telemetry.TrackTrace(e.Message, SeverityLevel.Information);
						}
					}
				} while (dirty);

				WordPlaceholders.Clear();
				ValidatePlaceholders(true, true, DocumentUtility.GetCitaviPlaceholderFields(Document, CitationStyle));

				foreach (var p in WordPlaceholders)
				{
					p.IsDirty = true;
				}

				Save();
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
			}

			return false;
		}

		/// <summary>
		/// ignoreDirtyState is passed on to the placeholder save and only traced here.
		/// </summary>
		public void Save(bool ignoreDirtyState = false)
		{
			if (ignoreDirtyState)
				Telemetry.TrackTrace("Publication.Save / ignoreDirtyState");

			WordPlaceholders.Save(ignoreDirtyState);
		}

		/// <summary>
		/// Suspension is not counted: a second call does nothing, and a single ResumeEvents ends it
		/// however many times this was called.
		/// </summary>
		public void SuspendEvents()
		{
			if (IsNotificationSuspended)
				return;

			IsNotificationSuspended = true;
			WordPlaceholders.SuspendEvents();
			Project.References.SuspendNotification();
		}

		public void ResumeEvents(bool raisePendingEvents = true)
		{
			if (IsNotificationSuspended == false)
				return;

			IsNotificationSuspended = false;
			WordPlaceholders.ResumeEvents();

			// Without replay, reference notifications resume silently and both queues are dropped.
			if (!raisePendingEvents)
			{
				Project.References.ResumeNotification(false);
				_pendingPlaceholderCollectionEvents.Clear();
				_pendingPlaceholderEntryCollectionEvents.Clear();
			}
			else
			{
				/*
				 * Clear and Reset if there are to many changes
				 * Reset will force a full reformat
				 */
				if (_pendingPlaceholderCollectionEvents.Count > 10)
				{
					// Only the placeholder-collection queue is counted: eleven queued changes
					// trigger the reset, while ten are replayed one by one.
					Project.References.ResumeNotification(false);
					_pendingPlaceholderCollectionEvents.Clear();
					_pendingPlaceholderEntryCollectionEvents.Clear();
					OnReset();
				}
				else
				{
					// Placeholder changes replay before entry changes, each in arrival order.
					// IsNotificationSuspended is already false, so nothing is queued again.
					while (_pendingPlaceholderCollectionEvents.Count > 0)
					{
						OnWordPlaceholderCollectionChanged(this, _pendingPlaceholderCollectionEvents.Dequeue());
					}
					while (_pendingPlaceholderEntryCollectionEvents.Count > 0)
					{
						OnWordPlaceholderEntryCollectionChanged(this, _pendingPlaceholderEntryCollectionEvents.Dequeue());
					}
					Project.References.ResumeNotification();
				}
			}
		}

		/// <summary>
		/// Runs only when the document's hyperlink property is set. Each placeholder with at least
		/// one entry that is not BibOnly, and with no hyperlinks yet, gets one hyperlink field per
		/// such entry pointing at a reference bookmark. A Word macro inserts them, and the returned
		/// fields are then moved onto each entry's text range. On failure the property is switched
		/// off, so later formats skip hyperlinks, and the exception is rethrown.
		/// </summary>
		public void UpdateHyperlinks()
		{
			try
			{
				if (DocumentUtility.GetDocumentProperty<bool>(Document, DocumentPropertyType.WordHyperlinks))
				{
					/*
					 * Prepare hyperlinks to update
					 */
					var validPlaceholders = WordPlaceholders.Where(i => i.Entries.Any(e => !e.BibOnly));
					var hyperlinkFields = new List<WordField>();
					var oldPlaceholderCodeEnd = new Dictionary<WordPlaceholder, int>();

					foreach (var validPlaceholder in validPlaceholders)
					{
						if (validPlaceholder.WordField.Field.Result.Hyperlinks.Count <= 0)
						{
							// Unlocks the placeholder's content control before the macro writes
							// into it.
							validPlaceholder.WordField.Result.ParentContentControl.LockContents = false;
							oldPlaceholderCodeEnd.Add(validPlaceholder, validPlaceholder.WordField.Field.Result.End);

							string bibliographyId = GetSectionBibliographyIdFromPlaceholder(validPlaceholder);

							foreach (var entry in validPlaceholder.EntriesSorted.Where(i => !i.BibOnly))
							{
								// Entries with zero-length text, and references whose text is
								// empty, get no hyperlink.
								if (entry.RangeLength == 0)
									continue;

								var hyperlinkText = entry.Reference.ToString(TextFormat.Text);

								if (string.IsNullOrEmpty(hyperlinkText))
									continue;

								// Link text is cut to 150 characters plus an ellipsis, so a
								// 200-character reference gives 151 characters.
								if (hyperlinkText.Length > 150)
								{
									hyperlinkText = hyperlinkText.Substring(0, 150) + "…";
								}

								// For a placeholder inside a section bibliography, the bookmark id
								// also includes that section's id.
								var bookmarkId = RangeUtility.CreateHyperlinkBookmarkId(entry.ReferenceId.ToString());
								if (!string.IsNullOrEmpty(bibliographyId))
								{
									bookmarkId = RangeUtility.CreateHyperlinkBookmarkId(entry.ReferenceId.ToString(), bibliographyId);
								}

								// IndexForSorting carries the entry's index, so the cleanup below
								// can find the entry again from the macro's output.
								hyperlinkFields.Add(new WordField
								{
									Field = validPlaceholder.WordField.Field,
									Text = hyperlinkText,
									Text2 = "#" + bookmarkId,
									Tag = validPlaceholder.Tag,
									IndexForSorting = entry.Index
								});
							}
						}
					}

					/*
					 * Update Hyperlinks
					 */
					WordFieldCollection outputFields = Document.RunMacro<WordFieldCollection>(WordMacro.UpdateHyperlinks, hyperlinkFields.ToArray());

					if (outputFields is null || outputFields.Count == 0) return;

					/*
					 * Clean up
					 */
					foreach (var group in outputFields.InnerList.GroupBy(i => i.Tag))
					{
						var placeholder = WordPlaceholders.FindTag(group.Key);
						var range = placeholder.WordField.Field.Result;

						int startCodeStart = range.Start;
						// This span, from the result start with the length of the placeholder's
						// text, is cleared after the hyperlinks are placed.
						int startCodeEnd = (range.Start + placeholder.Text.Length);

						foreach (var item in group)
						{
							// Check if that placeholder has enough entries
							if (placeholder.EntriesSorted.Count <= item.IndexForSorting)
								continue;

							// Entry positions are offsets from the result start: an entry at
							// offset 12 with length 8, in a result starting at 500, covers 512 to
							// 520.
							var entry = placeholder.EntriesSorted.ElementAt((int)item.IndexForSorting);
							var entryStart = startCodeStart + entry.RangeStart;
							var entryEnd = startCodeStart + entry.RangeStart + entry.RangeLength;

							range.SetRange(entryStart, entryEnd);
							item.Field.Result = range.Duplicate;

							if (!string.IsNullOrEmpty(item.Field.Result.Text))
							{
								if (item.Field.Result.Text.Length == 1)
								{
									/*
									 * Don't allow hyperlink string to be only one char, because Word
									 * doesn't like to gets confused with the looks of the cursor 
									 * under the link and the next text right of it.
									 */
									item.Field.Result.Text = "\u2060" + item.Field.Result.Text;
									// After the word joiner (U+2060) is prepended, that one
									// character is shrunk to size 1 and colored white.
									range.SetRange(item.Field.Result.Start, item.Field.Result.Start + 1);
									range.Font.Size = 1;
									range.Font.Color = Word.WdColor.wdColorWhite;
								}
							}

							// Entries excluded from the bibliography get QUOTE as the hyperlink
							// field's code.
							if (entry.NoBib)
							{
								item.Field.Code.Text = "QUOTE";
							}
						}

						range.SetRange(startCodeStart, startCodeEnd);
						if (range.Text != null)
						{
							range.Text = null;
						}
						range.ParentContentControl.LockContents = false;
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
				DocumentUtility.SetDocumentProperty(Document, DocumentPropertyType.WordHyperlinks, false);
				throw;
			}
		}

		/// <summary>
		/// In a master document, placeholders that overlap a locked subdocument get a lock named
		/// after it; all subdocuments from one creator share one lock object. Errors are logged,
		/// not thrown.
		/// </summary>
		private void ValidateDocumentLocks()
		{
			try
			{
				var locks = new Dictionary<string, WordCoAuthorLock>();
				if (Document.IsMasterDocument)
				{
					foreach (var p in WordPlaceholders)
					{
						if (p.Range.Document.IsMasterDocument == true && p.Range.Subdocuments.Count > 0)
						{
							foreach (Word.Subdocument sd in p.Range.Subdocuments)
							{
								if (sd.Locked)
								{
									if (p.RangeIsInPlaceholderRange(sd.Range) || p.PlaceholderRangeIsInRange(sd.Range))
									{
										var name = sd.Name;
										var id = sd.Creator.ToString();

										if (locks.ContainsKey(id))
										{
											p.SetLock(locks[id]);
										}
										else
										{
											var wordLock = new WordCoAuthorLock() { Name = name };
											p.SetLock(wordLock);
											locks.Add(id, wordLock);
										}
									}
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Clears all placeholder locks first. If co-authoring is enabled, each placeholder that
		/// overlaps another user's lock gets a lock named after that user, with one lock object per
		/// owner id. The CoAuthoring object is read late-bound through dynamic.
		/// </summary>
		private void ValidateCoAuthorLocks()
		{
			try
			{
				WordPlaceholders.ResetLocks();

				if (!Document.RunMacro<bool>(WordMacro.IsCoAuthoringEnabled))
					return;

				Dictionary<string, WordCoAuthorLock> locks = [];

				foreach (dynamic l in ((dynamic)Document).CoAuthoring.Locks)
				{
					if (l.Owner.IsMe == false)
					{
						Word.Range range = l.Range;

						foreach (WordPlaceholder p in WordPlaceholders)
						{
							if (p.RangeIsInPlaceholderRange(range) || p.PlaceholderRangeIsInRange(range))
							{
								string name = l.Owner.Name;
								string id = l.Owner.ID;

								if (locks.ContainsKey(id))
								{
									p.SetLock(locks[id]);
								}
								else
								{
									WordCoAuthorLock wordLock = new() { Name = name };
									p.SetLock(wordLock);
									locks.Add(id, wordLock);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e);
			}
		}

		/// <summary>
		/// Brings the publication's knowledge items in line with the document. Items whose id
		/// appears neither among the document's knowledge-item ids nor in any placeholder entry are
		/// removed, and ids still unmatched are looked up in the lookup project and added. Runs
		/// with knowledge item notifications suspended, logs any failure, and traces the time taken
		/// when it exceeds one second.
		/// </summary>
		public void ValidateKnowledgeItems()
		{
			Stopwatch sw = Stopwatch.StartNew();
			try
			{
				/*
				 * Get Knowledge Items
				 */
				List<string> DocumentKnowledgeItems = DocumentUtility.GetKnowledgeItemIds(Document);
				Project.AllKnowledgeItems.SuspendNotification();

				// Entry ids are put into the prefixed form: the prefix followed by the Guid
				// without dashes.
				var placeholderKnowledgeItems = WordPlaceholders
					.SelectMany(i => i.Entries)
					.Where(p => p.AssociateWithKnowledgeItemId != Guid.Empty)
					.Select(i => "_CTVK001" + i.AssociateWithKnowledgeItemId.ToString().Replace("-", String.Empty)).ToList();

				DocumentKnowledgeItems.AddRange(placeholderKnowledgeItems);

				/*
				 * Use only unique StaticIDs and drop duplicates
				 */
				List<string> staticIDs = [];
				// Matching is by suffix on the dashless id, so the prefixed form matches. Matched
				// ids are removed from the document list, so what remains afterwards are ids the
				// project lacks.
				foreach (var knowledgeItem in Project.AllKnowledgeItems.ToList())
				{
					var staticID = knowledgeItem.Id.ToString().Replace("-", string.Empty);
					if (!staticIDs.Contains(staticID))
					{
						if (!DocumentKnowledgeItems.Exists(item => item.EndsWith(staticID)))
						{
							RemoveKnowledgeItem(knowledgeItem);
						}
						else
						{
							DocumentKnowledgeItems.RemoveAll(item => item.EndsWith(staticID));
							staticIDs.Add(staticID);
						}
					}
				}

				/*
				 * Add Knowledge Items from the lookup project
				 */
				var addKnowledgeItems = new List<KnowledgeItem>();
				foreach (var documentKnowledgeItem in DocumentKnowledgeItems)
				{
					Guid Id;
					// A 36-character entry is read as a dashed Guid. Anything else loses its first
					// 8 characters, the length of the prefix added above, and the rest is read as
					// a Guid.
					if (documentKnowledgeItem.Length == 36)
					{
						Id = new Guid(documentKnowledgeItem);
					}
					else
					{
						Id = new Guid(documentKnowledgeItem.Substring(8));
					}

					if (LookupProject != null)
					{
						var knowledgeItem = LookupProject.AllKnowledgeItems.FindIdOrStaticId(Id);
						if (knowledgeItem is not null)
						{
							addKnowledgeItems.Add(knowledgeItem);
						}
					}
				}

				AddKnowledgeItems(addKnowledgeItems);
			}
			catch (Exception e)
			{
				Telemetry.TrackException(e, Flow: ExceptionFlow.Ignore);
			}
			finally
			{
				Project.AllKnowledgeItems.ResumeNotification();
			}

			sw.Stop();

			if (sw.Elapsed > TimeSpan.FromSeconds(1))
			{
				Telemetry.TrackTrace("ValidateKnowledgeItems", Properties: ("stopwatch.Elapsed", new TimeSpan(sw.Elapsed.Ticks).ToReadableString()));
			}
		}

		/// <summary>
		/// Takes checkForConflicts first and passes it second, the reverse of the overload below;
		/// Format's ValidatePlaceholders(true) therefore checks for conflicts and collects all
		/// fields.
		/// </summary>
		public ValidatePlaceholderResult ValidatePlaceholders(bool checkForConflicts, bool collectAllFieldsAndValidate = true)
		{
			return ValidatePlaceholders(collectAllFieldsAndValidate, checkForConflicts, null);
		}

		/// <summary>
		/// Reconciles WordPlaceholders with the Citavi fields in the document: duplicate tags get
		/// fresh ones, placeholders whose field is gone are removed, changed ones are rebound or
		/// replaced, and new fields are loaded. Returns Conflict without changing anything when
		/// conflicts are checked and found, and adds KnowledgeItemsChecked when a removed
		/// placeholder referred to a knowledge item.
		/// </summary>
		public ValidatePlaceholderResult ValidatePlaceholders(bool collectAllFieldsAndValidate, bool checkForConflicts, WordFieldCollection? placeholderFields = null)
		{
			ValidatePlaceholderResult result = ValidatePlaceholderResult.None;

			Telemetry.TrackTrace("Publication.ValidatePlaceholders Start", Properties: ("FullCheck", collectAllFieldsAndValidate));
			try
			{
				WordPlaceholders.SuspendEvents();

				bool validateFields = true;
				// In the quick mode, fields are scanned only when some placeholder's COM object
				// was deleted; otherwise only the sorting is refreshed.
				if (!collectAllFieldsAndValidate)
				{
					if (!WordPlaceholders.Any(item => item.IsComObjectDeleted))
					{
						Telemetry.TrackTrace("Publication.ValidatePlaceholders: No deleted COM-Objects found");
						validateFields = false;
					}
					else
					{
						Telemetry.TrackTrace("Publication.ValidatePlaceholders: Deleted COM-Objects found");
					}
				}

				if (validateFields)
				{
					if (checkForConflicts && HasConflicts)
					{
						result = ValidatePlaceholderResult.Conflict;
						// Returning here still resumes events in the finally block.
						return result;
					}

					/*
					 * Check if Word fields are missing
					 */
					placeholderFields ??= DocumentUtility.GetCitaviPlaceholderFields(Document, CitationStyle);

					if (placeholderFields == null)
						return result;

					/*
					 * Work-Around for a Bug, which was introduced with the bibliography placeholders
					 * It can not be fixed this release because it would break compatibility with older documents 
					 * which were published with 5.8
					 * 
					 * This bug causes Citavi to attempt to save one placeholder has two or more times, followed by
					 * a exception which is not catchable.
					 */
					placeholderFields.Remove((item) => item.IsBibliography);

					if (placeholderFields != null)
					{
						var placeholders = new Dictionary<string, WordField>();
						for (int index = 0; index < placeholderFields.Count; index++)
						{
							WordField item = placeholderFields.GetFieldAtIndex(index);

							string key = item.Tag;

							// A repeated tag is replaced on its content control by a new unique
							// tag. A locked range, or one that throws, is skipped, so that
							// duplicate stays out of the field set.
							if (placeholders.ContainsKey(key))
							{
								var replace = "CitaviPlaceholder#" + Guid.NewGuid().ToString();
								try
								{
									/* Previous versions can cause Exceptions in this line */
									if (RangeUtility.IsLocked(item.Result))
									{
										continue;
									}
									item.Result.ParentContentControl.Tag = replace;
								}
								catch (Exception ex)
								{
									Telemetry.TrackTrace(ex.Message);
									continue;
								}
								placeholders.Add(replace, item);
							}
							else
							{
								placeholders.Add(key, item);
							}
						}

						/*
						 * Remove missing fields from WordPlaceholders
						 */
						var missing = WordPlaceholders
							.Where(placeholder => !placeholders.ContainsKey(placeholder.Tag))
							.Select(placeholder => placeholder.Tag)
							.ToList();

						// Removal goes through RemoveWordPlaceholder, so references no longer
						// cited also leave the publication project.
						bool containsKnowledgeItems = false;

						foreach (var tag in missing)
						{
							var placeholder = WordPlaceholders.FindTag(tag);
							if (placeholder != null)
							{
								if (placeholder.Entries.Any(i => i.AssociateWithKnowledgeItemId != Guid.Empty))
								{
									containsKnowledgeItems = true;
								}

								RemoveWordPlaceholder(placeholder);
							}
						}

						if (containsKnowledgeItems)
						{
							result |= ValidatePlaceholderResult.KnowledgeItemsChecked;
						}


						/*
						 * Update or initialize existing placeholders
						 */
						foreach (var placeholder in placeholders)
						{
							var wordPlaceholder = WordPlaceholders.FindTag(placeholder.Key);
							if (wordPlaceholder is not null)
							{
								/*
								 * Somehow the code did not match even-though the tag was the same
								 * the fix is to remove the old placeholder
								 */
								if (wordPlaceholder.WordField.Code != placeholder.Value.Code)
								{
									// When the tag matches but the code differs, a field that
									// loads on its own replaces the old placeholder: the old one
									// is removed here and the field is loaded in the next step,
									// because its tag is then missing. Otherwise the old
									// placeholder is kept and marked dirty.
									if (WordPlaceholder.TryLoad(placeholder.Value))
									{
										RemoveWordPlaceholder(wordPlaceholder);
									}
									else
									{
										wordPlaceholder.IsDirty = true;
									}
								}
								else
								{
									// Same code: the placeholder is just rebound to the current
									// field object.
									wordPlaceholder.WordField = placeholder.Value;
								}
							}
						}

						/*
						 * Add missing fields to WordPlaceholders
						 */
						List<WordField> load = [];

						foreach (var placeholder in placeholders)
						{
							if (WordPlaceholders.FindTag(placeholder.Key) == null)
							{
								WordField f = placeholder.Value;
								// The tag is written back, which matters for duplicates that got a
								// new tag above.
								f.Tag = placeholder.Key;
								load.Add(f);
							}
						}

						if (load.Any())
						{
							WordPlaceholders.Load(load);
						}
					}
				}

				// Runs on both the quick path and the full path.
				WordPlaceholders.RefreshSorting();
			}
			finally
			{
				WordPlaceholders.ResumeEvents();
			}

			return result;
		}

		/// <summary>
		/// Subscriber errors are logged and not passed back to the placeholder that raised the
		/// change.
		/// </summary>
		void WordPlaceholder_EntriesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				OnWordPlaceholderEntryCollectionChanged(sender, e);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, Flow: ExceptionFlow.Ignore);
			}
		}

		/// <summary>
		/// Keeps entry-change subscriptions in step with the collection before forwarding the
		/// change.
		/// </summary>
		void WordPlaceholders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						foreach (WordPlaceholder item in e.NewItems)
						{
							ObservePlaceholderEntryCollection(true, item);
						}
						break;

					case NotifyCollectionChangedAction.Remove:
						foreach (WordPlaceholder item in e.OldItems)
						{
							ObservePlaceholderEntryCollection(false, item);
						}
						break;

					case NotifyCollectionChangedAction.Replace:
						foreach (WordPlaceholder item in e.OldItems)
						{
							ObservePlaceholderEntryCollection(false, item);
						}
						foreach (WordPlaceholder item in e.NewItems)
						{
							ObservePlaceholderEntryCollection(true, item);
						}
						break;

					case NotifyCollectionChangedAction.Reset:
						// A Reset carries no item lists, so each current placeholder is
						// unsubscribed before being subscribed again, which avoids adding a second
						// subscription to one that already had one.
						foreach (var item in WordPlaceholders)
						{
							ObservePlaceholderEntryCollection(false, item);
							ObservePlaceholderEntryCollection(true, item);
						}
						break;
				}

				OnWordPlaceholderCollectionChanged(this, e);
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, Flow: ExceptionFlow.Ignore);
			}
		}

		#endregion
	}
}
