using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.WordAddIn.Interop;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The desktop program's side of the Word add-in. The add-in registers its publications (Word
	/// documents with Citavi placeholders, each assigned to a project) here; the desktop program asks
	/// them which references and knowledge items a document cites, for its bibliographies, has them
	/// export a bibliography, and hands them requests to insert references or knowledge items.
	/// Where no Word runs, no publication registers and the add-in counts as not running.
	/// </summary>
	public static class WordAddInBridge
	{
		#region Fields

		private static readonly object _lock = new object();
		private static readonly List<WordPublication> _publications = new List<WordPublication>();
		private static SynchronizationContext _context;
		private static bool _isObserving = true;
		private static bool _isStarted;
		private static bool _pendingChangeNotification;

		#endregion

		#region Events

		/// <summary>
		/// Raised for the add-in: insert the given references or knowledge items into the document of the project.
		/// </summary>
		public static event EventHandler<InsertCitaviEntityEventsArgs> InsertCitaviEntitiesRequested;

		public static event EventHandler<PublicationCitaviEntitiesChanged> PublicationKnowledgeItemsChanged;

		public static event EventHandler<PublicationCitaviEntitiesChanged> PublicationReferencesChanged;

		/// <summary>
		/// Raised for the add-in when the desktop program's user settings have changed.
		/// </summary>
		public static event EventHandler UserSettingsChanged;

		#endregion

		#region Properties

		public static bool WordAddInRunning
		{
			get
			{
				lock (_lock)
					return _isStarted && _publications.Count > 0;
			}
		}

		#endregion

		#region Methods

		public static bool ContainsPublicationKnowledgeItem(KnowledgeItem knowledgeItem)
		{
			if (knowledgeItem == null)
				return false;

			return GetPublications(knowledgeItem.Project).Any(publication => ContainsKnowledgeItem(publication, knowledgeItem.Id));
		}

		/// <summary>
		/// Whether any publication cites the knowledge item with this id (of any project).
		/// </summary>
		public static bool ContainsPublicationKnowledgeItem(Guid knowledgeItemId)
		{
			return GetPublications(null).Any(publication => ContainsKnowledgeItem(publication, knowledgeItemId));
		}

		public static bool ContainsPublicationReference(Reference reference)
		{
			if (reference == null)
				return false;

			return GetPublications(reference.Project).Any(publication => publication.WordPlaceholders.Any(placeholder => placeholder.Entries.Any(entry => entry.ReferenceId == reference.Id)));
		}

		/// <summary>
		/// Exports a bibliography of the project's publication: the main one for the empty id
		/// (<see cref="Guid.Empty"/>), otherwise the section bibliography of that id.
		/// </summary>
		public static void ExportBibliography(Project project, string path, string bibliographyId, WdSaveFormat wdSaveFormat)
		{
			var publication = GetPublications(project).FirstOrDefault();
			if (publication == null)
				throw new InvalidOperationException("No Word document is assigned to the project.");

			WordBibliographyBase bibliography;
			if (string.IsNullOrEmpty(bibliographyId) || bibliographyId == Guid.Empty.ToString())
				bibliography = publication.Bibliography;
			else
				bibliography = publication.SectionBibliographies.FirstOrDefault(item => item.Id == bibliographyId);

			if (bibliography == null)
				throw new InvalidOperationException($"The document has no bibliography '{bibliographyId}'.");

			bibliography.Export(path, wdSaveFormat);
		}

		/// <summary>
		/// The bibliographies of the project's publication; null if no document is assigned to the project.
		/// </summary>
		public static WordBibliographyDetails GetBibliographyDetails(Project project)
		{
			return GetPublications(project).FirstOrDefault()?.GetBibliographyDetails();
		}

		public static void InsertCitaviEntites(InsertCitaviEntityEventsArgs args)
		{
			Post(() => InsertCitaviEntitiesRequested?.Invoke(null, args));
		}

		public static bool IsProjectAssigned(Project project)
		{
			return project != null && GetPublications(project).Any();
		}

		/// <summary>
		/// While not observed, changes of the publications are not passed on; one notification follows
		/// when observing starts again.
		/// </summary>
		public static void ObservePipeServer(bool observe)
		{
			bool raisePending;

			lock (_lock)
			{
				_isObserving = observe;
				raisePending = observe && _pendingChangeNotification;
				_pendingChangeNotification = false;
			}

			if (raisePending)
				OnPublicationsChanged(null);
		}

		public static void OnUserSettingsChanged()
		{
			Post(() => UserSettingsChanged?.Invoke(null, EventArgs.Empty));
		}

		/// <summary>
		/// Called by the add-in for each document it opens; the publication's changes are passed on from now on.
		/// </summary>
		public static void Register(WordPublication publication)
		{
			if (publication == null)
				throw new ArgumentNullException(nameof(publication));

			lock (_lock)
			{
				if (_publications.Contains(publication))
					return;

				_publications.Add(publication);
			}

			publication.AfterFormatPublication += Publication_AfterFormatPublication;
			OnPublicationsChanged(publication);
		}

		/// <summary>
		/// Called from the desktop program's start with the UI thread's context, on which the events are raised.
		/// </summary>
		public static void Start(SynchronizationContext context)
		{
			lock (_lock)
			{
				_context = context;
				_isStarted = true;
			}
		}

		public static void Stop()
		{
			List<WordPublication> publications;

			lock (_lock)
			{
				_isStarted = false;
				publications = _publications.ToList();
			}

			foreach (var publication in publications)
				Unregister(publication);
		}

		/// <summary>
		/// Called by the add-in when a document is closed.
		/// </summary>
		public static void Unregister(WordPublication publication)
		{
			if (publication == null)
				return;

			lock (_lock)
			{
				if (!_publications.Remove(publication))
					return;
			}

			publication.AfterFormatPublication -= Publication_AfterFormatPublication;
			OnPublicationsChanged(publication);
		}

		private static bool ContainsKnowledgeItem(WordPublication publication, Guid knowledgeItemId)
		{
			return publication.Project.AllKnowledgeItems.FindIdOrStaticId(knowledgeItemId) != null;
		}

		/// <summary>
		/// The registered publications assigned to the project; all of them for null.
		/// </summary>
		private static List<WordPublication> GetPublications(Project project)
		{
			lock (_lock)
			{
				if (!_isStarted)
					return new List<WordPublication>();

				return _publications.Where(publication => project == null || publication.LookupProject == project).ToList();
			}
		}

		private static void OnPublicationsChanged(WordPublication publication)
		{
			lock (_lock)
			{
				if (!_isObserving)
				{
					_pendingChangeNotification = true;
					return;
				}
			}

			var projectConnectionIdentifier = publication?.LookupProject?.DesktopProjectConfiguration?.ConnectionIdentifier;

			var referenceIds = publication?.WordPlaceholders.SelectMany(placeholder => placeholder.Entries).Select(entry => entry.ReferenceId).Distinct().ToList();
			var knowledgeItemIds = publication?.Project.AllKnowledgeItems.Select(knowledgeItem => knowledgeItem.Id).ToList();

			Post(() =>
			{
				PublicationReferencesChanged?.Invoke(publication, new PublicationCitaviEntitiesChanged(projectConnectionIdentifier, referenceIds));
				PublicationKnowledgeItemsChanged?.Invoke(publication, new PublicationCitaviEntitiesChanged(projectConnectionIdentifier, knowledgeItemIds));
			});
		}

		/// <summary>
		/// Runs the action on the context given to <see cref="Start"/>, or at once without one.
		/// </summary>
		private static void Post(Action action)
		{
			SynchronizationContext context;
			lock (_lock)
				context = _context;

			void Run()
			{
				try
				{
					action();
				}
				catch (Exception ex)
				{
					Telemetry.TrackException(ex, SeverityLevel.Warning);
				}
			}

			if (context == null || context == SynchronizationContext.Current)
				Run();
			else
				context.Post(_ => Run(), null);
		}

		private static void Publication_AfterFormatPublication(object sender, EventArgs e)
		{
			OnPublicationsChanged(sender as WordPublication);
		}

		#endregion
	}
}
