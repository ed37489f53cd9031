/*
 * Defines the base for a publication whose citation state is rebuilt from its documents.
 * Subclasses supply the citation documents and the formatting. RefreshCitationManagerInternal
 * replaces CitationManager with a new instance and runs seventeen fixed steps: it gathers
 * placeholders, marks references cited only once when the style merges them, registers ready
 * placeholders, then analyses, merges and sorts the bibliography. Later steps detect ambiguity and
 * repetition, sort multiple citations and reset templates, and steps such as the bibliography
 * index run after the sort they depend on. CitationStyle falls back to the engine's default style
 * when none is set.
 */
using ZenlaNia.Citavi.Metadata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Citations
{
	public abstract class Publication
	{
		#region Fields

		/// <summary>
		/// Null stands for the engine's default style, which the getter resolves.
		/// </summary>
		private CitationStyle _citationStyle = null;

		#endregion

		#region Methods

		internal abstract IEnumerable<CitationDocument> GetCitationDocuments();

		public abstract void Format(BackgroundWorker backgroundWorker = null);

		/// <summary>
		/// Throws for a null engine; Engine is assigned only here.
		/// </summary>
		internal Publication(CitaviEngine engine)
		{
			if (engine == null) throw new ArgumentNullException("engine");

			Engine = engine;
		}

		/// <summary>
		/// Walks every entry of every placeholder in order. Entries without a reference are marked
		/// false. The first entry of a reference waits in firstEntries; when a second entry of that
		/// reference appears, both move to secondEntries, and later entries of it follow. Example:
		/// references A, B, A, C, A leave B and C in firstEntries, marked true, and all three A
		/// entries marked false.
		/// </summary>
		private static void IdentifyNonrecurringReferencesInMultipleCitations(IEnumerable<Placeholder> placeholders)
		{
			var firstEntries = new List<PlaceholderEntry>();
			var secondEntries = new List<PlaceholderEntry>();

			// Materializes all entries first, including bibliography-only ones and those of
			// placeholders that are not ready.
			foreach (var entry in placeholders.SelectMany(placeholder => placeholder.GetEntries(), (placeholder, entry) => entry).ToList())
			{
				if (entry.Reference == null)
				{
					entry.IsNonrecurringReferenceInMultipleCitation = false;
					continue;
				}

				if (secondEntries.Any(item => item.Reference == entry.Reference))
				{
					secondEntries.Add(entry);
					continue;
				}

				var firstEntryWithSameReference = firstEntries.Find(item => item.Reference == entry.Reference);

				if (firstEntryWithSameReference == null)
				{
					firstEntries.Add(entry);
				}
				else
				{
					firstEntries.Remove(firstEntryWithSameReference);
					secondEntries.Add(firstEntryWithSameReference);
					secondEntries.Add(entry);
				}
			}

			firstEntries.ForEach(item => item.IsNonrecurringReferenceInMultipleCitation = true);
			secondEntries.ForEach(item => item.IsNonrecurringReferenceInMultipleCitation = false);
		}

		/// <summary>
		/// Each call discards the previous CitationManager and builds a new one for the current
		/// CitationStyle. When placeholders is null, they are collected from the citation
		/// documents. referenceLookup is passed on to the bibliography sort.
		/// </summary>
		protected virtual void RefreshCitationManagerInternal(BackgroundWorker backgroundWorker = null, Func<BibliographyCitation, Reference> referenceLookup = null, IEnumerable<Placeholder> placeholders = null)
		{
			Telemetry.TrackTrace("START RefreshCitationManagerInternal", SeverityLevel.Verbose, ("CitationStyle", CitationStyle.Name));

			// Initialize
			CitationManager = new CitationManager(Engine, CitationStyle);

			// Recalculate
			var recalculations = 0;
			// Counts completed steps. Without a background worker, recalculations stays 0 and
			// every progress report is skipped.
			var progress = 0;

			if (backgroundWorker != null)
			{
				backgroundWorker.WorkerReportsProgress = true;
				// Matches the number of numbered steps below.
				recalculations = 17;
			}

			// 1 - Get Placeholders
			if (backgroundWorker != null && recalculations > 0)
			{
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Getting placeholders...");
			}
			// Collected placeholders are materialized with ToList so the later steps enumerate the
			// same list.
			if (placeholders == null)
			{
				placeholders = this.GetCitationDocuments()
										.SelectMany(document => document.GetPlaceholders(), (document, placeholder) => placeholder).ToList();
			}

			// 2 - Identify non recurring references
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Identifying non recurring references...");
			}
			// When this option is off, the entries keep whatever flags they had before.
			if (CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations)
			{
				IdentifyNonrecurringReferencesInMultipleCitations(placeholders);
			}

			// 3 - Initialize citation collections
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Initializing citation collections...");
			}
			foreach (var placeholder in placeholders)
			{
				// Placeholders that are not ready are left out of the manager but were still
				// counted in step 2.
				if (placeholder.IsReady == false) continue;
				CitationManager.AddPlaceholderForBibliography(placeholder);
				CitationManager.AddPlaceholderForPlaceholderCitation(placeholder);
			}

			// 4 - Identify bibiographyCitation with sibling, parent or child
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Identifying bibliography citations with sibling, parent, child...");
			}
			CitationManager.IdentifyBibliographyCitationsWithSiblingParentOrChild();

			// 5 - Auto-include parent references in bibliography
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Auto-including parent references in bibliography...");
			}
			CitationManager.AutoIncludeParentReferences();

			// 6 - Sorting composite citations in bibliography
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Sorting composite citations in bibliography...");
			}
			// Composite bibliography citations can only arise when either merge option of the
			// in-text rule set is on.
			var hasCompositeCitations = (CitationStyle.InTextCitationRuleSet.MergeAllReferencesFromMultipleCitationsInCompositeBibliographyCitations ||
										CitationStyle.InTextCitationRuleSet.MergeNonRecurringReferencesFromMultipleCitationsInCompositeBibliographyCitations);

			if (hasCompositeCitations && CitationManager.BibliographyCitations.Any())
			{
				var mergedCitations = CitationManager.BibliographyCitations.Where(citation => citation.HasMergedReferences).ToList();

				if (mergedCitations.Any())
				{
					foreach (var bibliographyCitation in mergedCitations)
					{
						// A temporary BibliographyCitation is built for each merged reference so
						// that the citation comparers can sort the references.
						if (bibliographyCitation.MergedReferences != null && bibliographyCitation.MergedReferences.Any())
						{
							var sortedCitations = new List<BibliographyCitation>();
							foreach (var reference in bibliographyCitation.MergedReferences)
							{
								var newCitation = new BibliographyCitation(CitationManager, reference, false);
								sortedCitations.Add(newCitation);
							}
							// AuthorYearTitle and Custom use author-year-title descriptors, and
							// Custom uses the style's own properties when it has them.
							// CustomSortMacro uses the style's comparison. Any other option keeps
							// the merged order.
							switch (CitationStyle.BibliographyRuleSet.CompositeCitationSortOption)
							{
								case CitationStyleSortOption.AuthorYearTitle:
									var sortDescriptors = ReferenceComparer.GetAuthorYearAscendingTitleSortDescriptors();
									sortedCitations.Sort(new CitationComparer(sortDescriptors));
									break;
							
								case CitationStyleSortOption.Custom:
									var customProperties = CitationStyle.BibliographyRuleSet.CompositeCitationSortCustomProperties;
									var comparer = customProperties != null ? new CitationComparer(customProperties) : new CitationComparer(ReferenceComparer.GetAuthorYearAscendingTitleSortDescriptors());
									sortedCitations.Sort(comparer);
									break;

								case CitationStyleSortOption.CustomSortMacro:
									sortedCitations.Sort(CitationStyle.BibliographyRuleSet.CustomCompositeCitationSorting);
									break;
							}

							// Rewrites MergedReferences in sorted order and makes the first one
							// the citation's Reference. Index 0 exists because the list was
							// non-empty before clearing.
							bibliographyCitation.MergedReferences.Clear();
							foreach (var item in sortedCitations)
							{
								bibliographyCitation.MergedReferences.Add(item.Reference);
							}
							bibliographyCitation.Reference = bibliographyCitation.MergedReferences[0];
						}
					}
				}
			}

			// 7 - Sort bibliography
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Sorting bibliography...");
			}
			CitationManager.BibliographyCitations.Sort(CitationStyle, referenceLookup);

			// 8 - Identify bibliography citations with sibling, parent or child before
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Identifying bibliography citations with sibling, parent or child before...");
			}
			CitationManager.IdentifyBibliographyCitationsWithSiblingParentOrChildBefore();

			// 9 - Identify bibliography citations with other works of same authors, editors or organisations also cited
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Identifying bibliography citations with other works of same authors, editors or organizations also cited...");
            }
			CitationManager.IdentifyBibliographyCitationsWithOtherCitationsBySameAuthorsEditorsOrOrganisations();

			// 10 - Identify index in bibliography for every citation
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Identifying index in bibliography for every citation...");
			}
			// Runs after the bibliography sort, so the indices follow the sorted order.
			CitationManager.IdentifyIndexInBibliography();

            // 11 - Identify ambiguous last names
            if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int) p, "Identifying ambiguous last names...");
			}
			CitationManager.IdentifyNameAmbiguity();

            // 12 - Identify repeating in-text citations
            if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int) p, "Identifying repeating in-text citations...");
			}
			CitationManager.IdentifyRepeatingInTextCitations();

			// 13 - Identify repeating footnote citations
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int) p, "Identifying repeating footnote citations...");
			}
			CitationManager.IdentifyRepeatingFootnotes();

			// 14 - Identify repeating placeholder citations
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int) p, "Identifying repeating placeholder citations...");
			}
			CitationManager.IdentifyRepeatingPlaceholderCitations();

			// 15 - Resolve ambiguity
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Resolving ambiguity...");
			}
			CitationManager.ResolveAmbiguity();

			// 16 - Sort multiple citations
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Sorting multiple citations...");
			}
			// Each multiple citation is reordered by the current citation style.
			foreach (var multipleCitation in CitationManager.MultipleCitations)
			{
				multipleCitation.Sort(CitationStyle);
			}

			// 17 - Reset all templates
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Resetting all templates...");
			}
			// Runs last, after every other step has updated the citations.
			CitationManager.ResetAllTemplates();

			// Finished
			if (backgroundWorker != null && recalculations > 0)
			{
				progress++;
				var p = progress / recalculations;
				backgroundWorker.ReportProgressSafe((int)p, "Finished");
			}

			Telemetry.TrackTrace("FINISHED RefreshCitationManagerInternal", SeverityLevel.Verbose, ("CitationStyle", CitationStyle.Name));

		}

		#endregion

		#region Properties

		/// <summary>
		/// Null until the first refresh; each refresh assigns a new instance.
		/// </summary>
		public CitationManager CitationManager { get; internal set; }

		public virtual CitationStyle CitationStyle
		{
			get
			{
				// Also applies after null is assigned, so the getter never returns null while the
				// engine provides a default style.
				if (_citationStyle == null)
					return Engine.CitationStyleManager.CitaviDefaultCitationStyle;

				return _citationStyle;
			}
			set
			{
				// Only stores the style; CitationManager keeps its old results until a refresh
				// runs.
				if (value == _citationStyle) return;

				_citationStyle = value;
			}
		}

		public CitaviEngine Engine { get; private set; }

		#endregion
	}
}
